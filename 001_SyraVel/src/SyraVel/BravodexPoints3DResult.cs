/*
 * Holds a three-dimensional trajectory result with its open and closed path lengths. It can be
 * built from one measurement, by averaging several results, or by loading encrypted JSON. The
 * measurement constructor copies the base result and converts the baseline and each magnetometer
 * trace quaternion to Euler angles. It then runs project, which turns each gyro trace entry into a
 * point and sums the path length, and then alignAxes, which pulls the end point back to the origin
 * using what project filled. Export and Import share one set of key names and keep nested
 * collections as JSON strings inside one object.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using App;

namespace SyraVel
{
    public class BravodexPoints3DResult : BravodexResult
    {
        //Public properties
        public double ValueOpen { get; private set; }
        public double ValueClosed { get; private set; }
        public float ErrorPercentage { get; private set; }
        /// <summary>
        /// Set only to a new three-element array by init or read from JSON; no computation here
        /// fills it.
        /// </summary>
        public double[] Components { get; private set; }
        public List<double[]> PointsOpen { get; private set; } = new List<double[]>();
        public List<double[]> PointsClosed { get; private set; } = new List<double[]>();
        /// <summary>
        /// Cumulative path length at each point, kept index-for-index with PointsOpen; alignAxes
        /// relies on that pairing.
        /// </summary>
        public List<double> Values { get; private set; } = new List<double>();
        /// <summary>
        /// Distances between consecutive PointsOpen entries, so one fewer than the point count.
        /// </summary>
        public List<double> SideLengthsOpen { get; set; } = new List<double>();
        public List<double> SideLengthsClosed { get; set; } = new List<double>();
        /// <summary>
        /// The baseline angles come first, then one entry per MagTraces element in the same order.
        /// </summary>
        public List<double[]> YprDeg { get; private set; } = new List<double[]>();

        /// <summary>
        /// Used by Import, which fills every property itself; the property initializers still leave
        /// empty lists in place.
        /// </summary>
        private BravodexPoints3DResult()
        {
        }

        //Build the result from a measurement
        public BravodexPoints3DResult(BravodexResult mr, bool alignXY = true)
        {
            //Init
            init();

            //Copy everything over first
            mr.CopyTo(this);

            //Euler angles of the baseline, scaled
            double[] tmpYPR = AttitudeMath.QuaternionToEuler(Baseline);
            // Only indices 2, 5, 8 and so on are multiplied by the product of RAD2DEG and
            // MSEC2SEC; the other angles stay as QuaternionToEuler returns them.
            for (int ii = 2; ii < tmpYPR.Length; ii += 3)
            {
                tmpYPR[ii] *= BravodexUtil.RAD2DEG * BravodexUtil.MSEC2SEC;
            }
            YprDeg.Add(tmpYPR);
            
            foreach (double[] yprr in MagTraces)
            {
                tmpYPR = AttitudeMath.QuaternionToEuler(yprr);
                for (int ii = 2; ii < tmpYPR.Length; ii += 3)
                {
                    tmpYPR[ii] *= BravodexUtil.RAD2DEG * BravodexUtil.MSEC2SEC;
                }
                YprDeg.Add(tmpYPR);
            }

            // project must run first: alignAxes reads the PointsOpen, Values and ValueOpen that
            // project sets.
            project(mr, alignXY);
            alignAxes();
        }

        //Combine multiple results by taking the average
        public BravodexPoints3DResult(List<BravodexPoints3DResult> listRes)
        {
            // The point, side-length and angle lists are left empty here, so an averaged result
            // carries only the two mean values and any warnings.
            PointsOpen = new List<double[]>();
            PointsClosed = new List<double[]>();
            Values = new List<double>();
            SideLengthsOpen = new List<double>();
            SideLengthsClosed = new List<double>();
            YprDeg = new List<double[]>();
         
            //Init
            init();
            
            List<double> listValuesOpen = new List<double>();
            List<double> listValuesClosed = new List<double>();
            double sumOpen = 0;
            double sumClosed = 0;
            foreach (BravodexPoints3DResult res in listRes)
            {
                listValuesOpen.Add(res.ValueOpen);
                sumOpen += res.ValueOpen;
                
                listValuesClosed.Add(res.ValueClosed);
                sumClosed += res.ValueClosed;
            }
            
            // With no results, the values stay at zero from init, and no warning is
            // raised.
            if (listValuesOpen.Count > 0)
            {
                //Use the centroid as the average
                ValueOpen = sumOpen / listValuesOpen.Count;
                // Both lists grow together in the loop above, so their counts are equal and
                // non-zero here.
                ValueClosed = sumClosed / listValuesClosed.Count;

                // The allowed spread is a quarter of the mean, floored at 0.2. For example, a mean
                // of 0.6 gives 0.15, raised to 0.2; a mean of 4 gives 1, so values 3 and 5 sit
                // exactly 1 away and raise nothing, because the test is strictly greater.
                double tmpTresholdOpen = (ValueOpen * 0.25);
                if (tmpTresholdOpen < 0.2)
                {
                    tmpTresholdOpen = 0.2;
                }
                foreach (double val in listValuesOpen)
                {
                    if ((Math.Abs(ValueOpen - val)) > tmpTresholdOpen)
                    {
                       
                        FlagWarning = true;
                        // Any number of outlying values adds the warning only once.
                        if (!Warnings.Contains(BravodexWarnings.BALISTIC_AVERAGE_DIST))
                        {
                            Warnings.Add(BravodexWarnings.BALISTIC_AVERAGE_DIST);
                        }
                    }
                }

                double tmpTresholdClosed = (ValueClosed * 0.25);
                if (tmpTresholdClosed < 0.2)
                {
                    tmpTresholdClosed = 0.2;
                }
                foreach (double val in listValuesClosed)
                {
                    if ((Math.Abs(ValueClosed - val)) > tmpTresholdClosed)
                    {
                        FlagWarning = true;
                        if (!Warnings.Contains(BravodexWarnings.BALISTIC_AVERAGE_DIST))
                        {
                            Warnings.Add(BravodexWarnings.BALISTIC_AVERAGE_DIST);
                        }
                    }
                }
            }
        }

        //Load from json
        public static BravodexPoints3DResult Import(string json, string uuid) 
        {
            BravodexPoints3DResult res = new BravodexPoints3DResult();
            // Missing keys for the fields read without a try block make the casts below throw, so
            // the whole import fails.
            JObject j_obj = DecryptToJObject(json, uuid);
                            
            res.Stationary = (bool) j_obj["stationary"];
            // Parsing ignores case; a name that matches no StatusFlag member throws.
            res.MeasurementStatus = (StatusFlag) Enum.Parse(typeof(StatusFlag), j_obj["measurement_status"].ToString() ,true);
            res.Timestamp = (double) j_obj["timestamp"];
            res.MovementTime = (double) j_obj["movement_time"];
            res.MaxStepTime = (double) j_obj["max_step_time"];
            res.NumSteps = (int) j_obj["number_of_steps"];
            res.FlagWarning = (bool) j_obj["flag_warning"];
            // Export stores collections as JSON strings, so ToString yields that text and it is
            // parsed a second time here.
            res.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(j_obj["warnings"].ToString());
            res.Orientation = (int) j_obj["orientation"];
            res.SmoothCheck = (int) j_obj["smooth_check"];
            res.TimesFL = JsonConvert.DeserializeObject<double[]>(j_obj["times_fl"].ToString());
            res.TimesPL = JsonConvert.DeserializeObject<double[]>(j_obj["times_pl"].ToString());
            res.InterpCnt = JsonConvert.DeserializeObject<int[]>(j_obj["interp_cnt"].ToString());
            
            res.IsRefined = (bool) j_obj["cache_acc"];
            
            //Backwards compat
            try
            {
                // Older data that does not deserialize as a list of points is handed to
                // FillPointsFromJson instead.
                res.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(j_obj["win_times_fld"].ToString());
            }
            catch (Exception)
            {
                FillPointsFromJson(res.Points2, j_obj["win_times_fld"].ToString());
            }
            res.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(j_obj["time_qs_ned"].ToString());
            res.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(j_obj["win_times_accwo"].ToString());
            res.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(j_obj["win_times_acc"].ToString());
            res.Baseline = JsonConvert.DeserializeObject<double[]>(j_obj["qs_ned"].ToString());
            res.Envelope = JsonConvert.DeserializeObject<double[]>(j_obj["qc_move"].ToString());
            res.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(j_obj["options"].ToString());
            res.Device2 = JsonConvert.DeserializeObject<DeviceModel>(j_obj["device_model"].ToString());
            // The key name must stay the same as the one Export writes.
            res.Duration = (double) j_obj["fw_ver"];
                                    
            res.ValueOpen = (double) j_obj["value_open"];
            res.ValueClosed = (double) j_obj["value_closed"];
            res.Components = JsonConvert.DeserializeObject<double[]>(j_obj["components"].ToString());
            res.PointsOpen = JsonConvert.DeserializeObject<List<double[]>>(j_obj["points_open"].ToString());
            res.PointsClosed = JsonConvert.DeserializeObject<List<double[]>>(j_obj["points_closed"].ToString());
            res.Values = JsonConvert.DeserializeObject<List<double>>(j_obj["values"].ToString());
            try
            {
                res.ErrorPercentage = (float)j_obj["error_percentage"];
            }
            catch (Exception)
            {
                // When the stored percentage is absent, it is rebuilt from the last open point.
                // For example, a last point of norm 0.5 with ValueOpen 10 gives 5 percent.
                res.ErrorPercentage = (float) (AttitudeMath.Norm(res.PointsOpen[res.PointsOpen.Count - 1]) * 100 / res.ValueOpen);
            }
            
            try
            {
                res.SideLengthsOpen = JsonConvert.DeserializeObject<List<double>>(j_obj["side_lengths_open"].ToString());
                res.SideLengthsClosed = JsonConvert.DeserializeObject<List<double>>(j_obj["side_lengths_closed"].ToString());
            }
            catch (Exception)
            {
                //We just calculate them, newer way stores them
                res.SideLengthsOpen = new List<double>();
                res.SideLengthsClosed = new List<double>();
                // Same distance rule project and alignAxes use, so recomputed lengths match what a
                // newer export would hold.
                for (int ii = 1; ii < res.PointsOpen.Count; ii++) {
                    double val = AttitudeMath.Norm(AttitudeMath.SubtractVectors(res.PointsOpen[ii], res.PointsOpen[ii-1]));
                    res.SideLengthsOpen.Add(val);
                }
                for (int ii = 1; ii < res.PointsClosed.Count; ii++) {
                    double val = AttitudeMath.Norm(AttitudeMath.SubtractVectors(res.PointsClosed[ii], res.PointsClosed[ii-1]));
                    res.SideLengthsClosed.Add(val);
                }
            }
            try
            {
                // When the angles are absent, YprDeg stays the empty list from its initializer.
                res.YprDeg = JsonConvert.DeserializeObject<List<double[]>>(j_obj["YPR_Deg"].ToString());
            }
            catch (Exception)
            {
                //For backwards compatibility
            }
            
            return res;
        }

        //Store to json
        public string Export(string uuid)
        {
            // Every key written here must match the key Import reads, or loading the data fails or
            // falls back.
            JObject j_obj = new JObject();
            
            j_obj["stationary"] = Stationary;
            j_obj["measurement_status"] = MeasurementStatus.ToString();
            j_obj["timestamp"] = Timestamp;
            j_obj["movement_time"] = MovementTime;
            j_obj["max_step_time"] = MaxStepTime;
            j_obj["number_of_steps"] = NumSteps;
            j_obj["flag_warning"] = FlagWarning;
            // Collections go in as serialized strings, not nested JSON, which is why Import calls
            // ToString before deserializing.
            j_obj["warnings"] = JsonConvert.SerializeObject(Warnings);
            j_obj["orientation"] = Orientation;
            j_obj["smooth_check"] = SmoothCheck;
            j_obj["times_fl"] = JsonConvert.SerializeObject(TimesFL);
            j_obj["times_pl"] = JsonConvert.SerializeObject(TimesPL);
            j_obj["interp_cnt"] = JsonConvert.SerializeObject(InterpCnt);
           
            j_obj["cache_acc"] = IsRefined;
            j_obj["win_times_fld"] = JsonConvert.SerializeObject(Points2);
            j_obj["time_qs_ned"] = JsonConvert.SerializeObject(AccelTraces);
            j_obj["win_times_accwo"] = JsonConvert.SerializeObject(GyroTraces);
            j_obj["win_times_acc"] = JsonConvert.SerializeObject(MagTraces);
            j_obj["qs_ned"] = JsonConvert.SerializeObject(Baseline);
            j_obj["qc_move"] = JsonConvert.SerializeObject(Envelope);
            j_obj["options"] = JsonConvert.SerializeObject(PointsOfInterest2);
            j_obj["device_model"] = JsonConvert.SerializeObject(Device2);
            j_obj["fw_ver"] = Duration;
            
            j_obj["value_open"] = ValueOpen;
            j_obj["value_closed"] = ValueClosed;
            j_obj["components"] = JsonConvert.SerializeObject(Components);
            j_obj["points_open"] = JsonConvert.SerializeObject(PointsOpen);
            j_obj["points_closed"] = JsonConvert.SerializeObject(PointsClosed);
            j_obj["values"] = JsonConvert.SerializeObject(Values);
            j_obj["error_percentage"] = ErrorPercentage;
            j_obj["YPR_Deg"] = JsonConvert.SerializeObject(YprDeg);  
            j_obj["side_lengths_open"] = JsonConvert.SerializeObject(SideLengthsOpen);
            j_obj["side_lengths_closed"] = JsonConvert.SerializeObject(SideLengthsClosed); 
            
            // Import reads this back through DecryptToJObject, which it calls with a uuid.
            JObject j_raw = EncryptToJObject(j_obj, uuid);

            //Return string
            return j_raw.ToString();
        }
        
        //Projection and vector decomposition
        void project(BravodexResult mr, bool alignXY)
        {       
            //Projected open values
            double valOpen = BravodexUtil.ZERO;
            // Starting at the origin with a zero length keeps PointsOpen and Values the same
            // length, one longer than GyroTraces.
            PointsOpen.Add(new double[] { 0.0, 0.0, 0.0 });
            Values.Add(BravodexUtil.ZERO);
            double[] pointOpenLast = { 0.0, 0.0, 0.0 };

            double[] rot = { 0, 0, 0 };

            //For aligning rotation
            double[] quat = new double[] { 0, 0, 0, 1 };
            // qcLast is never reassigned, so it stays the identity quaternion for the whole loop.
            double[] qcLast = quat;
            bool align = alignXY;
            double[] qRot = null;

            //Rotate each point
            foreach (double[] point in mr.GyroTraces)
            {
                // Path length is summed over the raw trace entries, not the rotated points, and
                // the first step is measured from the origin.
                double[] tmpPO = AttitudeMath.SubtractVectors(point, pointOpenLast);
                valOpen += AttitudeMath.Norm(tmpPO);
                pointOpenLast = point;

                //Compute the relative rotation
                rot = AttitudeMath.QuaternionRelative(AttitudeMath.QuaternionRelative(AttitudeMath.QuaternionRelative(point, mr.Device2.ImuBFCorrectQ, false), mr.Baseline, true), qcLast, false);

                //Align the yaw on the first point
                if (align)
                {
                    //calculate yaw rotation
                    double[] v1 = {rot[0], rot[1], 0};

                    // A yaw is taken only when the horizontal part of rot is large enough relative
                    // to its whole norm, scaled by MAX_YPR_Z.
                    if (AttitudeMath.Norm(v1) > BravodexUtil.MAX_YPR_Z * AttitudeMath.Norm(rot))
                    {
                        double yaw = Math.Atan2(rot[1], rot[0]);
                        double dyawp = yaw - BravodexUtil.ROLLOVER;
                        double yaw0 = yaw;
                        // Of the yaw and the yaw less ROLLOVER, the one with the smaller magnitude
                        // is used.
                        if (Math.Abs(dyawp) < Math.Abs(yaw))
                        {
                            yaw0 = dyawp;
                        }

                        // A quaternion in the same x, y, z, w layout as the identity above, built
                        // from the cos and sin of half the yaw angle, the half-angle form of a
                        // rotation about the vertical axis. It is passed to QuaternionRelative as
                        // it stands.
                        double[] b = {0.0, 0.0, Math.Sin(yaw0 / 2.0), Math.Cos(yaw0 / 2.0)};
                        qRot = b;
                    }

                    // Alignment is decided on the first entry only; if that entry fails the test,
                    // qRot stays null and no point in the trace is rotated.
                    align = false;
                }

                //do align
                if (qRot != null)
                {
                    double[] tmp = AttitudeMath.QuaternionRelative(rot, qRot, false);
                    PointsOpen.Add(tmp);
                }
                else
                {
                    PointsOpen.Add(rot);
                }

                // Stored after the point so Values[i] is the path length up to PointsOpen[i].
                Values.Add(valOpen);
            }

            //Side lengths of the open trajectory
            for (int ii = 1; ii < PointsOpen.Count; ii++) {
                double val = AttitudeMath.Norm(AttitudeMath.SubtractVectors(PointsOpen[ii], PointsOpen[ii-1]));
                SideLengthsOpen.Add(val);
            }

            ValueOpen = valOpen;
            // Uses the last rot before yaw alignment, divided by the total path length.
            ErrorPercentage = (float) (AttitudeMath.Norm(rot) * 100 / valOpen);
        }

        //Close the trajectory by spreading the end point error along the path
        void alignAxes()
        {
            //Create aligned points
            List<double[]> ptsClosed = new List<double[]>();
            // Each point is shifted back by the end point, scaled by the fraction of path length
            // covered so far. The first point, with length 0, stays put, and the last becomes the
            // origin. For example, with ValueOpen 10 and end point (2,0,0), a point at (3,1,0)
            // with Values 5 moves to (2,1,0).
            double[] pointOpenLast = PointsOpen[PointsOpen.Count - 1];
            for (int ii = 0; ii < PointsOpen.Count; ii++)
            {
                double[] pointTo = new double[3];
                for (int yy = 0; yy < 3; yy++) {
                    pointTo[yy] = PointsOpen[ii][yy] - (pointOpenLast[yy] * Values[ii] / ValueOpen);
                }
                ptsClosed.Add(pointTo);
            }
            PointsClosed = ptsClosed;

            //Side lengths of the closed trajectory
            double valClosed = BravodexUtil.ZERO;
            for (int ii = 1; ii < PointsClosed.Count; ii++) {
                double val = AttitudeMath.Norm(AttitudeMath.SubtractVectors(PointsClosed[ii], PointsClosed[ii-1]));
                valClosed += val;
                SideLengthsClosed.Add(val);
            }
            // The closed length is the sum of the closed side lengths, not a rescaled ValueOpen.
            ValueClosed = valClosed;
        }
        
        //Should we discard this result because something went wrong
        public bool IsSilly() {
            // Rejects a result whose open or closed length goes over SILLY_DISTANCE.
            if (ValueOpen > BravodexUtil.SILLY_DISTANCE || ValueClosed > BravodexUtil.SILLY_DISTANCE) {
                return true;
            }

            // With MovementTime 0, a positive ValueOpen gives infinity, which exceeds the limit,
            // and a zero ValueOpen gives NaN; both cases return true.
            double vel = ValueOpen / MovementTime;

            if (double.IsNaN(vel) || vel > BravodexUtil.SILLY_VELOCITY) {
                return true;
            }
               
            return false;
        }
        
        //Initializer
        void init()
        {
            // Runs before CopyTo in the measurement constructor and before averaging, so both
            // start from zero values and an empty warning list.
            ValueOpen = 0;
            ValueClosed = 0;
            Components = new double[3];
            FlagWarning = false;
            Warnings = new List<BravodexWarnings>();
        }
    }
}
