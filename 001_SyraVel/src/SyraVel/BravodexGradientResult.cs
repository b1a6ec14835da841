/*
 * Turns a recorded motion measurement into a gradient result: how far the last gyro trace reaches
 * along a reference direction, how far it reaches across it, and their ratio. The single-result
 * constructor copies the base measurement and projects its last gyro trace onto that direction.
 * The list constructor builds one such result per measurement, averages them and flags readings
 * that stray from the mean. Import and Export move every field through an encrypted JSON object
 * under the same keys, so a field added to one must be added to the other.
 */
using System;
using System.Collections.Generic;
using App;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SyraVel
{
	public class BravodexGradientResult : BravodexResult
	{
		internal const double DefaultLimit = 20;

		bool higher;
		/// <summary>
		/// Backs Value and holds the signed distance along the reference direction; negative when
		/// Higher is false.
		/// </summary>
		double heightDiff;
		double sideways;
		double[] components;

		private BravodexGradientResult()
		{
		}

		public BravodexGradientResult(BravodexResult mr)
		{
			// Reset runs before CopyTo, so anything CopyTo writes replaces these defaults.
			Reset();
			mr.CopyTo(this);
			// The reference direction is the unit x-axis taken relative to Baseline and then to
			// the device's correction quaternion; each step's boolean comes from a stored resource
			// flag.
			double[] powerMean = AttitudeMath.QuaternionRelative(AttitudeMath.QuaternionRelative(new double[] { 1, 0, 0 }, Baseline, EmbeddedResources.ReadInt(58423) != 0), Device2.ImuBFCorrectQ, EmbeddedResources.ReadInt(58427) != 0);

			#region Quality check
			// A SmoothCheck below 1 marks the gradient as imperfect, unless the device reports
			// FlagBravodexONE.
			if (SmoothCheck < 1 && !mr.Device2.FlagBravodexONE)
			{
				FlagWarning = true;
				if (!Warnings.Contains(BravodexWarnings.ImperfectGradient))
				{
					Warnings.Add(BravodexWarnings.ImperfectGradient);
				}
			}
			#endregion

			// With no gyro traces, Value stays 0, Higher false and Components the zeroed array
			// from Reset.
			if (mr.GyroTraces.Count > 0)
			{
				double[] compFinFin = mr.GyroTraces[mr.GyroTraces.Count - 1];
				// The part of the last trace that lies along the reference direction; the rest of
				// the trace is treated as sideways.
				double[] compDiff = AttitudeMath.ProjectOnto(compFinFin, powerMean);
				Components = compDiff;
				Value = AttitudeMath.Norm(compDiff);

				double vecAngle = (AttitudeMath.DotQuaternion(AttitudeMath.Normalize(powerMean), AttitudeMath.Normalize(compFinFin)));
				// Higher is true when DotQuaternion of the two normalized vectors is below 90.
				Higher = vecAngle < 90;
				// Value comes from a norm and so is never negative; the sign is set here from
				// which way the reading points. SignedValue returns it as it stands, keeping
				// that sign.
				if (!Higher) Value = -Value;

				// Subtracting the along-axis part leaves the perpendicular part, whose length
				// becomes Sideways.
				double[] compSide = AttitudeMath.SubtractVectors(compFinFin, compDiff);
				Sideways = AttitudeMath.Norm(compSide);
			}
		}

		public BravodexGradientResult(List<BravodexResult> listMR, bool signed = false, bool signedSideways = false)
		{
			Reset();
			List<double> values = new List<double>();
			List<double> sideways = new List<double>();

			double valueSum = 0;
			double sidewaysSum = 0;

			foreach (BravodexResult mr in listMR)
			{
				// Each pass overwrites Device2 and IsRefined, so the combined result keeps the
				// last measurement's values.
				Device2 = mr.Device2;
				IsRefined = mr.IsRefined;

				FlagWarning |= mr.FlagWarning;
				foreach (BravodexWarnings w in mr.Warnings)
				{
					if (!Warnings.Contains(w))
					{
						Warnings.Add(w);
					}
				}
				// Each item goes through the single-result constructor, so its Value already
				// carries the Higher sign before averaging.
				BravodexGradientResult mgr = new BravodexGradientResult(mr);
				values.Add(mgr.Value);
				valueSum += mgr.Value;
				sideways.Add(mgr.Sideways);
				sidewaysSum += mgr.Sideways;
			}
			// On an empty list, Value and Sideways stay 0 and no spread checks run.
			if (values.Count > 0)
			{
				Value = valueSum / values.Count;
				Sideways = sidewaysSum / sideways.Count;

				// The allowed spread is twice the mean, with a floor of 50; a negative or small
				// mean gets 50. For example, values 10, 10 and 70 give a mean of 30 and a
				// threshold of 60, and no value is more than 60 away, so nothing is flagged. With
				// values 0, 0 and 70, the mean is about 23.3 and the threshold 50, and 70 is about
				// 46.7 away, so still nothing is flagged.
				double threshZ = Value * 2;
				if (threshZ < 50)
				{
					threshZ = 50;
				}
				foreach (double val in values)
				{
					if (Math.Abs(Value - val) > threshZ)
					{
						FlagWarning = true;
						if (!Warnings.Contains(BravodexWarnings.ValueDifference))
						{
							Warnings.Add(BravodexWarnings.ValueDifference);
						}
					}
				}
				// Sideways readings are checked against the same threshold worked out from Value.
				foreach (double val in sideways)
				{
					if (Math.Abs(Sideways - val) > threshZ)
					{
						FlagWarning = true;
						if (!Warnings.Contains(BravodexWarnings.SidewaysDifference))
						{
							Warnings.Add(BravodexWarnings.SidewaysDifference);
						}
					}
				}
			}
		}

		public double SignedValue
		{
			get { return Value; }
		}
		public bool Higher
		{
			get { return higher; }
			private set { higher = value; }
		}
		public double Value
		{
			get { return heightDiff; }
			private set { heightDiff = value; }
		}
		public double Sideways
		{
			get { return sideways; }
			private set { sideways = value; }
		}
		public double Gradient
		{
			get
			{
				// Value per thousand units of Sideways: Value 2 with Sideways 400 gives 5. When
				// both are 0 the result is NaN and becomes 0; a nonzero Value over a zero Sideways
				// gives infinity, which is returned as it is.
				double g = 1000 * Value / Sideways;
				if (double.IsNaN(g)) g = 0;
				return g;
			}
		}
		public double[] Components
		{
			get { return components; }
			private set { components = value; }
		}

		public static BravodexGradientResult Import(string json, string uuid)
		{
			// The private constructor skips Reset, so every field comes from the JSON below.
			BravodexGradientResult mr = new BravodexGradientResult();

			JObject o = DecryptToJObject(json, uuid);

			mr.Stationary = (bool)o[EmbeddedStrings.ReadString(1630)];
			// The status is parsed from its name without regard to case.
			mr.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), o[EmbeddedStrings.ReadString(1651)].ToString(), true);
			mr.Timestamp = (double)o[EmbeddedStrings.ReadString(1686)];
			mr.MovementTime = (double)o[EmbeddedStrings.ReadString(1705)];
			mr.MaxStepTime = (double)o[EmbeddedStrings.ReadString(1730)];
			mr.NumSteps = (int)o[EmbeddedStrings.ReadString(1753)];
			mr.FlagWarning = (bool)o[EmbeddedStrings.ReadString(1770)];
			mr.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(o[EmbeddedStrings.ReadString(1793)].ToString());
			mr.Orientation = (int)o[EmbeddedStrings.ReadString(1810)];
			mr.SmoothCheck = (int)o[EmbeddedStrings.ReadString(1833)];
			mr.TimesFL = JsonConvert.DeserializeObject<double[]>(o[EmbeddedStrings.ReadString(1856)].ToString());
			mr.TimesPL = JsonConvert.DeserializeObject<double[]>(o[EmbeddedStrings.ReadString(1871)].ToString());
			mr.InterpCnt = JsonConvert.DeserializeObject<int[]>(o[EmbeddedStrings.ReadString(1886)].ToString());
			mr.IsRefined = (bool)o[EmbeddedStrings.ReadString(1905)];
			// If the points do not deserialize directly, FillPointsFromJson reads the same text
			// into the existing Points2 list.
			try
			{
				mr.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(o[EmbeddedStrings.ReadString(994)].ToString());
			}
			catch (Exception)
			{
				FillPointsFromJson(mr.Points2, o[EmbeddedStrings.ReadString(994)].ToString());
			}
			mr.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(o[EmbeddedStrings.ReadString(1932)].ToString());
			mr.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(o[EmbeddedStrings.ReadString(1949)].ToString());
			mr.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(o[EmbeddedStrings.ReadString(1966)].ToString());
			mr.Baseline = JsonConvert.DeserializeObject<double[]>(o[EmbeddedStrings.ReadString(1977)].ToString());
			mr.Envelope = JsonConvert.DeserializeObject<double[]>(o[EmbeddedStrings.ReadString(1990)].ToString());
			mr.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(o[EmbeddedStrings.ReadString(2009)].ToString());
			mr.Device2 = JsonConvert.DeserializeObject<DeviceModel>(o[EmbeddedStrings.ReadString(2042)].ToString());
			mr.Duration = (double)o[EmbeddedStrings.ReadString(2055)];
			mr.Higher = (bool)o[EmbeddedStrings.ReadString(2166)];
			mr.Sideways = (double)o[EmbeddedStrings.ReadString(2179)];
			mr.Value = (double)o[EmbeddedStrings.ReadString(2107)];
			mr.Components = JsonConvert.DeserializeObject<double[]>(o[EmbeddedStrings.ReadString(2118)].ToString());

			return mr;
		}

		public string Export(string uuid)
		{
			// Arrays and lists are stored as JSON strings inside the object, which is why Import
			// calls ToString before DeserializeObject on them.
			JObject o = EncryptToJObject(
				new JObject {
						{EmbeddedStrings.ReadString(1630), Stationary },
						{ EmbeddedStrings.ReadString(1651), MeasurementStatus.ToString() },
						{ EmbeddedStrings.ReadString(1686), Timestamp },
						{ EmbeddedStrings.ReadString(1705), MovementTime },
						{ EmbeddedStrings.ReadString(1730), MaxStepTime },
						{ EmbeddedStrings.ReadString(1753), NumSteps },
						{ EmbeddedStrings.ReadString(1770), FlagWarning },
						{ EmbeddedStrings.ReadString(1793), JsonConvert.SerializeObject(Warnings) },
						{ EmbeddedStrings.ReadString(1810), Orientation },
						{ EmbeddedStrings.ReadString(1833), SmoothCheck },
						{ EmbeddedStrings.ReadString(1856), JsonConvert.SerializeObject(TimesFL) },
						{ EmbeddedStrings.ReadString(1871), JsonConvert.SerializeObject(TimesPL) },
						{ EmbeddedStrings.ReadString(1886), JsonConvert.SerializeObject(InterpCnt) },
						{ EmbeddedStrings.ReadString(1905), IsRefined },
						{ EmbeddedStrings.ReadString(994), JsonConvert.SerializeObject(Points2) },
						{ EmbeddedStrings.ReadString(1932), JsonConvert.SerializeObject(AccelTraces) },
						{ EmbeddedStrings.ReadString(1949), JsonConvert.SerializeObject(GyroTraces) },
						{ EmbeddedStrings.ReadString(1966), JsonConvert.SerializeObject(MagTraces) },
						{ EmbeddedStrings.ReadString(1977), JsonConvert.SerializeObject(Baseline) },
						{ EmbeddedStrings.ReadString(1990), JsonConvert.SerializeObject(Envelope) },
						{ EmbeddedStrings.ReadString(2009), JsonConvert.SerializeObject(PointsOfInterest2) },
						{ EmbeddedStrings.ReadString(2042), JsonConvert.SerializeObject(Device2) },
						{ EmbeddedStrings.ReadString(2055), Duration },
						{ EmbeddedStrings.ReadString(2166), Higher },
						{ EmbeddedStrings.ReadString(2179), Sideways },
						{ EmbeddedStrings.ReadString(2107), Value },
						{ EmbeddedStrings.ReadString(2118), JsonConvert.SerializeObject(Components)}
							},
							uuid
				);
			return o.ToString();
		}

		public bool IsSilly()
		{
			// Any Value above 200 counts as implausible at once.
			if (Value > 200)
			{
				return true;
			}
			// Value per unit of movement time; 30 over 100 gives 0.3, which is above 0.15 and so
			// returns true. A Value of 0 over a MovementTime of 0 gives NaN, which also returns
			// true.
			double bpm = Value / MovementTime;
			if (double.IsNaN(bpm) || bpm > 0.15)
			{
				return true;
			}
			return false;
		}

		void Reset()
		{
			Value = 0;
			Higher = false;
			// A zeroed three-element array, so Components is never null after Reset.
			Components = new double[3];
			FlagWarning = false;
			Warnings = new List<BravodexWarnings>();
		}
	}
}
