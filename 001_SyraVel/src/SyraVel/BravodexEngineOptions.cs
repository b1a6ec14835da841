using App;

namespace SyraVel
{
	/// <summary>
	/// Class for all engine configuration options
	/// </summary>
	public class BravodexEngineOptions
	{
		int interpOption;

		/// <summary>
		/// Level of interpolation required for samples
		/// </summary>
		public int InterpOption { get { return interpOption; } set { interpOption = value; } }

		/// <summary>
		/// Mode to control QHS2 Filtering
		/// </summary>
		public enum QHS2ModeEnum {
			/// <summary>
			/// Standard mode
			/// </summary>
			Normal = 0,
			/// <summary>
			/// Bias update only
			/// </summary>
			BiasOnly = 1,
			/// <summary>
			/// ZVUP update only.  Needed to update Bias from the option StartHeading
			/// </summary>
			ZVUPOnly = 2,
			/// <summary>
			/// Returns both Filtered Heading in .Heading and un-adjusted heading in .HeadingDiff
			/// </summary>
			NormalWithDiff = 3,
			/// <summary>
			/// Exploits Sensor Fusion Orientation to lock stability over multiple stops.
			/// </summary>
			SFO = 4
		}

		/// <summary>
		/// VHS2 mode enumeration
		/// </summary>
		public enum VHS2ModeEnum {
			Linear = 0,
			Jerk = 1,
			AccelMagnitude = 2,
			Mk1 = Linear,
			Mk2 = Jerk,
			Mk3 = AccelMagnitude
		}

		/// <summary>
		/// VErr mode enumeration
		/// </summary>
		public enum VErrModeEnum {
			Deadband,
			Pause,
			Mk1 = Deadband
		}

		/// <summary>
		/// Which filter type should be used in MEOWS
		/// </summary>
		public enum FilterTypeEnum { 
			Standard = 0,
			TypeB_25 = 1,
			TypeB_100 = 2,
			UseFIF1 = 3
		}

		/// <summary>
		/// A public field rather than a property, left unset by this class.
		/// </summary>
		public DeviceModel DevModel;

		/// <summary>
		/// Location starts at 0, 0, 0 until set, so an unset position cannot be told from a real
		/// one at those coordinates.
		/// </summary>
		double latitude, longitude, altitude;
		BravodexModes measurementType;
		bool autoFinish;
		/// <summary>
		/// These defaults are read from embedded resources when each instance is built, so each new
		/// options object starts from the same values until a setter overrides them.
		/// </summary>
		double minDurationFL = EmbeddedResources.ReadDouble(16060), minDurationPL = EmbeddedResources.ReadDouble(16068), minDurationSL = EmbeddedResources.ReadDouble(16076), minDurationCal = EmbeddedResources.ReadDouble(16084), deadbandTime = EmbeddedResources.ReadDouble(16092);
		double maxDurationFL = EmbeddedResources.ReadDouble(16100), maxDurationPL = EmbeddedResources.ReadDouble(16108);
		double calThresh_1g = EmbeddedResources.ReadDouble(16116), calThresh_0g = EmbeddedResources.ReadDouble(16124);
		/// <summary>
		/// AlgoNum and AlgoVal1 to AlgoVal6 have no embedded default and start at zero.
		/// </summary>
		int algoNum;
		double algoVal1, algoVal2, algoVal3, algoVal4, algoVal5, algoVal6;
		double smoothnessThreshold = EmbeddedResources.ReadDouble(16132), crashImpactThreshold = EmbeddedResources.ReadDouble(16140);
		/// <summary>
		/// Parameters and FilterCoeff start as null and are never allocated here, so readers must
		/// allow for null.
		/// </summary>
		double[] parameters;
		/// <summary>
		/// Starts as Standard, the zero value.
		/// </summary>
		FilterTypeEnum filterType;
		double[] filterCoeff;
		double filterFactor = EmbeddedResources.ReadDouble(16148), jerkThreshold = EmbeddedResources.ReadDouble(16156), noJerkWindow = EmbeddedResources.ReadDouble(16164);
		double maxMoveTime = EmbeddedResources.ReadDouble(16180);
		/// <summary>
		/// Numbers are fixed at Time = 0 and Distance = 1, so a zeroed stepKind means Time.
		/// </summary>
		internal enum FlightPointStepKind { Time = 0, Distance = 1, EndPoints = Distance, MiddlePoints = Time }

		bool flagFlightPoints;
		internal FlightPointStepKind stepKind;
		/// <summary>
		/// The default step applies whichever kind is active, and a request method replaces it.
		/// </summary>
		internal double flightPointStep = EmbeddedResources.ReadDouble(16172);

		/// <summary>
		/// Starts as Normal, the zero value, since no embedded default is read for it.
		/// </summary>
		QHS2ModeEnum qhs2Mode;
		/// <summary>
		/// The stored integer is cast without a range check, so a value outside Linear, Jerk and
		/// AccelMagnitude would still load as an undeclared VHS2 mode.
		/// </summary>
		VHS2ModeEnum vhs2Mode = (VHS2ModeEnum)EmbeddedResources.ReadInt(16036);
		/// <summary>
		/// Starts false; the two minimum values below keep their embedded defaults either way.
		/// </summary>
		bool vhs2DiscontinuityOverride;
		double vhs2DiscontinuityMinVOffset = EmbeddedResources.ReadDouble(16040);
		double vhs2DiscontinuityMinAStep = EmbeddedResources.ReadDouble(16048);
		/// <summary>
		/// Also cast without a check; Deadband is 0 and Pause is 1 by default enum numbering.
		/// </summary>
		VErrModeEnum vErrMode = (VErrModeEnum)EmbeddedResources.ReadInt(16056);

		/// <summary>
		/// Mode to control the response to Acceleromter Jerks over the Complete Duration of a move.  Influences error in consistency in horizontal tests.
		/// </summary>
		public QHS2ModeEnum QHS2Mode { get { return qhs2Mode; } set { qhs2Mode = value; } }

		/// <summary>
		/// Mode for VHS2 algorithm
		/// </summary>
		public VHS2ModeEnum VHS2Mode { get { return vhs2Mode; } set { vhs2Mode = value; } }
		public bool VHS2DiscontinuityOverride { get { return vhs2DiscontinuityOverride; } set { vhs2DiscontinuityOverride = value; } }
		public double VHS2DiscontinuityMinVOffset { get { return vhs2DiscontinuityMinVOffset; } set { vhs2DiscontinuityMinVOffset = value; } }
		public double VHS2DiscontinuityMinAStep { get { return vhs2DiscontinuityMinAStep; } set { vhs2DiscontinuityMinAStep = value; } }

		/// <summary>
		/// Mode for VeloMag algorithm
		/// </summary>
		public VErrModeEnum VErrMode { get { return vErrMode; } set { vErrMode = value; } }

		public double Latitude { get { return latitude; } set { latitude = value; } }
		public double Longitude { get { return longitude; } set { longitude = value; } }
		public double Altitude { get { return altitude; } set { altitude = value; } }

		public BravodexModes MeasurementType { get { return measurementType; } set { measurementType = value; } }
		public bool AutoFinish { get { return autoFinish; } set { autoFinish = value; } }
		public double MinDurationFL { get { return minDurationFL; } set { minDurationFL = value; } }
		public double MinDurationPL { get { return minDurationPL; } set { minDurationPL = value; } }
		public double MinDurationSL { get { return minDurationSL; } set { minDurationSL = value; } }
		public double MinDurationCal { get { return minDurationCal; } set { minDurationCal = value; } }
		public double DeadBandTime { get { return deadbandTime; } set { deadbandTime = value; } }
		public double MaxDurationFL { get { return maxDurationFL; } set { maxDurationFL = value; } }
		public double MaxDurationPL { get { return maxDurationPL; } set { maxDurationPL = value; } }
		public double CalThresh1G { get { return calThresh_1g; } set { calThresh_1g = value; } }
		public double CalThresh0G { get { return calThresh_0g; } set { calThresh_0g = value; } }

		public int AlgoNum { get { return algoNum; } set { algoNum = value; } }
		public double AlgoVal1 { get { return algoVal1; } set { algoVal1 = value; } }
		public double AlgoVal2 { get { return algoVal2; } set { algoVal2 = value; } }
		public double AlgoVal3 { get { return algoVal3; } set { algoVal3 = value; } }
		public double AlgoVal4 { get { return algoVal4; } set { algoVal4 = value; } }
		public double AlgoVal5 { get { return algoVal5; } set { algoVal5 = value; } }
		public double AlgoVal6 { get { return algoVal6; } set { algoVal6 = value; } }
		public double SmoothnessThreshold { get { return smoothnessThreshold; } set { smoothnessThreshold = value; } }
		public double CrashImpactThreshold { get { return crashImpactThreshold; } set { crashImpactThreshold = value; } }
		public double[] Parameters { get { return parameters; } set { parameters = value; } }

		public FilterTypeEnum FilterType { get { return filterType; } set { filterType = value; } }
		public double[] FilterCoeff { get { return filterCoeff; } set { filterCoeff = value; } }
		public double FilterFactor { get { return filterFactor; } set { filterFactor = value; } }
		public double JerkThreshold { get { return jerkThreshold; } set { jerkThreshold = value; } }
		public double NoJerkWindow { get { return noJerkWindow; } set { noJerkWindow = value; } }

		internal bool FlagFlightPoints { get { return flagFlightPoints; } set { flagFlightPoints = value; } }

		public double MaxMoveTime { get { return maxMoveTime; } set { maxMoveTime = value; } }

		/// <summary>
		/// Request that the Engine should return flight points at ETA so a future stop.  Measured in seconds.
		/// </summary>
		/// <param name="stepTimeSeconds">Step time seconds.</param>
		public void RequestFlightPoints_TimeSteps(double stepTimeSeconds) {
			// The flag, kind and step are set together so DescribeFlightPoints and the engine
			// always see a matching kind and step.
			FlagFlightPoints = true;
			stepKind = FlightPointStepKind.Time;
			flightPointStep = stepTimeSeconds;
		}

		/// <summary>
		/// Request that the Engine should return flight points at ETA so a future stop.  Measured in meters.
		/// </summary>
		/// <param name="stepDistanceMeter">Step distance meter.</param>
		public void RequestFlightPoints_DistanceSteps(double stepDistanceMeter) {
			// Same as the time request, but the step is read as meters rather than seconds.
			FlagFlightPoints = true;

			stepKind = FlightPointStepKind.Distance;
			flightPointStep = stepDistanceMeter;

		}

		/// <summary>
		/// Disable Flight Point calulations
		/// </summary>
		public void DisableFlightPoints() {
			// The last step kind and step value are kept, so a later request must set both again,
			// as both request methods do.
			FlagFlightPoints = false;
		}

		internal string DescribeFlightPoints()
		{
			// Only the flag is checked, so the stored kind and step are ignored while flight
			// points are disabled.
			if (!FlagFlightPoints)
			{
				return "Disabled";
			}
			else
			{
				string method;
				switch (stepKind)
				{
					case FlightPointStepKind.Time:
						method = "Time";
						break;
					case FlightPointStepKind.Distance:
						method = "Dist";
						break;
					// Reached only when stepKind holds a value outside the two declared kinds,
					// which the internal field allows.
					default:
						method = EmbeddedStrings.ReadString(1315);
						break;
				}
				// Output is "<method>;<step>" with the step in up to five significant digits, e.g.
				// Time with 0.25 gives "Time;0.25" and Distance with 12.3456 gives "Dist;12.346".
				return method + ";" + flightPointStep.ToString("G5");
			}
		}

		/// <summary>
		/// Returns the Measure mode corresponding to the code returned in the byte 2 by the device
		/// </summary>
		/// <param name="code">Code.</param>
		public static BravodexModes BravodexModeFromCode(int code)
		{
			// Codes 1 and 5 share one mode, and 0, 4 and any unlisted code fall through to the
			// default mode, so an unknown device code never throws and always yields a mode.
			switch (code)
			{
				case 1:
				case 5:
					return (BravodexModes)EmbeddedResources.ReadInt(15980);
				case 2:
					return (BravodexModes)EmbeddedResources.ReadInt(15984);
				case 3:
					return (BravodexModes)EmbeddedResources.ReadInt(15988);
				case 6:
					return (BravodexModes)EmbeddedResources.ReadInt(15992);
				case 7:
					return (BravodexModes)EmbeddedResources.ReadInt(15996);
				case 8:
					return (BravodexModes)EmbeddedResources.ReadInt(16000);
				case 9:
					return (BravodexModes)EmbeddedResources.ReadInt(16004);
				case 10:
					return (BravodexModes)EmbeddedResources.ReadInt(16008);
				case 11:
					return (BravodexModes)EmbeddedResources.ReadInt(16012);
				case 12:
					return (BravodexModes)EmbeddedResources.ReadInt(16016);
				case 13:
					return (BravodexModes)EmbeddedResources.ReadInt(16020);
				case 14:
					return (BravodexModes)EmbeddedResources.ReadInt(16024);
				case 15:
					return (BravodexModes)EmbeddedResources.ReadInt(16028);
				case 16:
					return (BravodexModes)EmbeddedResources.ReadInt(16032);
				case 0:
				case 4:
				default:
					return (BravodexModes)EmbeddedResources.ReadInt(15976);
			}
		}
	}
}
