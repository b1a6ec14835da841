/*
 * Derives a measurement summary from one or more BravodexResult objects: the last relevant
 * GyroTraces entry goes through projectBy90 into Components, whose AttitudeMath.Norm becomes Value
 * and one of whose entries, taken as an absolute value, becomes Perpendicular. Along the way,
 * failed checks set FlagWarning and add warning codes; the checks cover Envelope spread, a
 * quaternion near-pole test, a weak projected component, and spread across several results. Both
 * public constructors call prepareReturnOnInitialisation first, so Warnings and Components exist
 * before anything touches them. Import and Export round-trip every field through a JObject, using
 * BravodexResult's encrypt and decrypt helpers keyed by uuid.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using App;

namespace SyraVel
{
	public class BravodexSpaceResult : BravodexResult
	{
		const double HalfFactor = 0.5;

		double perpendicular;

		public double Perpendicular
		{
			get { return perpendicular; }
			private set { perpendicular = value; }
		}
		double measuredValue;

		public double Value
		{
			get { return measuredValue; }
			private set { measuredValue = value; }
		}
		double[] components;

		public double[] Components
		{
			get { return components; }
			private set { components = value; }
		}

		/// <summary>
		/// Used only by Import, which assigns every field from JSON afterwards; Warnings and
		/// Components stay null until then.
		/// </summary>
		BravodexSpaceResult ()
		{
		}

		/// <summary>
		/// addDeviceSize is forwarded to projectBy90, where it scales Device2.Depth; Device2 has to
		/// be populated by CopyTo before that call.
		/// </summary>
		public BravodexSpaceResult (BravodexResult mr, double addDeviceSize = 0)
		{
			// Runs before CopyTo so the reset cannot overwrite state copied from mr.
			prepareReturnOnInitialisation();

			mr.CopyTo(this);
			// Compares by the enum's integer value and removes every occurrence inherited from mr,
			// not just the first.
			Warnings.RemoveAll(warning => (int)warning == EmbeddedResources.ReadInt(61939));

			// The envelope spread check is skipped entirely for devices flagged FlagBravodexONE.
			if (!mr.Device2.FlagBravodexONE)
			{
				// Either of two Envelope pairs can trigger the warning; for example, entries 1.0
				// and 1.4 differ by 0.4 and would trip a threshold of 0.3.
				if ((Math.Abs(mr.Envelope[EmbeddedResources.ReadInt(57663)] - mr.Envelope[EmbeddedResources.ReadInt(57667)]) > EmbeddedResources.ReadDouble(57671))
					|| (Math.Abs(mr.Envelope[EmbeddedResources.ReadInt(57679)] - mr.Envelope[EmbeddedResources.ReadInt(57683)]) > EmbeddedResources.ReadDouble(57687)))
				{
					FlagWarning = EmbeddedResources.ReadInt(57695) != 0;
					if (!Warnings.Contains((BravodexWarnings)EmbeddedResources.ReadInt(57699)))
						Warnings.Add((BravodexWarnings)EmbeddedResources.ReadInt(57703));
				}
			}

			// With too few GyroTraces, Components, Value and Perpendicular keep the values set by
			// prepareReturnOnInitialisation, and the pole check is skipped.
			if (mr.GyroTraces.Count > EmbeddedResources.ReadInt(57707))
			{
				// Picks an entry counted back from the end of the list by a stored offset.
				double[] temp = mr.GyroTraces[mr.GyroTraces.Count - EmbeddedResources.ReadInt(57711)];
				Components = projectBy90(temp, addDeviceSize, EmbeddedResources.ReadInt(57715) != 0);
				Value = AttitudeMath.Norm(Components);
				Perpendicular = Math.Abs(Components[EmbeddedResources.ReadInt(57719)]);

				// Baseline is combined with a MagTraces entry counted from the end; the warning
				// fires when the normalized product is not near the pole under the two stored
				// thresholds.
				if (!AttitudeMath.IsNearPole(AttitudeMath.QuaternionProductNormalized(mr.Baseline, 
					mr.MagTraces[mr.MagTraces.Count - EmbeddedResources.ReadInt(57723)]), EmbeddedResources.ReadDouble(57727), EmbeddedResources.ReadDouble(57735)))
				{
					FlagWarning = EmbeddedResources.ReadInt(57743) != 0;
					if (!Warnings.Contains((BravodexWarnings)EmbeddedResources.ReadInt(57747)))
						Warnings.Add((BravodexWarnings)EmbeddedResources.ReadInt(57751));
				}
			}

		}

		/// <summary>
		/// Merges a list of results: Device2 and IsRefined come from the last item, FlagWarning is
		/// OR-ed, warnings are unioned, and each result's projected value and component are
		/// averaged and then checked for spread.
		/// </summary>
		public BravodexSpaceResult(List<BravodexResult> listMR, double addDeviceSize = 0)
		{
            prepareReturnOnInitialisation();

            List< double> all_values = new List<double>();
			List< double> all_components = new List<double>();
			// Running sums start from stored values rather than a literal.
			double all_value = EmbeddedResources.ReadDouble(57755);
			double all_component = EmbeddedResources.ReadDouble(57763);

			foreach (BravodexResult mr in listMR)
			{
				// Set on every pass so that projectBy90 below reads this item's Device2.Depth.
				Device2 = mr.Device2;
				IsRefined = mr.IsRefined;
				// The OR means any flagged input leaves the merged result flagged.
				FlagWarning = FlagWarning | mr.FlagWarning;
				foreach (BravodexWarnings mw in mr.Warnings)
				{
                    if (!Warnings.Contains(mw))
						Warnings.Add(mw);
				}
				if (mr.GyroTraces.Count > EmbeddedResources.ReadInt(57771))
				{
					double[] temp = mr.GyroTraces[mr.GyroTraces.Count - EmbeddedResources.ReadInt(57775)];

					// projectBy90 may itself add a warning to this merged result.
					double[] Components_local = projectBy90(temp, addDeviceSize, EmbeddedResources.ReadInt(57799) != 0);
					double Value_local = AttitudeMath.Norm(Components_local);
					double Component_local = Math.Abs(Components_local[EmbeddedResources.ReadInt(57803)]);

					all_values.Add(Value_local);
					all_components.Add(Component_local);

					all_value += Value_local;
					all_component += Component_local;
				}
			}

			// Without enough contributing results, Value stays at its reset value and
			// Perpendicular at zero.
			if (all_values.Count > EmbeddedResources.ReadInt(57807))
			{
				// The divisor counts only results that passed the GyroTraces guard; with three
				// inputs of which one was skipped, both sums are divided by 2.
				Value = all_value / all_values.Count;
				Perpendicular = all_component / all_values.Count;
                // The tolerance is proportional to the mean but falls back to a stored value when
                // the product is below a stored floor, so a small mean does not make the check
                // overly strict.
                double tol1 = Value * EmbeddedResources.ReadDouble(57811);
				if (tol1 < EmbeddedResources.ReadDouble(57819))
				{
                    tol1 = EmbeddedResources.ReadDouble(57827);
                }
				double tol2 = Value * EmbeddedResources.ReadDouble(57835);
                if (tol2 < EmbeddedResources.ReadDouble(57843))
                {
                    tol2 = EmbeddedResources.ReadDouble(57851);
                }


                // Any single result deviating from the mean by more than tol1 flags the merge.
                foreach (double value in all_values)
				{
                    if (Math.Abs(Value - value) > tol1)
					{
						FlagWarning = EmbeddedResources.ReadInt(57859) != 0;
                        if (!Warnings.Contains((BravodexWarnings)EmbeddedResources.ReadInt(57863)))
                        {
                            Warnings.Add((BravodexWarnings)EmbeddedResources.ReadInt(57867));
                        }
					}
				}
                // Same test for the perpendicular components, using tol2.
                foreach (double component in all_components)
                {
                    if (Math.Abs(Perpendicular - component) > tol2)
                    {
                        FlagWarning = EmbeddedResources.ReadInt(57871) != 0;
                        if (!Warnings.Contains((BravodexWarnings)EmbeddedResources.ReadInt(57875)))
                        {
                            Warnings.Add((BravodexWarnings)EmbeddedResources.ReadInt(57879));
                        }
                    }
                }
			}
				
		}

		/// <summary>
		/// Key names differ from property names (for example, "normalpoints" fills GyroTraces), so
		/// they must stay in step with Export.
		/// </summary>
		public static BravodexSpaceResult Import(String json, String uuid)
		{
            BravodexSpaceResult msr = new BravodexSpaceResult();
			JObject jo = BravodexResult.DecryptToJObject(json, uuid);
            msr.Stationary = (Boolean)jo["stationary"];
            // The ignoreCase argument of Enum.Parse comes from a stored flag.
            msr.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), jo["status"].ToString(), EmbeddedResources.ReadInt(57563) != 0);
            msr.Timestamp = (Double)jo["timestamp"];
            msr.MovementTime = (Double)jo["movementtime"];
            msr.MaxStepTime = (Double)jo["maxsteptime"];
            msr.NumSteps = (int)jo["numsteps"];
            msr.FlagWarning = (Boolean)jo["flagwarning"];
            msr.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(jo["warnings"].ToString());
            msr.Orientation = (int)jo["orientation"];
            msr.SmoothCheck = (int)jo["smoothcheck"];
            msr.TimesFL = JsonConvert.DeserializeObject<double[]>(jo["timesfl"].ToString());
            msr.TimesPL = JsonConvert.DeserializeObject<double[]>(jo["timespl"].ToString());
            msr.InterpCnt = JsonConvert.DeserializeObject<int[]>(jo["interpcnt"].ToString());
            msr.IsRefined = (Boolean)jo["flaglinearbase"];
            // If "ttseq" does not deserialize as a list of BravodexPoint, any exception falls
            // through to FillPointsFromJson, which fills the existing Points2.
            try {
                msr.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(jo["ttseq"].ToString());	
            } catch (Exception)
            {
                BravodexResult.FillPointsFromJson(msr.Points2, jo["ttseq"].ToString());
            }

			msr.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(jo["pospoints"].ToString());
            msr.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(jo["normalpoints"].ToString());
            msr.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(jo["smpospoints"].ToString());
            msr.Baseline = JsonConvert.DeserializeObject<double[]>(jo["startembedded"].ToString());
            msr.Envelope = JsonConvert.DeserializeObject<double[]>(jo["totalmatrix"].ToString());
            msr.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(jo["points"].ToString());
            msr.Device2 = JsonConvert.DeserializeObject<DeviceModel>(jo["device"].ToString());
            msr.Duration = (double)jo["robustnessindicator"];
            msr.Perpendicular = (Double)jo["perpendicular"];
            msr.Value = (Double)jo["value"];
            msr.Components = JsonConvert.DeserializeObject<double[]>(jo["components"].ToString());
			return msr;

		}

		/// <summary>
		/// Collections are serialized to JSON strings nested as string values, which Import reads
		/// back through ToString and DeserializeObject; renaming a key requires changing both
		/// methods.
		/// </summary>
		public string Export(String uuid)
		{
            JObject jo = BravodexResult.EncryptToJObject(new JObject{
                { "stationary", Stationary},
                { "status", MeasurementStatus.ToString()},
                { "timestamp", Timestamp},
                { "movementtime", MovementTime},
                { "maxsteptime", MaxStepTime},
                { "numsteps", NumSteps},
                { "flagwarning", FlagWarning},
                { "warnings", JsonConvert.SerializeObject(Warnings)},
                { "orientation", Orientation},
                { "smoothcheck", SmoothCheck},
                { "timesfl", JsonConvert.SerializeObject(TimesFL)},
                { "timespl", JsonConvert.SerializeObject(TimesPL)},
                { "interpcnt", JsonConvert.SerializeObject(InterpCnt)},
                { "flaglinearbase", IsRefined},
                { "ttseq", JsonConvert.SerializeObject(Points2)},
                { "pospoints", JsonConvert.SerializeObject(AccelTraces)},
                { "normalpoints", JsonConvert.SerializeObject(GyroTraces)},
                { "smpospoints", JsonConvert.SerializeObject(MagTraces)},
                { "startembedded", JsonConvert.SerializeObject(Baseline)},
                { "totalmatrix" , JsonConvert.SerializeObject(Envelope)},
                { "points", JsonConvert.SerializeObject(PointsOfInterest2)},
                { "device", JsonConvert.SerializeObject(Device2)},
                { "robustnessindicator", Duration},
                { "perpendicular", Perpendicular},
                { "value", Value},
                { "components", JsonConvert.SerializeObject(Components)},
            }, uuid);
            
            return jo.ToString();

		}

		/// <summary>
		/// Returns one of three stored booleans: the first when Value exceeds a limit, the second
		/// when Value / MovementTime is NaN (for example 0/0) or above a limit, and the third
		/// otherwise.
		/// </summary>
		public bool IsSilly()
		{
			if (Value > EmbeddedResources.ReadDouble(57567))
				return EmbeddedResources.ReadInt(57575) != 0;
			double k = Value / MovementTime;
			if ((Double.IsNaN(k)) || (k > EmbeddedResources.ReadDouble(57579)))
				return EmbeddedResources.ReadInt(57587) != 0;
			return EmbeddedResources.ReadInt(57591) != 0;
		}

		/// <summary>
		/// Copies a stored range of inlier into a new array of stored length, warns when one entry
		/// is small relative to the array's norm, then pushes one entry away from zero by
		/// addDeviceSize * Device2.Depth.
		/// </summary>
		double[] projectBy90(double[] inlier, double addDeviceSize, bool projectBy90WarnFlag = true)
		{
			double[] temp = new double[EmbeddedResources.ReadInt(57595)];
			for (int i = EmbeddedResources.ReadInt(57599); i < EmbeddedResources.ReadInt(57607); i += EmbeddedResources.ReadInt(57603))
			{
				temp[i] = inlier[i];
			}
			double tolProj = AttitudeMath.Norm(temp) * EmbeddedResources.ReadDouble(57611);
			// The warning is raised only when projectBy90WarnFlag is true; both constructors pass
			// a stored flag.
			if (Math.Abs(temp[EmbeddedResources.ReadInt(57619)]) < tolProj && projectBy90WarnFlag)
			{
                FlagWarning = EmbeddedResources.ReadInt(57623) != 0;
                if (!Warnings.Contains((BravodexWarnings)EmbeddedResources.ReadInt(57627)))
                {
                    Warnings.Add((BravodexWarnings)EmbeddedResources.ReadInt(57631));
                }
			}

            // Math.Sign keeps the offset in the source entry's direction: 0.3 with addDeviceSize 2
            // and Depth 0.01 becomes 0.32, -0.3 becomes -0.32, and an exact 0 gets no offset.
            temp[EmbeddedResources.ReadInt(57635)] = temp[EmbeddedResources.ReadInt(57639)] + Math.Sign(temp[EmbeddedResources.ReadInt(57643)]) * addDeviceSize * Device2.Depth;
            return temp;
		}

		/// <summary>
		/// Resets the result fields and replaces Warnings with an empty list, giving the
		/// constructors a known starting state.
		/// </summary>
		void prepareReturnOnInitialisation()
		{
            Value = EmbeddedResources.ReadDouble(57647);
			Components = new double[EmbeddedResources.ReadInt(57655)];
			FlagWarning = EmbeddedResources.ReadInt(57659) != 0;
			Warnings = new List<BravodexWarnings>();
		}
	}
}
