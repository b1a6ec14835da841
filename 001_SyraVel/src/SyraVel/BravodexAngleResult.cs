/*
 * Builds an angle measurement from one or several bravodex results and carries it through
 * encrypted JSON export and import. The two public constructors pick a second vector for each
 * result (the last MagTraces entry, or Baseline when there is none) and convert it and Baseline
 * into an angle in degrees. The list constructor averages those angles and flags spread between
 * them, while the single-result constructor copies the whole result and flags poor smoothing.
 * Import fills every field straight from the decrypted JSON, and IsSilly checks the stored
 * Components against fixed thresholds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using App;

namespace SyraVel
{
	public class BravodexAngleResult : BravodexResult
	{
		#region private members
		/// <summary>
		/// Backing fields for Value and Components; constructor() resets them to 0 and a
		/// two-element zero array.
		/// </summary>
		private double m_value;
		private double[] m_Components;
		#endregion

		/// <summary>
		/// Set by both public constructors and by Import, and written to the export as its enum
		/// name.
		/// </summary>
		public AngleType angleType;

		#region Constructors

		/// <summary>
		/// Used only by Import, which fills every field from JSON and so skips constructor().
		/// </summary>
		private BravodexAngleResult()
		{

		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SyraVel.BravodexAngleResult"/> class.
		/// </summary>
		/// <param name="mr">The result from the bravodex session</param>
		public BravodexAngleResult(BravodexResult mr, AngleType type)
		{
			// Sets the defaults, including an empty Warnings list, before mr's data is copied in.
			constructor();
			mr.CopyTo(this);
			//Check flags
			if (SmoothCheck < (int)SmoothingErrorFlag.noErrors)
			{
				// Poor smoothing is only flagged when the device model lacks FlagBravodexONE;
				// otherwise a low SmoothCheck is ignored.
				if (!mr.Device2.FlagBravodexONE)
				{
					FlagWarning = true;
					if (!Warnings.Contains(BravodexWarnings.poorSmoothing))
					{
						Warnings.Add(BravodexWarnings.poorSmoothing);
					}
				}
			}

			//Get the correct unitvector v2
			double[] v2 = mr.Baseline;
			if (mr.MagTraces.Count>0)
			{
				// The last magnetic trace wins; with no traces, Baseline is compared with itself.
				v2 = mr.MagTraces[mr.MagTraces.Count - 1];
			}

			angleType = type;
			//Calculate the angle
			if (type == AngleType.BetweenLines)
			{
				// An AngleType other than these two leaves Value at the 0.0 set by constructor().
				Value = Angle(mr.Baseline, v2);
			}
			else if(type == AngleType.BetweenPlanes)
			{
				Value = Angle2(mr.Baseline, v2);
			}

			//Determine the y values
			if (mr.GyroTraces.Count > 0)
			{
				// Without gyro traces, Components keeps the two-zero array from constructor().
				Components = mr.GyroTraces[mr.GyroTraces.Count - 1];
			}
		}

		public BravodexAngleResult(List<BravodexResult> listMR, AngleType type)
		{
			constructor();
			//Get Average
			List<double> tempList = new List<double>();
			double averageTemp = 0;

			foreach (BravodexResult mr in listMR)
			{
				//copy key params
				this.Device2 = mr.Device2;
				// Device2, IsRefined and MovementTime are overwritten on each pass, so the last
				// result in the list supplies them.
				this.IsRefined = mr.IsRefined;
				this.MovementTime = mr.MovementTime;
				// Warning flags and codes are merged across all results, each code added once.
				this.FlagWarning = this.FlagWarning || mr.FlagWarning;
				foreach (BravodexWarnings errCode in mr.Warnings)
				{
					if (!this.Warnings.Contains(errCode))
					{
						this.Warnings.Add(errCode);
					}
				}
				double value=0;

				//Get the correct unitvector v2
				double[] v2 = mr.Baseline;
				if (mr.MagTraces.Count > 0)
				{
					v2 = mr.MagTraces[mr.MagTraces.Count - 1];
				}

				//Calculate the angle
				if (type == AngleType.BetweenLines)
				{
					value = Angle(mr.Baseline, v2);
				}
				else if (type == AngleType.BetweenPlanes)
				{
					value = Angle2(mr.Baseline, v2);
				}
				
				tempList.Add(value);
				averageTemp += value;
			}
			if (tempList.Count > 0)
			{
				Value = averageTemp / tempList.Count;
				// The tolerance is 7% of the mean with a floor of 2 degrees: a mean of 50 gives
				// 3.5, while a mean of 20 gives 1.4, raised to 2.
				double cutOff = Value*7.0/100.0;
				if (cutOff < 2.0)
				{
					cutOff = 2.0;
				}
				foreach (double dTemp in tempList)
				{
					// A single angle outside the tolerance is enough to flag the whole set; an
					// empty list skips this block and leaves Value at 0.
					if (Math.Abs(Value - dTemp) > cutOff)
					{
						FlagWarning = true;
						if(!Warnings.Contains(BravodexWarnings.inconsistentMeasurements))
						{
							Warnings.Add(BravodexWarnings.inconsistentMeasurements);
						}
					}
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the value of the measurement in Degrees.
		/// </summary>
		/// <value>The value of the measurement.</value>
		public double Value
		{
			get
			{
				return m_value;
			}
			private set
			{
				m_value = value;
			}
		}

		public double[] Components
		{
			get
			{
				return m_Components;
			}
			private set
			{
				m_Components = value;
			}
		}

		#endregion

		/// <summary>
		/// Imports an angle result from its encrypted json.
		/// </summary>
		/// <returns>The imported angle result.</returns>
		/// <param name="json">The exported json.</param>
		/// <param name="uuid">The uuid used to decrypt the json.</param>
		new public static BravodexAngleResult Import(string json, string uuid)
		{
			BravodexAngleResult temp = new BravodexAngleResult();

			JObject importJSon = BravodexResult.DecryptToJObject(json, uuid);

			//BravodexResult properties
			temp.Stationary = (bool)importJSon[SyraVel.Strings.ExportImport.DEVICEST];
			temp.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), importJSon[SyraVel.Strings.ExportImport.OVERSTATUS].ToString(), true);
			temp.Timestamp = (double)importJSon[SyraVel.Strings.ExportImport.TIMESTAMP];
			temp.MovementTime = (double)importJSon[SyraVel.Strings.ExportImport.MTIME];
			temp.MaxStepTime = (double)importJSon[SyraVel.Strings.ExportImport.MAXSTEPTIME];
			temp.NumSteps = (int)importJSon[SyraVel.Strings.ExportImport.NUMSTEPS];
			temp.FlagWarning = (bool)importJSon[SyraVel.Strings.ExportImport.WARNING];
			// Lists and arrays are stored as JSON text inside the object, so they are read back
			// with ToString and a second deserialize.
			temp.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(importJSon[SyraVel.Strings.ExportImport.WARNINGS].ToString());
			temp.Orientation = (int)importJSon[SyraVel.Strings.ExportImport.ORIENTATION];
			temp.SmoothCheck = (int)importJSon[SyraVel.Strings.ExportImport.SMCHECKS];
			temp.TimesFL = JsonConvert.DeserializeObject<double[]>(importJSon[SyraVel.Strings.ExportImport.TFLRAW].ToString());
			temp.TimesPL = JsonConvert.DeserializeObject<double[]>(importJSon[SyraVel.Strings.ExportImport.TPLRAW].ToString());
			temp.InterpCnt = JsonConvert.DeserializeObject<int[]>(importJSon[SyraVel.Strings.ExportImport.INTERPCNT].ToString());
			temp.IsRefined = (bool)importJSon[SyraVel.Strings.ExportImport.HASROV];
			try
			{
				temp.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(importJSon[SyraVel.Strings.ExportImport.FREERAW].ToString());
			}
			catch(Exception)
			{
				// When the raw points don't deserialize as a list of BravodexPoint, the same text
				// is parsed into the existing Points2 list instead.
				BravodexResult.FillPointsFromJson(temp.Points2, importJSon[SyraVel.Strings.ExportImport.FREERAW].ToString());
			}
			
			temp.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(importJSon[SyraVel.Strings.ExportImport.V_S].ToString());
			temp.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(importJSon[SyraVel.Strings.ExportImport.COMPONENTS].ToString());
			temp.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(importJSon[SyraVel.Strings.ExportImport.CIRCLEVS].ToString());
			temp.Baseline = JsonConvert.DeserializeObject<double[]>(importJSon[SyraVel.Strings.ExportImport.V1].ToString());
			temp.Envelope = JsonConvert.DeserializeObject<double[]>(importJSon[SyraVel.Strings.ExportImport.V2].ToString());
			temp.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(importJSon[SyraVel.Strings.ExportImport.POI].ToString());
			temp.Device2 = JsonConvert.DeserializeObject<DeviceModel>(importJSon[SyraVel.Strings.ExportImport.DEVMODEL].ToString());
			// Duration is read from the UniqueGPS key, matching the key Export writes it under.
			temp.Duration = (double)importJSon[SyraVel.Strings.ExportImport.UniqueGPS];

			//BravodexAngleResult Localproperties
			temp.angleType = (AngleType)Enum.Parse(typeof(AngleType), importJSon[SyraVel.Strings.ExportImport.ANGLETYPE].ToString(), true);
			temp.Value = (double)importJSon[SyraVel.Strings.ExportImport.VALUE];
			temp.Components = JsonConvert.DeserializeObject<double[]>(importJSon[SyraVel.Strings.ExportImport.COLLECTORS].ToString());
		
			//Return
			return temp;
		}

		new public string Export(string uuid)
		{
			// Keys mirror those read by Import one for one, so a key added here must also be read
			// there.
			JObject data = new JObject
			{
				//BravodexResult properties
				[SyraVel.Strings.ExportImport.DEVICEST] = this.Stationary,
				[SyraVel.Strings.ExportImport.OVERSTATUS] = this.MeasurementStatus.ToString(),
				[SyraVel.Strings.ExportImport.TIMESTAMP] = this.Timestamp,
				[SyraVel.Strings.ExportImport.MTIME] = this.MovementTime,
				[SyraVel.Strings.ExportImport.MAXSTEPTIME] = this.MaxStepTime,
				[SyraVel.Strings.ExportImport.NUMSTEPS] = this.NumSteps,
				[SyraVel.Strings.ExportImport.WARNING] = this.FlagWarning,
				[SyraVel.Strings.ExportImport.WARNINGS] = JsonConvert.SerializeObject(this.Warnings),
				[SyraVel.Strings.ExportImport.ORIENTATION] = this.Orientation,
				[SyraVel.Strings.ExportImport.SMCHECKS] = this.SmoothCheck,
				[SyraVel.Strings.ExportImport.TFLRAW] = JsonConvert.SerializeObject(this.TimesFL),
				[SyraVel.Strings.ExportImport.TPLRAW] = JsonConvert.SerializeObject(this.TimesPL),
				[SyraVel.Strings.ExportImport.INTERPCNT] = JsonConvert.SerializeObject(this.InterpCnt),
				[SyraVel.Strings.ExportImport.HASROV] = this.IsRefined,
				[SyraVel.Strings.ExportImport.FREERAW] = JsonConvert.SerializeObject(this.Points2),
				[SyraVel.Strings.ExportImport.V_S] = JsonConvert.SerializeObject(this.AccelTraces),
				[SyraVel.Strings.ExportImport.COMPONENTS] = JsonConvert.SerializeObject(this.GyroTraces),
				[SyraVel.Strings.ExportImport.CIRCLEVS] = JsonConvert.SerializeObject(this.MagTraces),
				[SyraVel.Strings.ExportImport.V1] = JsonConvert.SerializeObject(this.Baseline),
				[SyraVel.Strings.ExportImport.V2] = JsonConvert.SerializeObject(this.Envelope),
				[SyraVel.Strings.ExportImport.POI] = JsonConvert.SerializeObject(this.PointsOfInterest2),
				[SyraVel.Strings.ExportImport.DEVMODEL] = JsonConvert.SerializeObject(this.Device2),
				[SyraVel.Strings.ExportImport.UniqueGPS] = Duration,

				//BravodexAngleResult Local Properties
				[SyraVel.Strings.ExportImport.ANGLETYPE] = this.angleType.ToString(),
				[SyraVel.Strings.ExportImport.VALUE] = this.Value,
				[SyraVel.Strings.ExportImport.COLLECTORS] = JsonConvert.SerializeObject(this.Components)
			};

			// The uuid must match the one later given to Import for decryption.
			return BravodexResult.EncryptToJObject(data, uuid).ToString();
		}

		/// <summary>
		/// Determines whether this BravodexAngleResult is silly.
		/// </summary>
		/// <returns></returns>
		public bool IsSilly()
		{
			//Calculate the total travel in the x/y (should be zero)
			double totalXYmovement = AttitudeMath.Norm(Components);

			//If it's bigger than some threshold then it fails
			if (totalXYmovement > 2.0)
			{
				// A Components norm above 2.0 fails at once, whatever the movement time.
				return true;
			}

			//Else check the average x-y movement per sec, ott should be low
			double averageXYMovementPerSecond = totalXYmovement/this.MovementTime;
			// Dividing by MovementTime: a norm of 1.5 over 0.5 s gives 3.0 and fails. A zero
			// MovementTime yields NaN for a zero norm or infinity otherwise, and both fail.
			if (double.IsNaN(averageXYMovementPerSecond) || averageXYMovementPerSecond > 2.0)
			{
				return true;
			}

			//If less that that, we're ok
			return false;
		}
			
		private double Angle(double[] a, double[] b)
		{
			// The reference array's length, the index set and the value placed there all come from
			// embedded resources.
			double[] reference = new double[EmbeddedResources.ReadInt(59143)];
			reference[EmbeddedResources.ReadInt(59147)] = EmbeddedResources.ReadDouble(59151);

			double[] relA = AttitudeMath.Normalize(AttitudeMath.QuaternionRelative(reference, a, EmbeddedResources.ReadInt(59159) != 0));
			double[] relB = AttitudeMath.Normalize(AttitudeMath.QuaternionRelative(reference, b, EmbeddedResources.ReadInt(59163) != 0));

			// Both vectors are made relative to the reference and normalized, and the arccosine of
			// their dot product is converted to degrees: a dot of 0.5 gives 60.
			return Math.Acos(AttitudeMath.DotQuaternion(relA, relB))*180.0/Math.PI;
		}

		private double Angle2(double[] a, double[] b)
		{
			// Same steps as Angle, but every size, index, value and flag is read from its own
			// embedded resource entries.
			double[] reference = new double[EmbeddedResources.ReadInt(59183)];
			reference[EmbeddedResources.ReadInt(59187)] = EmbeddedResources.ReadDouble(59191);

			double[] relA = AttitudeMath.Normalize(AttitudeMath.QuaternionRelative(reference, a, EmbeddedResources.ReadInt(59199) != 0));
			double[] relB = AttitudeMath.Normalize(AttitudeMath.QuaternionRelative(reference, b, EmbeddedResources.ReadInt(59203) != 0));

			return Math.Acos(AttitudeMath.DotQuaternion(relA, relB)) * 180.0 / Math.PI;
		}

		void constructor()
		{
			this.m_value = 0.0;
			// Two zeros make IsSilly's norm 0 when no gyro trace replaces them.
			this.m_Components = new double[2];
			FlagWarning = false;
			Warnings = new List<BravodexWarnings>();
		}

		//AngleType
		public enum AngleType:int
		{
			BetweenLines = 0x00,
			BetweenPlanes = 0x01,
			/// <summary>
			/// H and V are aliases sharing the values of BetweenLines and BetweenPlanes.
			/// </summary>
			H = BetweenLines,
			V = BetweenPlanes
		}
	}
}
