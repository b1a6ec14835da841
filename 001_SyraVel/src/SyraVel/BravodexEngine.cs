/*
 * Wraps two sample processors behind one engine built from options and an optional metadata
 * string: a MovementAnalyzer takes accelerometer data and a GyroSegmentTracker takes gyroscope
 * data. AddSensorSample sends each sample to one processor by sensor type and updates a single
 * shared BravodexResult, which it returns on every path that does not throw. The measurement type
 * picked at construction sets the starting status. Accepted samples then drive stationarity checks
 * or calibration updates in calibration mode, or, once a measurement completes, reinitialize both
 * processors. GetDebugData freezes the engine until Reset clears the freeze and resets both
 * processors.
 */
using System;
using System.Globalization;
using App;

namespace SyraVel
{
	public class BravodexEngine
	{
		/// <summary>
		/// Options and metadata are stored before Initialize runs, because Initialize reads Options
		/// and hands this engine to both new processors.
		/// </summary>
		public BravodexEngine(BravodexEngineOptions options, string metadata = "")
		{
			this.Options = options;
			this.metadata = metadata;
			this.Initialize();
		}

		public static string Version
		{
			get
			{
				return BravodexEngine.VersionText;
			}
		}

		/// <summary>
		/// Returns the same Result instance on each call, so callers see it change across calls.
		/// Sensor types other than Accelerometer and Gyroscope leave the flag false and mark the
		/// result BadData.
		/// </summary>
		public BravodexResult AddSensorSample(SensorType type, double[] values, double timestamp, double temperature = 0.0)
		{
			if (this.IsDisposed)
			{
				throw new Exception(EmbeddedStrings.ReadString(497));
			}
			// While frozen by GetDebugData, samples are ignored and the unchanged result is
			// returned.
			if (this.isFrozen)
			{
				return this.Result;
			}
			bool flag = false;
			try
			{
				if (type == SensorType.Accelerometer)
				{
					flag = this.PrimaryProcessor.AddSample(values, timestamp, temperature);
				}
				else if (type == SensorType.Gyroscope)
				{
					flag = this.SecondaryProcessor.AddSample(values, timestamp, temperature);
				}
			}
			catch (Exception ex)
			{
				// Processor exceptions are wrapped, and the original is kept as the inner
				// exception.
				throw new Exception(EmbeddedStrings.ReadString(707), ex);
			}
			// A gyroscope sample that the secondary processor accepts still goes through the
			// primary processor's calibration and completion checks below.
			if (!flag)
			{
				this.Result.MeasurementStatus = StatusFlag.BadData;
			}
			else if (this.CalibrationMode)
			{
				// Cone mode only refreshes the stationary flag on each sample; other modes refine
				// the calibration on each accepted sample.
				if (this.Options.MeasurementType == BravodexModes.Cone)
				{
					this.Result.Stationary = this.PrimaryProcessor.CheckStationary();
				}
				else
				{
					this.PrimaryProcessor.UpdateCalibration();
				}
			}
			else if (this.PrimaryProcessor.IsMeasurementComplete())
			{
				// On completion the secondary processor is reinitialized before the primary, then
				// the status becomes Success and IsRefined takes the current IsStationary value.
				try
				{
					this.SecondaryProcessor.Reinitialize();
					this.PrimaryProcessor.Reinitialize();
					this.Result.MeasurementStatus = StatusFlag.Success;
					this.Result.IsRefined = this.IsStationary;
					this.PrimaryProcessor.IsMeasurementComplete();
				}
				catch (Exception ex2)
				{
					throw new Exception(EmbeddedStrings.ReadString(772), ex2);
				}
			}
			return this.Result;
		}

		public CalibrationParameterModel CalibrationCalculation()
		{
			return this.PrimaryProcessor.BuildCalibration();
		}

		/// <summary>
		/// Lets the primary processor settle its status, then returns the shared result.
		/// </summary>
		public BravodexResult FinishMeasurement()
		{
			this.PrimaryProcessor.UpdateStatus();
			return this.Result;
		}

		public double[] GetPreHS(double time)
		{
			return this.PrimaryProcessor.GetSampleAt(time);
		}

		/// <summary>
		/// Sets isFrozen first, so any later AddSensorSample returns the result unchanged until
		/// Reset. The text is built in order: device size CSV, location, timings and counts,
		/// summaries, IMU calibration arrays, sample rates, duration limits, static thresholds,
		/// both processor reports, then a JSON settings object.
		/// </summary>
		public string GetDebugData()
		{
			this.isFrozen = true;
			string text = EmbeddedStrings.ReadString(859);
			text += EmbeddedStrings.ReadString(868);
			text += this.Options.DevModel.SizeToCSV();
			string str = text;
			// Numbers use the invariant culture, so 47.5 is written as "47.5" and not "47,5"
			// whatever the machine locale.
			double latitude = this.Options.Latitude;
			text = str + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			// The local named latitude is reused below for every double value, not only the
			// latitude.
			string str2 = text;
			latitude = this.Options.Longitude;
			text = str2 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str3 = text;
			latitude = this.Options.Altitude;
			text = str3 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str4 = text;
			latitude = this.PrimaryProcessor.GetSegmentDuration();
			text = str4 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str5 = text;
			latitude = this.SecondaryProcessor.GetSettleTime();
			text = str5 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			text += EmbeddedStrings.ReadString(298);
			string str6 = text;
			// The num local is likewise reused for both integer counts.
			int num = this.PrimaryProcessor.GetStepCount();
			text = str6 + num.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str7 = text;
			num = this.SecondaryProcessor.CountSegments();
			text = str7 + num.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			text += this.PrimaryProcessor.BuildSummary();
			text += this.PrimaryProcessor.GetLastMeasurementSummary();
			text += ArrayText.JoinNumbers(this.Options.DevModel.ImuCalData_Accel, "");
			text += ArrayText.JoinNumbers(this.Options.DevModel.ImuCalData_Gyro, "");
			text += ArrayText.JoinNumbers(this.Options.DevModel.ImuCalData_Mag, "");
			string str8 = text;
			latitude = this.Options.DevModel.SampleFreq_Accel;
			text = str8 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str9 = text;
			latitude = this.Options.DevModel.SampleFreq_Gyro;
			text = str9 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str10 = text;
			latitude = this.Options.MinDurationCal;
			text = str10 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str11 = text;
			latitude = this.Options.MinDurationFL;
			text = str11 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str12 = text;
			latitude = this.Options.MinDurationSL;
			text = str12 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str13 = text;
			latitude = this.Options.MinDurationPL;
			text = str13 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str14 = text;
			latitude = this.Options.DeadBandTime;
			text = str14 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str15 = text;
			bool autoFinish = this.Options.AutoFinish;
			text = str15 + autoFinish.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str16 = text;
			latitude = this.Options.DevModel.accelStaticThresh;
			text = str16 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			string str17 = text;
			latitude = this.Options.DevModel.gyroStaticThresh;
			text = str17 + latitude.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
			// The gyro correction flag picks one of two embedded strings.
			text += ((!this.PrimaryProcessor.UseGyroCorrection) ? EmbeddedStrings.ReadString(298) : EmbeddedStrings.ReadString(875));
			text += EmbeddedStrings.ReadString(308);
			string text2 = this.SecondaryProcessor.BuildReport();
			string text3 = this.PrimaryProcessor.BuildLog();
			Newtonsoft.Json.Linq.JObject settings = new Newtonsoft.Json.Linq.JObject
			{
				{
					EmbeddedStrings.ReadString(878),
					(int)this.Options.MeasurementType
				},
				{
					EmbeddedStrings.ReadString(901),
					this.Options.DevModel.FlagBravodexONE
				},
				{
					EmbeddedStrings.ReadString(922),
					BravodexEngine.Version
				},
				{
					EmbeddedStrings.ReadString(943),
					this.Options.QHS2Mode.ToString()
				},
				{
					EmbeddedStrings.ReadString(960),
					this.Options.VHS2Mode.ToString()
				},
				{
					EmbeddedStrings.ReadString(977),
					this.Options.VErrMode.ToString()
				},
				{
					EmbeddedStrings.ReadString(994),
					this.Options.DescribeFlightPoints()
				},
				{
					EmbeddedStrings.ReadString(1019),
					this.Options.MaxMoveTime
				},
				{
					EmbeddedStrings.ReadString(1042),
					ArrayText.JoinNumbers(this.Options.DevModel.ImuToMeasPoint, "")
				},
				{
					EmbeddedStrings.ReadString(1071),
					ArrayText.JoinNumbers(this.Options.DevModel.ImuBFCorrectQ, "")
				},
				{
					EmbeddedStrings.ReadString(1098),
					this.Options.VHS2DiscontinuityOverride.ToString(CultureInfo.InvariantCulture)
				}
			};
			// The two discontinuity thresholds are added only when the override is on, each
			// formatted with an embedded format string.
			if (this.Options.VHS2DiscontinuityOverride)
			{
				settings.Add(EmbeddedStrings.ReadString(1153), this.Options.VHS2DiscontinuityMinVOffset.ToString(EmbeddedStrings.ReadString(1190), CultureInfo.InvariantCulture));
				settings.Add(EmbeddedStrings.ReadString(1195), this.Options.VHS2DiscontinuityMinAStep.ToString(EmbeddedStrings.ReadString(1190), CultureInfo.InvariantCulture));
			}
			// Metadata is added last and is empty when the constructor got none.
			settings.Add(EmbeddedStrings.ReadString(1228), this.metadata);
			return text + text2 + text3 + settings.ToString() + EmbeddedStrings.ReadString(308);
		}

		/// <summary>
		/// Does not recreate Result or change CalibrationMode, so the result object and mode carry
		/// over into the next run.
		/// </summary>
		public void Reset()
		{
			this.isFrozen = false;
			this.PrimaryProcessor.Reset();
			this.SecondaryProcessor.Reset();
		}

		internal bool IsReadyForCalibration()
		{
			// Also true while the primary processor waits still at a location (first, pause or
			// second), even outside calibration mode.
			bool result = this.CalibrationMode;
			if (this.PrimaryProcessor.CurrentStatus == StatusFlag.Waiting_for_valid_first_location || this.PrimaryProcessor.CurrentStatus == StatusFlag.Waiting_for_valid_pause_location || this.PrimaryProcessor.CurrentStatus == StatusFlag.Waiting_for_valid_second_location)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Result starts as BadData. Piperun and Cone clear CalibrationMode and start as Measuring,
		/// while other types leave CalibrationMode as it is. The secondary processor is created
		/// before the primary.
		/// </summary>
		private void Initialize()
		{
			this.Result = new BravodexResult();
			this.Result.MeasurementStatus = StatusFlag.BadData;
			this.Result.Device2 = this.Options.DevModel;
			if (this.Options.MeasurementType == BravodexModes.Piperun)
			{
				this.CalibrationMode = false;
				this.Result.MeasurementStatus = StatusFlag.Measuring;
			}
			if (this.Options.MeasurementType == BravodexModes.Cone)
			{
				this.CalibrationMode = false;
				this.Result.MeasurementStatus = StatusFlag.Measuring;
			}
			this.isFrozen = false;
			this.SecondaryProcessor = new App.GyroSegmentTracker(this);
			this.PrimaryProcessor = new App.MovementAnalyzer(this);
		}

		private string metadata;

		private static readonly string VersionText = EmbeddedStrings.ReadString(1251);

		/// <summary>
		/// Set by GetDebugData and cleared by Initialize and Reset.
		/// </summary>
		private bool isFrozen;

		internal BravodexEngineOptions Options;

		internal BravodexResult Result;

		internal App.GyroSegmentTracker SecondaryProcessor;

		internal App.MovementAnalyzer PrimaryProcessor;

		/// <summary>
		/// Chooses the calibration branch over the completion check in AddSensorSample.
		/// </summary>
		internal bool CalibrationMode;

		/// <summary>
		/// Copied into Result.IsRefined when a measurement completes.
		/// </summary>
		internal bool IsStationary;

		/// <summary>
		/// When true, AddSensorSample throws before touching any processor.
		/// </summary>
		internal bool IsDisposed;
	}
}
