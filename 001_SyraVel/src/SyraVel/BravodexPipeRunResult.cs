/*
 * Combines one or more Bravodex measurements into a single pipe-run result by walking each
 * measurement's trace samples, summing the distances between successive samples into a path
 * length, and storing a rotated point and a running length for each sample. The list constructor
 * averages the per-measurement lengths and raises a warning when any of them lies far from that
 * mean. Import and Export round-trip the full set of inherited and run-specific fields through an
 * encrypted JSON object keyed by the same JSONKeys constants, so both methods must change
 * together. The last-segment length and angle properties read the accumulated Points and Values,
 * and IsSilly flags implausible totals.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using App;

namespace SyraVel
{
    /// <summary>
    /// Represents a collection of single Bravodex2 measurements taken in succession, in which n measurements
    /// are taken with the device in step, and new measurements are added with each step.
    /// </summary>
    public class BravodexPipeRunResult : BravodexResult
    {
        /// <summary>
        /// Total path length; set by the constructors, by Import, and read by Export and IsSilly.
        /// </summary>
        private double _Value;
        /// <summary>
        /// Five entries, all zero after Init; only Import replaces it, and Export writes it back
        /// out.
        /// </summary>
        private double[] _Components;
        /// <summary>
        /// For each appended measurement, one zero 3-entry placeholder followed by one rotated
        /// point per trace sample, in trace order.
        /// </summary>
        private List<double[]> _Points = new List<double[]>();
        /// <summary>
        /// Runs parallel to _Points: a 0.0 at the start of each appended measurement, then the
        /// running path length after each sample.
        /// </summary>
        private List<double> _Values = new List<double>();

        /// <summary>
        /// Private constructor used internally to parse measurement from json string.
        /// </summary>
        private BravodexPipeRunResult() : base()
        {
        }

        /// <summary>
        /// Wraps a single measurement: Init gives defaults first, CopyTo brings across the
        /// inherited fields, and the path length is computed from the copied result's traces.
        /// </summary>
        public BravodexPipeRunResult(BravodexResult mr)
        {
            this.Init();
            mr.CopyTo(this);
            Value = AppendMeasureAndGetPathLength(mr);
        }

        /// <summary>
        /// Builds a run from several measurements, appending each one's trace in list order so
        /// Points and Values keep that order.
        /// </summary>
        public BravodexPipeRunResult(List<BravodexResult> listMR)
        {
            _Points = new List<double[]>();
            _Values = new List<double>();

            this.Init();

            List<double> vals = new List<double>();

            double outltot = 0;
            foreach (BravodexResult mr in listMR)
            {
                // Device2 and IsRefined end up with the values of the last result in the list.
                this.Device2 = mr.Device2;
                this.IsRefined = mr.IsRefined;

                // The warning flag is OR-ed across all results, and the warning lists are merged
                // without duplicates.
                this.FlagWarning = this.FlagWarning || mr.FlagWarning;
                foreach (var w in mr.Warnings)
                {
                    if (!this.Warnings.Contains(w))
                        this.Warnings.Add(w);
                }

                // Each measurement's own path length is kept in vals so it can be compared with
                // the mean afterwards.
                double outl = this.AppendMeasureAndGetPathLength(mr);
                vals.Add(outl);
                outltot += outl;
            }

            // Needs at least four results; with three or fewer (or an empty list) Value keeps the
            // 0 set by Init and no outlier check runs.
            if (vals.Count > 3)
            {
                Value = outltot / vals.Count;
                // Allowed deviation is 15% of the mean with a floor of 5: a mean of 40 gives 6,
                // while a mean of 20 gives 3, which is raised to 5.
                double outlThresh = Value*0.15;

                if (outlThresh < 5.0)
                    outlThresh = 5.0;

                foreach (double v in vals)
                {
                    // With a mean of 40 and threshold 6, a measurement of 47 (off by 7) sets
                    // FlagWarning and adds PIPE_RUN_OUTLIERS once, however many outliers there
                    // are.
                    if (Math.Abs(Value - v) > outlThresh)
                    {
                        FlagWarning = true;
                        if (!Warnings.Contains(BravodexWarnings.PIPE_RUN_OUTLIERS))
                        {
                            Warnings.Add(BravodexWarnings.PIPE_RUN_OUTLIERS);
                        }
                    }
                }
            }
        }

        public double Value
        {
            get { return this._Value; }
            private set { this._Value = value; }
        }

        public double[] Components
        {
            get { return this._Components; }
            private set { this._Components = value; }
        }
        internal List<double[]> Points
        {
            get { return this._Points; }
            private set { this._Points = value; }
        }

        internal List<double> Values
        {
            get { return this._Values; }
            private set { this._Values = value; }
        }

        /// <summary>
        /// Parses measurement data from JSON string.
        /// </summary>
        /// <param name="json"></param>
        /// <returns>The measurement</returns>
        public static new BravodexPipeRunResult Import(string json, string uuid)
        {
            // The parameterless constructor skips Init, so every field below is filled straight
            // from the JSON.
            BravodexPipeRunResult r = new BravodexPipeRunResult();

            // Decrypts the input with the uuid into a JObject; each key read below must match the
            // key Export writes.
            var jmr = BravodexResult.DecryptToJObject(json, uuid);

            //Scalars
            r.Stationary = (bool)jmr[JSONKeys.keyMeasurementResult.MEASUREMENT_STATIONARY];
            // Status is stored as its enum name and parsed case-insensitively.
            r.MeasurementStatus = (StatusFlag)Enum.Parse(
                typeof(StatusFlag),
                jmr[JSONKeys.keyMeasurementResult.MEASUREMENT_STATUS].ToString(),
                true
                );
            r.Timestamp = (double)jmr[JSONKeys.keyMeasurementResult.MEASUREMENT_TIMESTAMP];
            r.MovementTime = (double)jmr[JSONKeys.keyMeasurementResult.MEASUREMENT_TIME_MOVEMENT];
            r.MaxStepTime = (double)jmr[JSONKeys.keyMeasurementResult.MEASUREMENT_TIME_MOVEMENT_MAXSTEP];
            r.NumSteps = (int)jmr[JSONKeys.keyMeasurementResult.NUM_STEPS];
            r.FlagWarning = (bool)jmr[JSONKeys.keyMeasurementResult.FLAGWARNING];
            // Array and list fields were written by Export as serialized JSON strings, so each is
            // turned back into text and deserialized.
            r.Warnings =
                JsonConvert.DeserializeObject<List<BravodexWarnings>>(
                    jmr[JSONKeys.keyMeasurementResult.WARNINGS].ToString()
                    );
            r.Orientation = (int)jmr[JSONKeys.keyMeasurementResult.ORIENTATION];
            r.SmoothCheck = (int)jmr[JSONKeys.keyMeasurementResult.SMOOTH_CHECK];

            //Arrays
            r.TimesFL =
                JsonConvert.DeserializeObject<double[]>(jmr[JSONKeys.keyMeasurementResult.FLTIMES].ToString());
            r.TimesPL =
                JsonConvert.DeserializeObject<double[]>(jmr[JSONKeys.keyMeasurementResult.PLTIMES].ToString());
            r.InterpCnt =
                JsonConvert.DeserializeObject<int[]>(
                    jmr[JSONKeys.keyMeasurementResult.INTERP_COUNT].ToString()
                    );
            r.IsRefined = (bool)jmr[JSONKeys.keyMeasurementResult.IMU_BF_CORRECTQ];

            //Measurement traces
            try
            {
                // If the quaternion trace does not deserialize as a list of BravodexPoint, the
                // catch fills Points2 from the same raw text via FillPointsFromJson.
                r.Points2 =
                    JsonConvert.DeserializeObject<List<BravodexPoint>>(jmr[JSONKeys.keyMeasurementResult.IMU_WF_QUAT_TRACE].ToString());
            }
            catch (Exception)
            {
                BravodexResult.FillPointsFromJson(r.Points2, jmr[JSONKeys.keyMeasurementResult.IMU_WF_QUAT_TRACE].ToString());
            }

            r.AccelTraces =
                JsonConvert.DeserializeObject<List<double[]>>(
                    jmr[JSONKeys.keyMeasurementResult.IMU_WF_ACCEL_TRACE].ToString()
                    );
            r.GyroTraces =
                JsonConvert.DeserializeObject<List<double[]>>(jmr[JSONKeys.keyMeasurementResult.IMU_ACCEL_TRACE].ToString());
            r.MagTraces =
                JsonConvert.DeserializeObject<List<double[]>>(jmr[JSONKeys.keyMeasurementResult.IMU_GYRO_TRACE].ToString());
            r.Baseline =
                JsonConvert.DeserializeObject<double[]>(jmr[JSONKeys.keyMeasurementResult.IMU_TIMES_SAMPLED].ToString());
            r.Envelope =
                JsonConvert.DeserializeObject<double[]>(
                    jmr[JSONKeys.keyMeasurementResult.IMU_TIMES_TRIGGER_FALLING].ToString()
                    );

            //Point Of Interest
            r.PointsOfInterest2 =
                JsonConvert.DeserializeObject<List<PointOfInterest>>(
                    jmr[JSONKeys.keyMeasurementResult.POINT_LIST_POI].ToString()
                    );

            //Device
            r.Device2 =
                JsonConvert.DeserializeObject<DeviceModel>(
                    jmr[JSONKeys.keyMeasurementResult.DEVICE_MODEL].ToString()
                    );

            r.Duration = (double)jmr[JSONKeys.keyMeasurementResult.PRELIM_MEASURE_MEAN];

            // Value and Components are restored as stored, not recomputed from the traces.
            r.Value = (double)jmr[JSONKeys.keyMeasurementResult.MEASUREMENT_VALUE];
            r.Components =
                JsonConvert.DeserializeObject<double[]>(jmr[JSONKeys.keyMeasurementResult.COMPONENTS].ToString());

            //PipeRun specific


            r.Points = JsonConvert.DeserializeObject<List<double[]>>(jmr[JSONKeys.keyMeasurementResult.POINTS].ToString());
            // Replaces the Points and Values lists wholesale, so LastSegmentLength and
            // LastSegmentAngle work on the imported data.
            r.Values = JsonConvert.DeserializeObject<List<double>>(jmr[JSONKeys.keyMeasurementResult.VALUES].ToString());


            return r;
        }

        /// <summary>
        /// Exports measurement data as JSON string.
        /// </summary>
        /// <returns></returns>
        public string Export(string uuid)
        {
            // Builds the JObject and encrypts it with the uuid; Import expects these keys and the
            // string-serialized form of the array fields.
            var jspr = BravodexResult.EncryptToJObject(new JObject()
            {
                //Scalars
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

                //Arrays
                [JSONKeys.keyMeasurementResult.FLTIMES] = JsonConvert.SerializeObject(this.TimesFL),
                [JSONKeys.keyMeasurementResult.PLTIMES] = JsonConvert.SerializeObject(this.TimesPL),
                [JSONKeys.keyMeasurementResult.INTERP_COUNT] = JsonConvert.SerializeObject(this.InterpCnt),
                [JSONKeys.keyMeasurementResult.IMU_BF_CORRECTQ] = this.IsRefined,

                //Measurement traces
                [JSONKeys.keyMeasurementResult.IMU_WF_QUAT_TRACE] =
                    JsonConvert.SerializeObject(this.Points2),
                [JSONKeys.keyMeasurementResult.IMU_WF_ACCEL_TRACE] =
                    JsonConvert.SerializeObject(this.AccelTraces),
                [JSONKeys.keyMeasurementResult.IMU_ACCEL_TRACE] =
                    JsonConvert.SerializeObject(this.GyroTraces),
                [JSONKeys.keyMeasurementResult.IMU_GYRO_TRACE] =
                    JsonConvert.SerializeObject(this.MagTraces),
                [JSONKeys.keyMeasurementResult.IMU_TIMES_SAMPLED] =
                    JsonConvert.SerializeObject(this.Baseline),
                [JSONKeys.keyMeasurementResult.IMU_TIMES_TRIGGER_FALLING] =
                    JsonConvert.SerializeObject(this.Envelope),

                //Point Of Interest
                [JSONKeys.keyMeasurementResult.POINT_LIST_POI] =
                    JsonConvert.SerializeObject(this.PointsOfInterest2),

                //Device
                [JSONKeys.keyMeasurementResult.DEVICE_MODEL] =
                    JsonConvert.SerializeObject(this.Device2),

                [JSONKeys.keyMeasurementResult.PRELIM_MEASURE_MEAN] = this.Duration,

                [JSONKeys.keyMeasurementResult.MEASUREMENT_VALUE] = this.Value,
                [JSONKeys.keyMeasurementResult.COMPONENTS] = JsonConvert.SerializeObject(this.Components),

                [JSONKeys.keyMeasurementResult.POINTS] = JsonConvert.SerializeObject(this.Points),
                [JSONKeys.keyMeasurementResult.VALUES] = JsonConvert.SerializeObject(this.Values)
            }, uuid);

            return jspr.ToString();
        }

        /// <summary>
        /// Values holds running lengths that restart at 0.0 for each appended measurement, so the
        /// difference of the last two entries is the length of the final step of the last
        /// measurement.
        /// </summary>
        public double LastSegmentLength
        {
            get
            {
                if (Values.Count > 1)
                {
                    return Values[Values.Count - 1] - Values[Values.Count - 2];
                }
                else if (Values.Count == 1)
                {
                    // A single entry can only be the 0.0 placeholder, so the property falls back
                    // to the total Value.
                    return this.Value;
                }
                else return 0.00;
            }
        }

        /// <summary>
        /// Uses the last three points to give the turn, in degrees, between the final two segments;
        /// it returns 0 with fewer than three points.
        /// </summary>
        public double LastSegmentAngle
        {
            get
            {
                if (Points.Count > 2)
                {
                    double[] p0 = Points[Points.Count - 1];
                    double[] p1 = Points[Points.Count - 2];
                    double[] p2 = Points[Points.Count - 3];

                    // For points (0,0,0), (1,0,0) and (1,1,0) the segments are perpendicular:
                    // acos(0) = π/2, which becomes 90 degrees.
                    return (Math.Abs(calcAngle(p2, p1, p0))*180/Math.PI); // Degrees
                }
                else return 0.0;
            }
        }

        /// <summary>
        /// Returns the arccosine of the dot product of the normalized vectors AB and BC, so a
        /// straight continuation gives 0 and a full reversal gives π.
        /// </summary>
        private double calcAngle(double[] A, double[] B, double[] C)
        {
            // Angle between the segments AB and BC.
            // This will return Angle in radians between 0 and PI.

            double[] AB = new double[3];
            AB[0] = B[0] - A[0];
            AB[1] = B[1] - A[1];
            AB[2] = B[2] - A[2];

            double[] BC = new double[3];
            BC[0] = C[0] - B[0];
            BC[1] = C[1] - B[1];
            BC[2] = C[2] - B[2];

            return Math.Acos(AttitudeMath.DotQuaternion(AttitudeMath.Normalize(AB), AttitudeMath.Normalize(BC)));
        }

        /// <summary>
        /// Appends one measurement's trace to Points and Values and returns its path length, the
        /// sum of distances between successive GyroTraces entries.
        /// </summary>
        private double AppendMeasureAndGetPathLength(BravodexResult mr)
        {
            double outv = 0.00;

            // The zero placeholder entries mark where this measurement starts in both lists.
            Points.Add(new double[3]);
            Values.Add(0.00);

            // The first distance is measured from the origin: traces (3,4,0) then (3,4,12) give 5
            // + 12 = 17.
            double[] refPt = new double[] { 0.0, 0.0, 0.0 };

            // The frame quaternion's length, the index it sets and the value stored there all come
            // from embedded-resource reads; its other entries stay zero.
            double[] frameQ = new double[EmbeddedResources.ReadInt(59755)];
            frameQ[EmbeddedResources.ReadInt(59759)] = EmbeddedResources.ReadDouble(59763);
            foreach (double[] v in mr.GyroTraces)
            {
                double[] disp = AttitudeMath.SubtractVectors(v, refPt);
                outv += AttitudeMath.Norm(disp);
                refPt = v;
                // Each sample is passed through QuaternionRelative three times, with the device's
                // ImuBFCorrectQ, then the measurement's Baseline, then frameQ, with each flag read
                // from the embedded resources.
                double[] pt_r = AttitudeMath.QuaternionRelative(
                    AttitudeMath.QuaternionRelative(
                        AttitudeMath.QuaternionRelative(v, mr.Device2.ImuBFCorrectQ, EmbeddedResources.ReadInt(59771) != 0),
                        mr.Baseline,
                        EmbeddedResources.ReadInt(59775) != 0),
                    frameQ,
                    EmbeddedResources.ReadInt(59779) != 0);
                Points.Add(pt_r);
                // Stores the running length, so the entries for one measurement rise steadily from
                // its 0.0 placeholder.
                Values.Add(outv);
            }
            return outv;
        }

        /// <summary>
        /// Checks whether a measurement is unlikely to be accurate based on:
        /// Value >= 25,000  or
        /// Value > (100/s * MovementTime)
        /// 25000 inches is just under 5 miles.
        /// </summary>
        /// <returns>True if faulty, False if not faulty.</returns>
        public bool IsSilly()
        {
            // Anything above 25000 counts as silly no matter how long the movement took.
            if (this.Value > 25000) return true;

            // Computes average speed: a Value of 600 over a MovementTime of 5 gives 120, which is
            // above 100 and so silly. A zero MovementTime gives NaN or infinity, and both return
            // true.
            double val = Value / MovementTime;
            if (double.IsNaN(val) || val > 100) // lets say 100in/s max
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Resets the value, a five-entry zero Components array, the warning flag and a fresh
        /// warning list before any measurements are appended.
        /// </summary>
        private void Init()
        {
            Value = 0.00;
            Components = new double[5];
            FlagWarning = false;
            Warnings = new List<BravodexWarnings>();
        }
    }
}
