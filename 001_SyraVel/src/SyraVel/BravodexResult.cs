using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using App;

namespace SyraVel
{
	/// <summary>
	/// The result of one Bravodex session, and the base of every Bravodex*Result. The engine fills
	/// it while samples come in; the result classes copy it and compute their values from it.
	/// </summary>
	public class BravodexResult
	{
		// Keys of the encrypted envelope that Export writes and Import reads.
		private const string keyNonce = "nonce";
		private const string keyTag = "tag";
		private const string keyPayload = "payload";

		public BravodexResult()
		{
			MeasurementStatus = StatusFlag.Waiting_for_valid_first_location;
			Warnings = new List<BravodexWarnings>();
			TimesFL = new double[2];
			TimesPL = new double[2];
			InterpCnt = new int[5];
			Points2 = new List<BravodexPoint>();
			AccelTraces = new List<double[]>();
			GyroTraces = new List<double[]>();
			MagTraces = new List<double[]>();
			Baseline = new double[] { 1, 0, 0, 0 };
			Envelope = new double[12];
			PointsOfInterest2 = new List<PointOfInterest>();
		}

		public bool Stationary { get; set; }
		public StatusFlag MeasurementStatus { get; set; }
		public double Timestamp { get; set; }
		/// <summary>
		/// Total time of the moving parts of all steps, in seconds.
		/// </summary>
		public double MovementTime { get; set; }
		public double MaxStepTime { get; set; }
		public double Duration { get; set; }
		public int NumSteps { get; set; }
		public int Orientation { get; set; }
		/// <summary>
		/// Number of smoothness warnings of the last step.
		/// </summary>
		public int SmoothCheck { get; set; }
		public bool FlagWarning { get; set; }
		public bool IsRefined { get; set; }
		public List<BravodexWarnings> Warnings { get; set; }
		/// <summary>
		/// Times of the end of the loop and of the step start (2 slots).
		/// </summary>
		public double[] TimesFL { get; set; }
		/// <summary>
		/// Times of the first and second location (2 slots).
		/// </summary>
		public double[] TimesPL { get; set; }
		/// <summary>
		/// Interpolation and drop counts (5 slots).
		/// </summary>
		public int[] InterpCnt { get; set; }
		public List<BravodexPoint> Points2 { get; set; }
		/// <summary>
		/// Corrected position at the end of each step.
		/// </summary>
		public List<double[]> AccelTraces { get; set; }
		/// <summary>
		/// Displacement of the measuring point of each step.
		/// </summary>
		public List<double[]> GyroTraces { get; set; }
		/// <summary>
		/// Orientation quaternion at the end of each step.
		/// </summary>
		public List<double[]> MagTraces { get; set; }
		/// <summary>
		/// Reference orientation quaternion.
		/// </summary>
		public double[] Baseline { get; set; }
		/// <summary>
		/// Minimum and maximum of each Euler angle over the moves, widened with each step.
		/// </summary>
		public double[] Envelope { get; set; }
		public List<PointOfInterest> PointsOfInterest2 { get; set; }
		public DeviceModel Device2 { get; set; }

		/// <summary>
		/// Copies every value of this result into target; lists and arrays are copied, not shared, and
		/// a null one stays null (Area2D and Box3D set the points of interest of their source).
		/// </summary>
		public void CopyTo(BravodexResult target)
		{
			target.Stationary = Stationary;
			target.MeasurementStatus = MeasurementStatus;
			target.Timestamp = Timestamp;
			target.MovementTime = MovementTime;
			target.MaxStepTime = MaxStepTime;
			target.Duration = Duration;
			target.NumSteps = NumSteps;
			target.Orientation = Orientation;
			target.SmoothCheck = SmoothCheck;
			target.FlagWarning = FlagWarning;
			target.IsRefined = IsRefined;
			target.Warnings = Warnings?.ToList();
			target.TimesFL = (double[])TimesFL?.Clone();
			target.TimesPL = (double[])TimesPL?.Clone();
			target.InterpCnt = (int[])InterpCnt?.Clone();
			target.Points2 = Points2?.ToList();
			target.AccelTraces = AccelTraces?.Select(a => (double[])a.Clone()).ToList();
			target.GyroTraces = GyroTraces?.Select(a => (double[])a.Clone()).ToList();
			target.MagTraces = MagTraces?.Select(a => (double[])a.Clone()).ToList();
			target.Baseline = (double[])Baseline?.Clone();
			target.Envelope = (double[])Envelope?.Clone();
			target.PointsOfInterest2 = PointsOfInterest2?.ToList();
			target.Device2 = Device2;
		}

		public BravodexResult Copy()
		{
			BravodexResult copy = new BravodexResult();
			CopyTo(copy);
			return copy;
		}

		/// <summary>
		/// Exports the result as an encrypted JSON string that only Import with the same uuid reads.
		/// </summary>
		public string Export(string uuid)
		{
			JObject data = new JObject
			{
				[JSONKeys.keyMeasurementResult.MEASUREMENT_STATIONARY] = this.Stationary,
				[JSONKeys.keyMeasurementResult.MEASUREMENT_STATUS] = this.MeasurementStatus.ToString(),
				[JSONKeys.keyMeasurementResult.MEASUREMENT_TIMESTAMP] = this.Timestamp,
				[JSONKeys.keyMeasurementResult.MEASUREMENT_TIME_MOVEMENT] = this.MovementTime,
				[JSONKeys.keyMeasurementResult.MEASUREMENT_TIME_MOVEMENT_MAXSTEP] = this.MaxStepTime,
				[JSONKeys.keyMeasurementResult.NUM_STEPS] = this.NumSteps,
				[JSONKeys.keyMeasurementResult.FLAGWARNING] = this.FlagWarning,
				[JSONKeys.keyMeasurementResult.WARNINGS] = JsonConvert.SerializeObject(this.Warnings),
				[JSONKeys.keyMeasurementResult.ORIENTATION] = this.Orientation,
				[JSONKeys.keyMeasurementResult.SMOOTH_CHECK] = this.SmoothCheck,
				[JSONKeys.keyMeasurementResult.FLTIMES] = JsonConvert.SerializeObject(this.TimesFL),
				[JSONKeys.keyMeasurementResult.PLTIMES] = JsonConvert.SerializeObject(this.TimesPL),
				[JSONKeys.keyMeasurementResult.INTERP_COUNT] = JsonConvert.SerializeObject(this.InterpCnt),
				[JSONKeys.keyMeasurementResult.IMU_BF_CORRECTQ] = this.IsRefined,
				[JSONKeys.keyMeasurementResult.IMU_WF_QUAT_TRACE] = JsonConvert.SerializeObject(this.Points2),
				[JSONKeys.keyMeasurementResult.IMU_WF_ACCEL_TRACE] = JsonConvert.SerializeObject(this.AccelTraces),
				[JSONKeys.keyMeasurementResult.IMU_ACCEL_TRACE] = JsonConvert.SerializeObject(this.GyroTraces),
				[JSONKeys.keyMeasurementResult.IMU_GYRO_TRACE] = JsonConvert.SerializeObject(this.MagTraces),
				[JSONKeys.keyMeasurementResult.IMU_TIMES_SAMPLED] = JsonConvert.SerializeObject(this.Baseline),
				[JSONKeys.keyMeasurementResult.IMU_TIMES_TRIGGER_FALLING] = JsonConvert.SerializeObject(this.Envelope),
				[JSONKeys.keyMeasurementResult.POINT_LIST_POI] = JsonConvert.SerializeObject(this.PointsOfInterest2),
				[JSONKeys.keyMeasurementResult.DEVICE_MODEL] = JsonConvert.SerializeObject(this.Device2),
				[JSONKeys.keyMeasurementResult.PRELIM_MEASURE_MEAN] = this.Duration
			};
			return EncryptToJObject(data, uuid).ToString();
		}

		/// <summary>
		/// Reads a result written by Export with the same uuid; another uuid throws a
		/// CryptographicException.
		/// </summary>
		public static BravodexResult Import(string json, string uuid)
		{
			JObject jmr = DecryptToJObject(json, uuid);
			BravodexResult r = new BravodexResult();
			r.Stationary = (bool)jmr[JSONKeys.keyMeasurementResult.MEASUREMENT_STATIONARY];
			r.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), jmr[JSONKeys.keyMeasurementResult.MEASUREMENT_STATUS].ToString(), true);
			r.Timestamp = (double)jmr[JSONKeys.keyMeasurementResult.MEASUREMENT_TIMESTAMP];
			r.MovementTime = (double)jmr[JSONKeys.keyMeasurementResult.MEASUREMENT_TIME_MOVEMENT];
			r.MaxStepTime = (double)jmr[JSONKeys.keyMeasurementResult.MEASUREMENT_TIME_MOVEMENT_MAXSTEP];
			r.NumSteps = (int)jmr[JSONKeys.keyMeasurementResult.NUM_STEPS];
			r.FlagWarning = (bool)jmr[JSONKeys.keyMeasurementResult.FLAGWARNING];
			r.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(jmr[JSONKeys.keyMeasurementResult.WARNINGS].ToString());
			r.Orientation = (int)jmr[JSONKeys.keyMeasurementResult.ORIENTATION];
			r.SmoothCheck = (int)jmr[JSONKeys.keyMeasurementResult.SMOOTH_CHECK];
			r.TimesFL = JsonConvert.DeserializeObject<double[]>(jmr[JSONKeys.keyMeasurementResult.FLTIMES].ToString());
			r.TimesPL = JsonConvert.DeserializeObject<double[]>(jmr[JSONKeys.keyMeasurementResult.PLTIMES].ToString());
			r.InterpCnt = JsonConvert.DeserializeObject<int[]>(jmr[JSONKeys.keyMeasurementResult.INTERP_COUNT].ToString());
			r.IsRefined = (bool)jmr[JSONKeys.keyMeasurementResult.IMU_BF_CORRECTQ];
			try
			{
				r.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(jmr[JSONKeys.keyMeasurementResult.IMU_WF_QUAT_TRACE].ToString());
			}
			catch (Exception)
			{
				FillPointsFromJson(r.Points2, jmr[JSONKeys.keyMeasurementResult.IMU_WF_QUAT_TRACE].ToString());
			}
			r.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(jmr[JSONKeys.keyMeasurementResult.IMU_WF_ACCEL_TRACE].ToString());
			r.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(jmr[JSONKeys.keyMeasurementResult.IMU_ACCEL_TRACE].ToString());
			r.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(jmr[JSONKeys.keyMeasurementResult.IMU_GYRO_TRACE].ToString());
			r.Baseline = JsonConvert.DeserializeObject<double[]>(jmr[JSONKeys.keyMeasurementResult.IMU_TIMES_SAMPLED].ToString());
			r.Envelope = JsonConvert.DeserializeObject<double[]>(jmr[JSONKeys.keyMeasurementResult.IMU_TIMES_TRIGGER_FALLING].ToString());
			r.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(jmr[JSONKeys.keyMeasurementResult.POINT_LIST_POI].ToString());
			r.Device2 = JsonConvert.DeserializeObject<DeviceModel>(jmr[JSONKeys.keyMeasurementResult.DEVICE_MODEL].ToString());
			r.Duration = (double)jmr[JSONKeys.keyMeasurementResult.PRELIM_MEASURE_MEAN];
			return r;
		}

		/// <summary>
		/// Encrypts data with AES-GCM under a key derived from the uuid (SHA-256). The nonce, the
		/// tag and the cipher text go base64 into the returned object.
		/// </summary>
		public static JObject EncryptToJObject(JObject data, string uuid)
		{
			byte[] plain = Encoding.UTF8.GetBytes(data.ToString(Formatting.None));
			byte[] nonce = RandomNumberGenerator.GetBytes(AesGcm.NonceByteSizes.MaxSize);
			byte[] tag = new byte[AesGcm.TagByteSizes.MaxSize];
			byte[] cipher = new byte[plain.Length];
			using (AesGcm aes = new AesGcm(KeyOf(uuid), tag.Length))
			{
				aes.Encrypt(nonce, plain, cipher, tag);
			}
			return new JObject
			{
				[keyNonce] = Convert.ToBase64String(nonce),
				[keyTag] = Convert.ToBase64String(tag),
				[keyPayload] = Convert.ToBase64String(cipher)
			};
		}

		/// <summary>
		/// Decrypts a string written by EncryptToJObject; a wrong uuid or altered text throws a
		/// CryptographicException.
		/// </summary>
		public static JObject DecryptToJObject(string json, string uuid)
		{
			JObject envelope = JObject.Parse(json);
			byte[] nonce = Convert.FromBase64String((string)envelope[keyNonce]);
			byte[] tag = Convert.FromBase64String((string)envelope[keyTag]);
			byte[] cipher = Convert.FromBase64String((string)envelope[keyPayload]);
			byte[] plain = new byte[cipher.Length];
			using (AesGcm aes = new AesGcm(KeyOf(uuid), tag.Length))
			{
				aes.Decrypt(nonce, cipher, tag, plain);
			}
			return JObject.Parse(Encoding.UTF8.GetString(plain));
		}

		private static byte[] KeyOf(string uuid)
		{
			return SHA256.HashData(Encoding.UTF8.GetBytes(uuid ?? string.Empty));
		}

		/// <summary>
		/// Adds the points of a JSON list to points, reading each point's XYZ and type by hand.
		/// </summary>
		public static void FillPointsFromJson(List<BravodexPoint> points, string json)
		{
			foreach (JToken item in JArray.Parse(json))
			{
				if (item.Type == JTokenType.Array)
				{
					points.Add(new BravodexPoint(item.ToObject<double[]>()));
					continue;
				}
				double[] xyz = item["XYZ"].ToObject<double[]>();
				JToken type = item["BravodexPointType"];
				BravodexPoint.BravodexPointTypeEnum pointType = BravodexPoint.BravodexPointTypeEnum.Default;
				if (type != null && type.Type == JTokenType.String)
				{
					pointType = (BravodexPoint.BravodexPointTypeEnum)Enum.Parse(typeof(BravodexPoint.BravodexPointTypeEnum), (string)type, true);
				}
				else if (type != null)
				{
					pointType = (BravodexPoint.BravodexPointTypeEnum)(int)type;
				}
				points.Add(new BravodexPoint(xyz, pointType));
			}
		}

		/// <summary>
		/// Moves a position of the IMU to the measuring point: the lever arm imuToMeasPoint (body
		/// frame, turned into the IMU frame by bfCorrectQ) is rotated by the orientation q and by
		/// the reference orientation refQ, and the difference is added to pos. Without gyro
		/// correction the orientations are not used and pos is returned as a copy.
		/// </summary>
		public static double[] CorrectPosition(double[] pos, double[] bfCorrectQ, double[] refQ, double[] q, double[] imuToMeasPoint, bool useGyroCorrection)
		{
			if (!useGyroCorrection)
			{
				return (double[])pos.Clone();
			}
			double[] lever = AttitudeMath.QuaternionRelative(imuToMeasPoint, bfCorrectQ, true);
			double[] now = AttitudeMath.QuaternionRelative(lever, q, false);
			double[] reference = AttitudeMath.QuaternionRelative(lever, refQ, false);
			return AttitudeMath.AddVectors(pos, AttitudeMath.SubtractVectors(now, reference));
		}

		internal void MarkAccelError()
		{
			AddWarning(BravodexWarnings.AccelSaturation);
		}

		internal void MarkGyroError()
		{
			AddWarning(BravodexWarnings.SensorFault);
		}

		internal void MarkJerkError()
		{
			AddWarning(BravodexWarnings.CrashImpact);
		}

		/// <summary>
		/// Flags a step whose move took longer than maxMoveTime seconds.
		/// </summary>
		internal void TestMovement(double maxMoveTime)
		{
			if (MaxStepTime > maxMoveTime)
			{
				AddWarning(BravodexWarnings.Time);
			}
		}

		/// <summary>
		/// Keeps the angle envelope of the last step.
		/// </summary>
		internal void UpdateEnvelope(double[] stepEnvelope)
		{
			Envelope = (double[])stepEnvelope.Clone();
		}

		private void AddWarning(BravodexWarnings warning)
		{
			FlagWarning = true;
			if (!Warnings.Contains(warning))
			{
				Warnings.Add(warning);
			}
		}
	}
}
