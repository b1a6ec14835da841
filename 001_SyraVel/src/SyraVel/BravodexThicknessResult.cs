/*
 * Builds a thickness result from one or several BravodexResult readings. For each reading it takes
 * the third-to-last gyro trace and widens that trace's second component by a device-depth
 * allowance. It then reduces the trace to a Value (AttitudeMath.Norm) and a Perpendicular (the
 * absolute first component). The single-reading constructor copies its source and adds a precision
 * warning on envelope spread or a failed pole check. The list constructor averages the readings
 * and flags any that stray from the mean. Import and Export round-trip the result through an
 * encrypted JSON object keyed by uuid, and both public constructors call init before anything
 * else.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using SyraVel;

namespace SyraVel
{
    public class BravodexThicknessResult : BravodexResult
    {
        /// <summary>
        /// Backing stores for Perpendicular, Value and Components; only the constructors, Import
        /// and init write them, through the private setters.
        /// </summary>
        private double _perpen;
        private double _val;
        private double[] _comps;
        //-------------------------------------
        private BravodexThicknessResult() { }
        /// <summary>
        /// addDeviceSize is passed to makeSizes as a multiplier of Device2.Depth. init runs before
        /// CopyTo, so anything CopyTo assigns overrides init's resets.
        /// </summary>
        public BravodexThicknessResult(BravodexResult mr, double addDeviceSize = 0.0)
        {
            init();
            mr.CopyTo(this);

            // RemoveAll drops every IMPORT_EVENTFL entry from the copied list, not only the first.
            this.Warnings.RemoveAll(cm => cm == BravodexWarnings.BRAVODEX_WARNING_IMPORT_EVENTFL);

            if (!mr.Device2.FlagBravodexONE)
            {
                // Reads Envelope indices 4, 5, 9 and 10, so Envelope needs at least 11 entries
                // whenever the device's FlagBravodexONE is not set. Either difference above its
                // limit raises the precision warning.
                if (Math.Abs( mr.Envelope[4] - mr.Envelope[5]) > 220.0 ||
                    Math.Abs(mr.Envelope[9] - mr.Envelope[10]) > 340.0)
                {
                    FlagWarning = true;
                    // The Contains guard keeps each warning at most once; the pole check below and
                    // the list constructor use the same guard.
                    if (!Warnings.Contains(BravodexWarnings.BRAVODEX_WARNING_PRECISION))
                        Warnings.Add(BravodexWarnings.BRAVODEX_WARNING_PRECISION);
                }

            }

            if (mr.GyroTraces.Count > 2)
            {
                // Count > 2 makes Count - 3 a valid index: with 3 traces it picks index 0, with 5
                // it picks index 2.
                double[] dd = mr.GyroTraces[mr.GyroTraces.Count - 3];
                // makeSizes returns a new array, so the stored gyro trace itself is left
                // unchanged.
                Components = makeSizes(dd, addDeviceSize, true);
                Value = AttitudeMath.Norm(Components);
                Perpendicular = Math.Abs(Components[0]);

                // Runs only when there are more than two gyro traces and needs at least one
                // MagTraces entry. The last entry is combined with Baseline, and if IsNearPole
                // rejects the product, the precision warning is set.
                if (!AttitudeMath.IsNearPole(
                    AttitudeMath.QuaternionProductNormalized(mr.Baseline, mr.MagTraces[mr.MagTraces.Count - 1]),
                    0.0, 15.0))
                {
                    FlagWarning = true;
                    if (!Warnings.Contains(BravodexWarnings.BRAVODEX_WARNING_PRECISION))
                        Warnings.Add(BravodexWarnings.BRAVODEX_WARNING_PRECISION);
                }
            }
        }
        //-------------------------------------
        public BravodexThicknessResult(List<BravodexResult> listMR, double addDeviceSize = 0.0)
        {
            // Device2 and IsRefined end up taken from the last list element. FlagWarning is the OR
            // of all the readings, and Warnings is their union without duplicates. An empty list
            // leaves the state that init set.
            init();
            List<double> listV = new List<double>();
            List<double> listP = new List<double>();

            double totV = 0.0;
            double totP = 0.0;
            foreach (BravodexResult mr in listMR)
            {
                // Device2 is assigned before makeSizes runs, so each reading is widened with its
                // own device's Depth.
                this.Device2 = mr.Device2;
                this.IsRefined = mr.IsRefined;
                FlagWarning = FlagWarning || mr.FlagWarning;
                foreach (BravodexWarnings mw in mr.Warnings)
                    if(!Warnings.Contains(mw))
                        Warnings.Add(mw);
                // Readings with two or fewer gyro traces still contribute flags and warnings but
                // add nothing to the averages.
                if (mr.GyroTraces.Count > 2)
                {
                    double[] dd = mr.GyroTraces[mr.GyroTraces.Count - 3];

                    double v = 0.0;
                    double p = 0.0;

                    double[] cos = makeSizes(dd, addDeviceSize, true);
                    v = AttitudeMath.Norm(cos);
                    p = Math.Abs(cos[0]);

                    listV.Add(v);
                    listP.Add(p);
                    totV += v;
                    totP += p;



                }

            }
            // With no usable reading, Value and Perpendicular stay at 0; with one, the repeat
            // check cannot flag anything.
            if (listV.Count > 0)
            {
                // The divisor counts only usable readings, so skipped readings do not pull the
                // mean toward zero.
                Value = totV / listV.Count;
                Perpendicular = totP / listP.Count;

                // The tolerance is 15% of the mean Value with a floor of 3: a Value of 100 gives
                // 15, while a Value of 10 gives 1.5, which is raised to 3. tp is derived from
                // Value in the same way.
                double tv = Value * 0.15;
                if (tv < 3.0) tv = 3.0;

                double tp = Value * 0.15;
                if (tp < 3.0) tp = 3.0;

                // Example: values 80, 100 and 120 average to 100 with a tolerance of 15. Both 80
                // and 120 differ by 20, yet REPEATW is added only once.
                foreach (double mv in listV)
                    if (Math.Abs(Value - mv) > tv)
                    {
                        FlagWarning = true;

                        if (!Warnings.Contains(BravodexWarnings.BRAVODEX_WARNING_REPEATW))
                            Warnings.Add(BravodexWarnings.BRAVODEX_WARNING_REPEATW);
                    }
                foreach (double mp in listP)
                    if (Math.Abs(Perpendicular - mp) > tp)
                    {
                        FlagWarning = true;

                        if (!Warnings.Contains(BravodexWarnings.BRAVODEX_WARNING_REPEATP))
                            Warnings.Add(BravodexWarnings.BRAVODEX_WARNING_REPEATP);
                    }

            }

        }
        public double Perpendicular { get { return _perpen; } private set { _perpen = value; } }
        public double Value { get { return _val; } private set { _val = value; } }
        public double[] Components { get { return _comps; } private set { _comps = value; } }

        //------------------------------------
        // Import Bravodexthickness result from a Json
        //--------------------------------
        public static BravodexThicknessResult Import(string json, string uuid)
        {
            BravodexThicknessResult ret = new BravodexThicknessResult();
            JObject res = BravodexResult.DecryptToJObject(json, uuid);
            ret.Stationary = (bool)res["Stationary"];
            // The enum name is parsed ignoring case, which matches the ToString output that Export
            // writes.
            ret.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), res["MeasurementStatus"].ToString(), true);
            ret.Timestamp = (double)res["Timestamp"];
            ret.MovementTime = (double)res["MovementTime"];
            ret.MaxStepTime = (double)res["MaxStepTime"];
            ret.NumSteps = (int)res["NumSteps"];
            ret.FlagWarning = (bool)res["FlagWarning"];
            // Collections are stored as JSON strings inside the object, so each one is parsed
            // again from its token's text.
            ret.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(res["Warnings"].ToString());
            ret.Orientation = (int)res["Orientation"];
            ret.SmoothCheck = (int)res["SmoothCheck"];
            ret.TimesFL = JsonConvert.DeserializeObject<double[]>(res["TimesFL"].ToString());
            ret.TimesPL = JsonConvert.DeserializeObject<double[]>(res["TimesPL"].ToString());
            ret.InterpCnt = JsonConvert.DeserializeObject<int[]>(res["InterpCnt"].ToString());
            // The key FlagBravodexONE stores IsRefined, and ErrorMargin stores Duration; Export
            // uses the same key names, so both must change together.
            ret.IsRefined = (bool)res["FlagBravodexONE"];
            try
            {
                // If the Points text does not deserialize to a BravodexPoint list,
                // FillPointsFromJson is tried on the same text instead.
                ret.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(res["Points"].ToString());
            }
            catch (Exception)
            {
                BravodexResult.FillPointsFromJson(ret.Points2, res["Points"].ToString());
            }
            // Stored key names differ from the properties: DisM holds AccelTraces, DisWall holds
            // GyroTraces, IntPoints holds MagTraces, Angs holds Baseline and CuePoints holds
            // Envelope.
            ret.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(res["DisM"].ToString());
            ret.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(res["DisWall"].ToString());
            ret.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(res["IntPoints"].ToString());
            ret.Baseline = JsonConvert.DeserializeObject<double[]>(res["Angs"].ToString());
            ret.Envelope = JsonConvert.DeserializeObject<double[]>(res["CuePoints"].ToString());
            ret.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(res["POIs"].ToString());
            ret.Device2 = JsonConvert.DeserializeObject<DeviceModel>(res["Device"].ToString());
            ret.Duration = (double)res["ErrorMargin"];
            ret.Perpendicular = (double)res["Perpendicular"];
            ret.Value = (double)res["Value"];
            ret.Components = JsonConvert.DeserializeObject<double[]>(res["Components"].ToString());

            return ret;
        }
        public string Export(string uuid)
        {
            // Writes exactly the keys that Import reads, serializes collections to strings first,
            // and then encrypts with uuid. A key renamed here must also be renamed in Import.
            string s = BravodexResult.EncryptToJObject(new JObject
            {
                ["Stationary"] = this.Stationary,
                ["MeasurementStatus"] = this.MeasurementStatus.ToString(),
                ["Timestamp"] = this.Timestamp,
                ["MovementTime"] = this.MovementTime,
                ["MaxStepTime"] = this.MaxStepTime,
                ["NumSteps"] = this.NumSteps,
                ["FlagWarning"] = this.FlagWarning,
                ["Warnings"] = JsonConvert.SerializeObject(this.Warnings),
                ["Orientation"] = this.Orientation,
                ["SmoothCheck"] = this.SmoothCheck,
                ["TimesFL"] = JsonConvert.SerializeObject(this.TimesFL),
                ["TimesPL"] = JsonConvert.SerializeObject(this.TimesPL),
                ["InterpCnt"] = JsonConvert.SerializeObject(this.InterpCnt),
                ["FlagBravodexONE"] = this.IsRefined,
                ["Points"] = JsonConvert.SerializeObject(this.Points2),
                ["DisM"] = JsonConvert.SerializeObject(this.AccelTraces),
                ["DisWall"] = JsonConvert.SerializeObject(this.GyroTraces),
                ["IntPoints"] = JsonConvert.SerializeObject(this.MagTraces),
                ["Angs"] = JsonConvert.SerializeObject(this.Baseline),
                ["CuePoints"] = JsonConvert.SerializeObject(this.Envelope),
                ["POIs"] = JsonConvert.SerializeObject(this.PointsOfInterest2),
                ["Device"] = JsonConvert.SerializeObject(this.Device2),
                ["ErrorMargin"] = this.Duration,
                ["Perpendicular"] = this.Perpendicular,
                ["Value"] = this.Value,
                ["Components"] = JsonConvert.SerializeObject(this.Components)
            }, uuid).ToString();

            return s;

        }
        public Boolean IsSilly()
        {
            // True only when Value exceeds 300 and Value per MovementTime exceeds 10. A Value of
            // 600 over 30 gives 20, which is true; over 120 it gives 5, which is false. A
            // MovementTime of 0 gives positive infinity, which is true.
            if (Value <= 300)
                return false;
            double vs = Value / MovementTime;
            if (Double.IsNaN(vs) || vs <= 10)
                return false;
            return true;
        }
        //------------------------------------
        
        private double[] makeSizes(double[] d, double addDeviceSize, Boolean useAsIs = true)
        {
            // d must have at least two entries. All entries are copied unchanged except index 1.
            double[] outD = new double[d.Length];

            // copy all first
            for (int i = 0; i < d.Length; i += 1)
            {
                outD[i] = d[i];
            }

            // The allowance pushes index 1 away from zero: -40 with addDeviceSize 0.5 and Depth 10
            // becomes -40 - 5 = -45. A value of 0 has Math.Sign 0 and stays 0.
            outD[1] = outD[1] + Math.Sign(outD[1]) * addDeviceSize * Device2.Depth;

            return outD;

        }
        private void init()
        {
            // Resets to a Value of 0, five zero Components, no flag and an empty list. The list
            // constructor never reassigns Components, so they stay zero there.
            this.Value = 0.0;
            this.Components = new double[5];
            this.FlagWarning = false;
            Warnings = new List<BravodexWarnings>();
        }

    }
}
