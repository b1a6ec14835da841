using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using App;

namespace SyraVel
{
    ///<summary>
    ///<para> Object class saving the results of a height-measurement. (inheriting from <see cref="BravodexResult"/>)</para>
    ///</summary>
    public class BravodexHeightResult : BravodexResult
    {
        /// <summary>
        /// <para> Threshold height. </para>
        /// </summary>
        internal const double ThresholdHeight = 20.0;

        /// <summary>
        /// <para> Getter and Setter for attribute <see cref="Higher"/> </para>
        /// </summary>
        private bool higher;
        /// <summary>
        /// <para> Getter and Setter for attribute <see cref="Value"/> </para>
        /// </summary>
        private double value;
        /// <summary>
        /// <para> Getter and Setter for attribute <see cref="Components"/> </para>
        /// </summary>
        private double[] components;

        /// <summary>
        /// <para> Default constructor for a height measurement. </para>
        /// </summary>
        private BravodexHeightResult()
        {
        }

        /// <summary>
        /// <para> Constructor for a height-measurement result cast from an abstract <see cref="BravodexResult"/> object. </para>
        /// </summary>
        /// <param name="mr">The abstract measurement-result object to cast from. </param>
        public BravodexHeightResult(BravodexResult mr)
        {
            //here is the place, where the actual base class data is copied over
            initMeasurement();
            // initMeasurement runs first so that, if the component branch below is skipped, Value,
            // Higher and Components keep their defaults of 0, false and a zero vector.
            mr.CopyTo(this);
            //******************************************************
            //First non-trivial calc
            double[] spTrans = new double[EmbeddedResources.ReadInt(58231)];
            // The probe vector is built entirely from embedded resource values; its length and
            // which entry is set must stay consistent with what AttitudeMath.QuaternionRelative
            // expects.
            spTrans[EmbeddedResources.ReadInt(58235)] = EmbeddedResources.ReadDouble(58239);
            // The probe is taken relative to Baseline first and then to the device correction
            // quaternion; the order of these two steps matters.
            double[] sideways = AttitudeMath.QuaternionRelative(AttitudeMath.QuaternionRelative(spTrans, Baseline, EmbeddedResources.ReadInt(58247) != 0), Device2.ImuBFCorrectQ, EmbeddedResources.ReadInt(58251) != 0);
            //******************************************************
            //Warnings and errors
            if (SmoothCheck < 0)
            {
                // The orientation warning applies only to devices without FlagBravodexONE, and
                // only when SmoothCheck is negative.
                if (!mr.Device2.FlagBravodexONE)
                {
                    FlagWarning = true;
                    // The contains check keeps each warning in the list at most once.
                    if (!base.Warnings.Contains(BravodexWarnings.phoneOrientation))
                    {
                        base.Warnings.Add(BravodexWarnings.phoneOrientation);
                    }
                }
            }
            //Calc for components
            if (mr.GyroTraces.Count > 1)
            {
                // The second-to-last gyro trace is used, so at least two traces are needed; with
                // fewer, the result stays at its zero defaults.
                var sp2 = mr.GyroTraces[mr.GyroTraces.Count - 2];
                // The height vector is the projection onto the sideways axis, and Value is its
                // length, so Value is never negative.
                var dSP = AttitudeMath.ProjectOnto(sp2, sideways);
                Components = dSP;
                Value = AttitudeMath.Norm(dSP);
                // The direction comes from the dot product of the two normalized vectors compared
                // with a stored threshold; Higher only keeps the outcome of that comparison.
                var greater = AttitudeMath.DotQuaternion(AttitudeMath.Normalize(sideways), AttitudeMath.Normalize(sp2)) >= EmbeddedResources.ReadDouble(58279);
                Higher = (greater ? 0 : 1) == EmbeddedResources.ReadInt(58287);
            }
        }

        /// <summary>
        /// Builds one result from several runs by converting each run with the single-run
        /// constructor and averaging their Values.
        /// </summary>
        public BravodexHeightResult(List<BravodexResult> listMR, bool signed = false, bool signedSideways = false)
        {
            initMeasurement();
            List<double> results = new List<double>();
            double sum = .0;
            foreach(BravodexResult mr in listMR)
            {
                // Device2 is overwritten on each pass, so it ends up as the last run's device.
                Device2 = mr.Device2;
                // A warning flag or warning on any run carries over to the combined result, merged
                // without duplicates.
                FlagWarning |= mr.FlagWarning;
                foreach(var w in mr.Warnings)
                {
                    if(!Warnings.Contains(w)) {
                        Warnings.Add(w);
                    }
                }
                BravodexHeightResult mhr = new BravodexHeightResult(mr);
                results.Add(mhr.Value);
                sum += mhr.Value;
            }

            // The mean and the consistency check run only when there is at least one result; an
            // empty list leaves Value at 0.
            if(results.Count > 0)
            {
                Value = sum / results.Count;
                //check if values are within 10%.
                double tol_abs = Value * 0.1;
                // The tolerance is 10% of the mean with a floor of 1. For example, a mean of 30
                // gives 3, and a mean of 5 gives 0.5, which is raised to 1.
                if(tol_abs < 1) { tol_abs = 1; }
                foreach(double r in results)
                {
                    // Any run further than the tolerance from the mean marks the set as
                    // inconsistent through the falldown warning.
                    if(Math.Abs(Value - r) > tol_abs)
                    {
                        FlagWarning = true;
                        if (!Warnings.Contains(BravodexWarnings.falldown))
                        {
                            Warnings.Add(BravodexWarnings.falldown);
                        }
                    }
                }
            }   
        }

        ///<summary>Signed height.
        ///<para> Getter for unsigned height ('Value'), if higher was reached, /// otherwise inverted Value. </para></summary>
        public double SignedValue
        {
            get
            {
                // Value holds the magnitude and Higher holds the direction, so this gives, for
                // example, 12 or -12.
                if(Higher)
                {
                    return Value;
                }
                else
                {
                    return -Value;
                }
            } 
        }

        /// <summary> Getter and Setter. </summary>
        public bool Higher { get {return higher; } private set{ higher = value; }}
        /// <summary> Getter and Setter. </summary>
        public double Value { get {return value; } private set{ this.value = value; }}
        /// <summary> Getter and Setter. </summary>
        public double[] Components { get {return components; } private set{ components = value; }}

        #region IO

        /// <summary>
        /// <para> Static method for initializing an object of <see cref="BravodexHeightResult"/> from a json string. </para>
        /// </summary>
        /// <param name="json">The json string to initialize the object from.</param>
        /// <param name="uuid">The uuid string used to compare.</param>
        /// <returns>The initialized object.</returns>
        public static BravodexHeightResult Import(string json, string uuid)
        {   
            //create an empty object
            var jsonObj = new BravodexHeightResult();

            //Parse the JSON object and compare UUIDs and version
            JObject jobj = BravodexResult.DecryptToJObject(json, uuid);

            //Get all the data
            jsonObj.Stationary = (bool)jobj["Stationary"];
            // Enum.Parse is case-sensitive and throws on a name that StatusFlag does not define.
            jsonObj.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), jobj["MeasurementStatus"].ToString(), false);
            jsonObj.Timestamp = (double)jobj["Timestamp"];
            jsonObj.MovementTime = (double)jobj["MovementTime"];
            jsonObj.MaxStepTime = (double)jobj["MaxStepTime"];
            jsonObj.NumSteps = (int)jobj["NumSteps"];

            jsonObj.FlagWarning = (bool)jobj["FlagWarning"];
            // Lists and arrays are stored as embedded JSON strings, so each one is read with
            // ToString and then deserialized.
            jsonObj.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(jobj["Warnings"].ToString());
            jsonObj.Orientation = (int)jobj["Orientation"];
            jsonObj.SmoothCheck = (int)jobj["SmoothCheck"];
            jsonObj.TimesFL = JsonConvert.DeserializeObject<double[]>(jobj["TimesFL"].ToString());
            jsonObj.TimesPL = JsonConvert.DeserializeObject<double[]>(jobj["TimesPL"].ToString());
            jsonObj.InterpCnt = JsonConvert.DeserializeObject<int[]>(jobj["InterpCnt"].ToString());
            // Several JSON keys differ from the property names, for example "ImuBFCorrectQ" maps
            // to IsRefined; these keys must stay identical to those in Export or stored files will
            // no longer load.
            jsonObj.IsRefined = (bool)jobj["ImuBFCorrectQ"];
            //The PointsList needs special treatment.
            try
            {
                // If the standard deserializer throws, the points are filled by the fallback
                // parser instead.
                jsonObj.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(jobj["PointsList"].ToString());
            }
            catch(Exception)
            {
                // The fallback writes into the existing Points2 list.
                BravodexResult.FillPointsFromJson(jsonObj.Points2,jobj["PointsList"].ToString());
            }
            jsonObj.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(jobj["Orient"].ToString());
            jsonObj.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(jobj["SP"].ToString());
            jsonObj.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(jobj["Transform"].ToString());
            jsonObj.Baseline = JsonConvert.DeserializeObject<double[]>(jobj["stepBFCorrectQuaternion"].ToString());
            jsonObj.Envelope = JsonConvert.DeserializeObject<double[]>(jobj["decoupleYawAxis"].ToString());
            jsonObj.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(jobj["Extrema"].ToString());
            jsonObj.Device2 = JsonConvert.DeserializeObject<DeviceModel>(jobj["metadata"].ToString());

            // "stepBFCorrect" holds Duration.
            jsonObj.Duration = (double)jobj["stepBFCorrect"];
            jsonObj.Higher = (bool)jobj["Higher"];
            jsonObj.Value = (double)jobj["Value"];
            jsonObj.Components = JsonConvert.DeserializeObject<double[]>(jobj["Components"].ToString());

            return jsonObj; //and finished	
        }

        /// <summary>
        /// <para> Method for exporting an object into a json string. </para>
        /// </summary>
		/// <param name="uuid">The UUID to tag the exported string with.</param>
        /// <returns>The json string of the object.</returns>
        public string Export(string uuid)
        {
            // All fields are gathered into one object and handed to EncryptToJObject together with
            // the uuid, and Import expects that same uuid.
            JObject jobj = BravodexResult.EncryptToJObject
            (new JObject
            {
                {"Stationary",Stationary},
                {"MeasurementStatus",MeasurementStatus.ToString()},
                {"Timestamp",Timestamp},
                {"MovementTime",MovementTime},
                {"MaxStepTime",MaxStepTime},
                {"NumSteps",NumSteps},
                {"FlagWarning",FlagWarning},
                {"Warnings",JsonConvert.SerializeObject(Warnings)},
                {"Orientation",Orientation},
                {"SmoothCheck",SmoothCheck},
                {"TimesFL",JsonConvert.SerializeObject(TimesFL)},
                {"TimesPL",JsonConvert.SerializeObject(TimesPL)},
                {"InterpCnt",JsonConvert.SerializeObject(InterpCnt)},
                {"ImuBFCorrectQ",IsRefined},
                {"PointsList",JsonConvert.SerializeObject(Points2)},
                {"Orient",JsonConvert.SerializeObject(AccelTraces)},
                {"SP",JsonConvert.SerializeObject(GyroTraces)},
                {"Transform",JsonConvert.SerializeObject(MagTraces)},
                {"stepBFCorrectQuaternion",JsonConvert.SerializeObject(Baseline)},
                {"decoupleYawAxis",JsonConvert.SerializeObject(Envelope)},
                {"Extrema",JsonConvert.SerializeObject(PointsOfInterest2)},
                {"metadata",JsonConvert.SerializeObject(Device2)},

                {"stepBFCorrect",Duration},
                {"Higher", Higher},
                {"Value",Value},
                {"Components",JsonConvert.SerializeObject(Components)}
            },uuid);

            return jobj.ToString();
        }

        #endregion

        #region Functionalities

        /// <summary>
        /// <para> Method for finding out if a measurement result is silly - by for example not changing 
        /// in height or having a ratio of height change and time of measurement that is to high.</para>
        /// </summary>
        /// <returns>Whether the measurement result is silly</returns>
		public bool IsSilly()
		{
            // A height above 50 counts as silly whatever the timing.
            if(Value > 50) 
            {
                return true;   
            }
            // A MovementTime of 0 gives NaN when Value is 0 and infinity otherwise; both count as
            // silly. For example, a Value of 10 over 4 gives a ratio of 2.5, which is silly.
            var ratio = Value / MovementTime;
            if(Double.IsNaN(ratio) || ratio > 2) 
            {
                return true;
            }
            return false;
		}

        #endregion

        #region private

        /// <summary>
        /// <para> Method for the initialization of a measurement result. </para>
        /// </summary>
        private void initMeasurement()
        {
            Value = 0.0;
            Higher = false;
            // Components always has three entries until a projection result replaces it.
            Components = new double[3];
            FlagWarning = false;
            // A fresh list is used so that adding warnings never changes a list shared with
            // another result.
            Warnings = new List<BravodexWarnings>();
        }

        #endregion
    }
}
