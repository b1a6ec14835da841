/*
 * Turns one or several BravodexResult measurements into a V-level result with a vertical distance,
 * a signed horizontal distance and a combined value, and stores such results as encrypted JSON.
 * The single-measurement constructor copies the source measurement. It then composes relative
 * quaternions from the last gyro trace, the device correction and the baseline, and splits the
 * resulting shift into its parts. The list constructor runs that constructor once per measurement,
 * averages the distances, merges warnings and flags any measurement that strays too far from the
 * average. Export and Import write and read the same JSON keys through EncryptToJObject and
 * DecryptToJObject with a uuid, and IsSilly screens the final value.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using App;

namespace SyraVel
{
    /// <summary>
    /// Represents the results of a single V-Level measurement
    /// </summary>
    public class BravodexVLevelResult : BravodexResult
    {
		internal const double DefaultLimit = 20.0;

        #region private values
        private double hDistance;
        private double vDistance;
        private double value;
        private double angle;
        /// <summary>
        /// Holds the raw shift from the single-measurement constructor; initParameters starts it as
        /// a three-element zero array, and the list constructor never replaces it.
        /// </summary>
        private double[] components;
        #endregion

        // Empty constructor used for importing.
		private BravodexVLevelResult()
		{
		}

        /// <summary>
        /// Needs mr.GyroTraces to hold at least one trace, because only the last one is read, and
        /// needs mr.Device2 and mr.Baseline to be set.
        /// </summary>
        public BravodexVLevelResult(BravodexResult mr)
        {
            initParameters();

			// Runs after initParameters, so any member that CopyTo writes replaces the default set
			// just before.
			mr.CopyTo(this);
            
            #region compute shift
            // Reference rotations
            double[] axisRotation = new double[EmbeddedResources.ReadInt(58883)];
            // The array sizes, indices and entries of both reference rotations, and the flags
            // passed to every QuaternionRelative call below, are read from EmbeddedResources
            // rather than written as literals.
            axisRotation[EmbeddedResources.ReadInt(58887)] = EmbeddedResources.ReadDouble(58891);
            double halfAngle = EmbeddedResources.ReadDouble(58899) / Math.Sqrt(EmbeddedResources.ReadDouble(58907));
            double[] tiltRotation = new double[EmbeddedResources.ReadInt(58915)];
            tiltRotation[EmbeddedResources.ReadInt(58919)] = halfAngle;
            // The same half-angle goes into two entries with opposite signs.
            tiltRotation[EmbeddedResources.ReadInt(58923)] = -halfAngle;

            // Temporary tracker vectors
            double[] tv1 = mr.GyroTraces[mr.GyroTraces.Count - 1];
            // Only the last gyro trace enters the shift, and it is compared against this baseline;
            // earlier traces are not used here.
            double[] tv2 = mr.Baseline;

            // Find difference relative to the device and the baseline
            double[] shift = AttitudeMath.QuaternionRelative(
                AttitudeMath.QuaternionRelative(
                    AttitudeMath.QuaternionRelative(tv1, mr.Device2.ImuBFCorrectQ, EmbeddedResources.ReadInt(58943) != 0),
                    tv2, EmbeddedResources.ReadInt(58947) != 0),
                axisRotation, EmbeddedResources.ReadInt(58951) != 0);

            // Horizontal reference axis
            double[] up = new double[EmbeddedResources.ReadInt(58955)];
            up[EmbeddedResources.ReadInt(58959)] = EmbeddedResources.ReadDouble(58963);
            // The horizontal reference starts from the up vector and passes through the axis
            // rotation, baseline, device correction, tilt rotation, device correction, baseline
            // and axis rotation again, innermost call first. It serves only to give HDistance its
            // size and sign.
            double[] horizontalAxis = AttitudeMath.QuaternionRelative(
                AttitudeMath.QuaternionRelative(
                    AttitudeMath.QuaternionRelative(
                        AttitudeMath.QuaternionRelative(
                            AttitudeMath.QuaternionRelative(
                                AttitudeMath.QuaternionRelative(
                                    AttitudeMath.QuaternionRelative(up, axisRotation, EmbeddedResources.ReadInt(58971) != 0),
                                    tv2, EmbeddedResources.ReadInt(58975) != 0),
                                mr.Device2.ImuBFCorrectQ, EmbeddedResources.ReadInt(58979) != 0),
                            tiltRotation, EmbeddedResources.ReadInt(58983) != 0),
                        mr.Device2.ImuBFCorrectQ, EmbeddedResources.ReadInt(58987) != 0),
                    tv2, EmbeddedResources.ReadInt(58991) != 0),
                axisRotation, EmbeddedResources.ReadInt(58995) != 0);

            // Components keeps the full shift; its norm becomes Value and its first entry becomes
            // VDistance.
            this.Components = shift;
            #endregion

            // Value computing
            this.Value = AttitudeMath.Norm(shift);
			
			// VHDistance
			this.VDistance = shift[0];
            // HDistance is the length of the shift's projection onto the horizontal axis. It is
            // made negative when the projection points against that axis, which shows as a
            // negative dot product of the two unit vectors.
            double[] hc = AttitudeMath.ProjectOnto(shift, horizontalAxis);
            this.HDistance = AttitudeMath.Norm(hc);
            if (AttitudeMath.DotQuaternion(AttitudeMath.Normalize(hc), AttitudeMath.Normalize(horizontalAxis)) < 0)
            {
            	// Angle is not set by either constructor, so it stays 0.0 from initParameters;
            	// only Import gives it another value.
            	this.HDistance = -HDistance;
            }
        }
        
        /// <summary>
        /// Constructor which combines several measurements into one averaged V-level
        /// </summary>
        /// <param name="listMR">The measurements to combine.</param>
		public BravodexVLevelResult(List<BravodexResult> listMR)
        {
            // With an empty list no loop pass runs and both count checks fail, so every value
            // stays 0.0 and no warning is set.
            initParameters();
            List<double> Vdistances = new List<double>();
            List<double> Hdistances = new List<double>();

            // The running sums start from values read from EmbeddedResources, and each average
            // below divides its sum by the count, so those start values are part of the averages.
            double vDistanceSum = EmbeddedResources.ReadDouble(59011);
            double hDistanceSum = EmbeddedResources.ReadDouble(59019);
            foreach (BravodexResult mr in listMR)
            {
				// Device2 and IsRefined are overwritten on each pass, so the combined result keeps
				// those of the last measurement. FlagWarning is ORed across all measurements, and
				// their warnings are merged without duplicates.
				Device2 = mr.Device2;
				IsRefined = mr.IsRefined;
            	FlagWarning = FlagWarning || mr.FlagWarning;
				foreach (BravodexWarnings mw in mr.Warnings)
				{
					if (!Warnings.Contains (mw))
					{
						Warnings.Add (mw);
					}
				}
				
                // Each element goes through the single-measurement constructor on its own, so
                // every one needs the gyro traces, baseline and device data that constructor
                // reads.
                BravodexVLevelResult res = new BravodexVLevelResult(mr);
                Vdistances.Add(res.VDistance);
                vDistanceSum = vDistanceSum + res.VDistance;
                Hdistances.Add(res.HDistance);
                hDistanceSum = hDistanceSum + res.HDistance;
            }
            // Both lists gain one entry per pass, so these two count checks pass or fail together.
            if (Vdistances.Count > 0)
            {
                if (Hdistances.Count > 0)
                {
                    double correctedVDistance = vDistanceSum / Vdistances.Count;
                    double correctedHDistance = hDistanceSum / Hdistances.Count;
                    VDistance = correctedVDistance;
                    HDistance = correctedHDistance;
                    // Value is recomputed from the averaged distances rather than averaged from
                    // the per-measurement values; for example, VDistance 3 and HDistance 4 give 5.
                    Value = Math.Sqrt((correctedVDistance * correctedVDistance) + (correctedHDistance * correctedHDistance));

                    // Set warning for to far away tracker points
                    // 1% of the value but atleast the minimum limit
                    double vTolerance = correctedVDistance * 0.01;
                    // The 1% figure is compared with one limit read from EmbeddedResources and,
                    // when it falls below, is replaced by another value read from there; the
                    // horizontal tolerance follows the same steps.
                    if (vTolerance < EmbeddedResources.ReadDouble(59043))
                    {
                        vTolerance = EmbeddedResources.ReadDouble(59051);
                    }

                    double hTolerance = correctedHDistance * 0.01;
                    if (hTolerance < EmbeddedResources.ReadDouble(59067))
                    {
                        hTolerance = EmbeddedResources.ReadDouble(59075);
                    }

                    // For example, an average HDistance of 500 gives a 1% figure of 5. If that
                    // figure stays as the tolerance, a measurement at 494 is off by 6 and raises
                    // the warning.
                    foreach(double d in Hdistances)
                    {
                        if (Math.Abs(correctedHDistance - d) > hTolerance)
                        {
                            FlagWarning = true;
                            // Only one TrackerpointAnomaly entry is kept however many distances
                            // fall outside, but FlagWarning is set for every outlier.
                            if (!Warnings.Contains(BravodexWarnings.TrackerpointAnomaly))
                            {
                                Warnings.Add(BravodexWarnings.TrackerpointAnomaly);
                            }
                        }
                    }
                    foreach (double d in Vdistances)
                    {
                        if (Math.Abs(correctedVDistance - d) > vTolerance)
                        {
                            FlagWarning = true;
                            if (!Warnings.Contains(BravodexWarnings.TrackerpointAnomaly))
                            {
                                Warnings.Add(BravodexWarnings.TrackerpointAnomaly);
                            }
                        }
                    }
                }
            }
        }

		#region getter
        /// <summary>
        /// Gets the H distance.
        /// </summary>
        /// <value>The H distance.</value>
        public double HDistance
        {
            get
            {
                return hDistance;
            }
            private set
            {
                hDistance = value;
            }
        }

        /// <summary>
        /// Gets the V distance.
        /// </summary>
        /// <value>The V distance.</value>
        public double VDistance
        {
            get
            {
                return vDistance;
            }
            private set
            {
                vDistance = value;
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value
        {
            get
            {
                return value;
            }
            private set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets the angle.
        /// </summary>
        /// <value>The angle.</value>
        public double Angle
        {
            get
            {
                return angle;
            }
            private set
            {
                angle = value;
            }
        }

        /// <summary>
        /// Gets the components.
        /// </summary>
        /// <value>The components.</value>
        public double[] Components
        {
            get
            {
                return components;
            }
            private set
            {
                components = value;
            }
        }
        #endregion

		/// <summary>
		/// Import a BravodexVLevelResult from the Json String
		/// </summary>
		/// <returns>The imported <see cref="SyraVel.BravodexVLevelResult"/></returns>
		/// <param name="json">Json.</param>
		/// <param name="uuid">UUID.</param>
        public static BravodexVLevelResult Import(string json, string uuid)
        {
            // empty init.
            BravodexVLevelResult ret = new BravodexVLevelResult();
            // Reads back the kind of string Export builds with EncryptToJObject. The private
            // constructor skips initParameters, so every member below comes from the JSON, and a
            // missing key makes its cast or ToString call throw.
            JObject JR = DecryptToJObject(json, uuid); 
            
            // Get the other parameters of the class
            ret.Stationary = (bool)JR["Stationary"];
            // Parses the status name case-insensitively, matching the ToString form that Export
            // writes.
            ret.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), JR["MeasurementStatus"].ToString(), true);
            ret.Timestamp = (double)JR["Timestamp"];
            ret.MovementTime = (double)JR["MovementTime"];
            ret.MaxStepTime = (double)JR["MaxStepTime"];
            ret.NumSteps = (int)JR["NumSteps"];
            
            ret.FlagWarning = (bool)JR["FlagWarning"];
            // Lists and arrays are stored as JSON text inside string values, so each is read by
            // taking the token's text and deserializing it a second time.
            ret.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(JR["Warnings"].ToString());
            
            ret.Orientation = (int)JR["Orientation"];
            ret.SmoothCheck = (int)JR["SmoothCheck"];
            ret.TimesFL = JsonConvert.DeserializeObject<double[]>(JR["TimesFL"].ToString());
            ret.TimesPL = JsonConvert.DeserializeObject<double[]>(JR["TimesPL"].ToString());
            ret.InterpCnt = JsonConvert.DeserializeObject<int[]>(JR["InterpCnt"].ToString());
            // Several keys differ from the property names, FlagST for IsRefined among them, so any
            // key change must be made in Export as well.
            ret.IsRefined = (bool)JR["FlagST"];
            try
            {
                ret.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(JR["cleanIMUData"].ToString());
            }catch(Exception)
            {
                // If the stored points do not deserialize as a list of BravodexPoint,
                // FillPointsFromJson gets the raw text together with ret.Points2 as it stands on
                // the new instance.
                FillPointsFromJson(ret.Points2, JR["cleanIMUData"].ToString());
            }
            // The mapping from the keys threshold_datapoint, trackersthreshold, bubbleminuscaster,
            // laser, rd and SZ to these properties must match the one used in Export.
            ret.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(JR["threshold_datapoint"].ToString());
            ret.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(JR["trackersthreshold"].ToString());
            ret.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(JR["bubbleminuscaster"].ToString());
            ret.Baseline = JsonConvert.DeserializeObject<double[]>(JR["laser"].ToString());
            ret.Envelope = JsonConvert.DeserializeObject<double[]>(JR["rd"].ToString());
            ret.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(JR["POIs"].ToString());
            ret.Device2 = JsonConvert.DeserializeObject<DeviceModel>(JR["DevModel"].ToString());
            ret.Duration = (double)JR["SZ"];
            
            
            // BravodexVLevelResult specific
            ret.Angle = (double)JR["Angle"];
            // These values are taken as stored and are not recomputed from Components, so Value
            // need not equal the norm of the imported components.
            ret.HDistance = (double)JR["HDistance"];
            ret.VDistance = (double)JR["VDistance"];
            
            ret.Value = (double)JR["Value"];
            ret.Components = JsonConvert.DeserializeObject<double[]>(JR["Components"].ToString());
            

            return ret;
        }

		/// <summary>
		/// Export the BravodexVLevelResult as a json object.
		/// </summary>
		/// <returns>The Json String</returns>
		/// <param name="uuid">UUID</param>
        public string Export(string uuid)
        {
            // Every list, array and object is written as a JSON string produced by
            // SerializeObject, which is the form Import parses back. Numbers, booleans and the
            // status name go in directly.
            string ret = EncryptToJObject(new JObject
				{
				    #region basic parameters
                    { "Stationary", this.Stationary }, 
                    { "MeasurementStatus", this.MeasurementStatus.ToString() }, 
                    { "Timestamp", this.Timestamp }, 
                    { "MovementTime", this.MovementTime }, 
                    { "MaxStepTime", this.MaxStepTime }, 
                    { "NumSteps", this.NumSteps }, 
                    { "FlagWarning", this.FlagWarning }, 
                    { "Warnings", JsonConvert.SerializeObject(this.Warnings) }, 
                    { "Orientation", this.Orientation }, 
                    { "SmoothCheck", this.SmoothCheck }, 
                    { "TimesFL", JsonConvert.SerializeObject(this.TimesFL) }, 
                    { "TimesPL", JsonConvert.SerializeObject(this.TimesPL) }, 
                    { "InterpCnt", JsonConvert.SerializeObject(this.InterpCnt) }, 
                    { "FlagST", this.IsRefined },
                    { "cleanIMUData", JsonConvert.SerializeObject(this.Points2)}, 
                    { "threshold_datapoint", JsonConvert.SerializeObject(this.AccelTraces) }, 
                    { "trackersthreshold", JsonConvert.SerializeObject(this.GyroTraces) }, 
                    { "bubbleminuscaster", JsonConvert.SerializeObject(this.MagTraces) }, 
                    { "laser", JsonConvert.SerializeObject(this.Baseline) }, 
                    { "rd", JsonConvert.SerializeObject(this.Envelope) }, 
                    { "POIs", JsonConvert.SerializeObject(this.PointsOfInterest2)}, 
                    { "DevModel", JsonConvert.SerializeObject(this.Device2)}, 
                    { "SZ", this.Duration },
                    #endregion

                    #region VLevel specific           
                    { "Angle", Angle }, 
                    { "HDistance", HDistance }, 
                    { "VDistance", VDistance }, 
                    { "Value", Value }, 
                    { "Components", JsonConvert.SerializeObject(Components) }
                    #endregion
                }
            , uuid).ToString();

            return ret;
        }
        
        /// <summary>
        /// Detects if the computed Value is unrealistic
        /// </summary>
        /// <returns><c>true</c>, if the value is unrealistic, <c>false</c> otherwise.</returns>
        public bool IsSilly()
        {
			// Any value above 1000 counts as unrealistic, whatever the movement time.
			if (this.Value > 1000)
			{
				return true;
			}
			// A zero MovementTime gives infinity for a positive Value, caught by t > 1, and NaN
			// when Value is also 0, caught by IsNaN. For example, Value 30 over MovementTime 20
			// gives 1.5 and returns true, while 10 over 20 gives 0.5 and returns false.
			double t = this.Value / this.MovementTime;
			if (Double.IsNaN(t) || t > 1)
			{
				return true;
			}
			else 
			{
				return false;
			}
        }
        
        
        
        /// <summary>
        /// Both public constructors call this first, so the assignments they make afterwards take
        /// precedence over these defaults.
        /// </summary>
        private void initParameters()
        {
            Value = 0.0;
            HDistance = 0.0;
            VDistance = 0.0;
            Angle = 0.0;
            this.Components = new double[3];
            this.FlagWarning = false;
            this.Warnings = new List<BravodexWarnings>();
        }
    }
}
