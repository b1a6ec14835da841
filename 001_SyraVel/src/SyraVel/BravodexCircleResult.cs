using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using App;

namespace SyraVel {

    /// <summary>
    /// Contains averaged circle information from the result of a measurement.
    /// </summary>
    public class BravodexCircleResult : BravodexResult {
        /// <summary>
        /// Not referenced anywhere in this class.
        /// </summary>
        private const double MasterVedatModifier = 50.0;

        private CircleInfo SolutionInfo;

        /// <summary>
        /// Empty constructor only for use with static methods.
        /// </summary>
        private BravodexCircleResult() {

        }

        /// <summary>
        /// Circle analysis of one measurement.
        /// </summary>
        /// <param name="mr">Data for the measurement.</param>
        public BravodexCircleResult(BravodexResult mr) {
            // Starter runs before CopyTo, so any warnings or components copied from the
            // measurement replace these defaults.
            Starter();
            // transfer measurement data
            mr.CopyTo(this);
            // calculate circle information from measurement data
            SolutionInfo = CalculateCircleResults(mr);
        }

        /// <summary>
        /// Circle analysis of multiple measurements.
        /// </summary>
        /// <param name="listMR">List of measurements.</param>
        public BravodexCircleResult(List<BravodexResult> listMR) {
            // With a list, no measurement data is copied into this object; only the averaged
            // circle values are set. An empty list passes an empty list to Average.
            Starter();
            // calculate circle information from list of measurements
            List<CircleInfo> listResults = new List<CircleInfo>();

            foreach (BravodexResult mr in listMR) {
                listResults.Add(CalculateCircleResults(mr));
            }
            // average the results
            SolutionInfo = CircleInfo.Average(listResults);
        }

        /// <summary>
        /// Get the fitted circle's radius.
        /// </summary>
        public double Radius { get { return SolutionInfo.Radius; } }

        /// <summary>
        /// Get the fitted circle's diameter.
        /// </summary>
        public double Diameter { get { return SolutionInfo.Diameter; } }

        /// <summary>
        /// Get the fitted circle's circumference.
        /// </summary>
        public double Circumference { get { return SolutionInfo.Circumference; } }

        /// <summary>
        /// Get the fitted circle's area.
        /// </summary>
        public double Area { get { return SolutionInfo.Area; } }

        /// <summary>
        /// Get the fitted circle's arc angle.
        /// </summary>
        public double ArcAngle { get { return SolutionInfo.ArcAngle; } }

        /// <summary>
        /// Get the fitted circle's arc length.
        /// </summary>
        public double ArcLength { get { return SolutionInfo.ArcLength; } }

        /// <summary>
        /// Get the fitted circle's segment area.
        /// </summary>
        public double SegmentArea { get { return SolutionInfo.SegmentArea; } }

        /// <summary>
        /// Get the fitted circle's chord length.
        /// </summary>
        public double ChordLength { get { return SolutionInfo.ChordLength; } }

        /// <summary>
        /// Get the confidence (goodness of fit) of the data.
        /// </summary>
        public double Confidence { get { return SolutionInfo.Confidence; } }

        /// <summary>
        /// Get the fitted circle's arc length.
        /// </summary>
        public double Value { get { return SolutionInfo.ArcLength; } }

        /// <summary>
        /// Get the solution method components used to acquire the circle solution.
        /// </summary>
        public double[] Components { get; private set; }

        /// <summary>
        /// Create a BravodexCircleResult object from a .json string.
        /// </summary>
        /// <param name="json">Json string representing the data of a measurement.</param>
        /// <param name="uuid">Expected UUID of the data. Ensures that the data is properly correlated within datasets.</param>
        /// <returns>BravodexCircleResult output complete.</returns>
        public static new BravodexCircleResult Import(string json, string uuid) {
            BravodexCircleResult mr = new BravodexCircleResult();

            JObject jin = BravodexResult.DecryptToJObject(json, uuid);

            mr.Stationary = (bool)jin["Stationary"];
            mr.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), jin["MeasurementStatus"].ToString());
            mr.Timestamp = (double)jin["Timestamp"];
            mr.MovementTime = (double)jin["MovementTime"];
            mr.MaxStepTime = (double)jin["MaxStepTime"];
            mr.NumSteps = (int)jin["NumSteps"];
            mr.FlagWarning = (bool)jin["FlagWarning"];
            mr.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(jin["Warnings"].ToString());
            mr.Orientation = (int)jin["Orientation"];
            mr.SmoothCheck = (int)jin["SmoothCheck"];
            mr.TimesFL = JsonConvert.DeserializeObject<double[]>(jin["TimesFL"].ToString());
            mr.TimesPL = JsonConvert.DeserializeObject<double[]>(jin["TimesPL"].ToString());
            mr.InterpCnt = JsonConvert.DeserializeObject<int[]>(jin["InterpCnt"].ToString());
            // The "SkippedFrames" key carries IsRefined; Export writes the same pairing, so the
            // names must change together on both sides.
            mr.IsRefined = (bool)jin["SkippedFrames"];
            // If the point list cannot be deserialized directly, it is rebuilt through
            // FillPointsFromJson from the same raw JSON text.
            try {
                mr.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(jin["MeasuredPointList"].ToString());
            }
            catch (Exception) {
                BravodexResult.FillPointsFromJson(mr.Points2, jin["MeasuredPointList"].ToString());
            }

            // Stored key names differ from property names (PointCloudList holds AccelTraces,
            // XAccelList holds GyroTraces, QuatList holds MagTraces); keep these in step with
            // Export or saved files stop round-tripping.
            mr.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(jin["PointCloudList"].ToString());
            mr.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(jin["XAccelList"].ToString());
            mr.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(jin["QuatList"].ToString());
            mr.Baseline = JsonConvert.DeserializeObject<double[]>(jin["IntraSpacing"].ToString());
            mr.Envelope = JsonConvert.DeserializeObject<double[]>(jin["InterSpacing"].ToString());
            mr.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(jin["AoiList"].ToString());
            mr.Device2 = JsonConvert.DeserializeObject<DeviceModel>(jin["ModelInfo"].ToString());
            // Duration is stored under "TitleMeasurement"; Export uses the same key.
            mr.Duration = (double)jin["TitleMeasurement"];
            mr.Components = JsonConvert.DeserializeObject<double[]>(jin["Components"].ToString());

            // SolutionInfo is restored as stored rather than recomputed, so an imported result
            // needs no trace data to report its values.
            mr.SolutionInfo = JsonConvert.DeserializeObject<CircleInfo>(jin["SolutionInfo"].ToString());   // note one more field in this output object

            return mr;
        }


        /// <summary>
        /// Turn the object into a .json string.
        /// </summary>
        /// <param name="uuid">UUID of the data. To ensure that the data is properly correlated within datasets.</param>
        public string Export(string uuid) {
            // List and array members are stored as JSON strings inside the object, which is why
            // Import reads them back with ToString before deserializing.
            JObject jout = BravodexResult.EncryptToJObject(new JObject {
                { "Stationary", Stationary },
                { "MeasurementStatus", MeasurementStatus.ToString() },
                { "Timestamp", Timestamp },
                { "MovementTime", MovementTime },
                { "MaxStepTime", MaxStepTime },
                { "NumSteps", NumSteps },
                { "FlagWarning", FlagWarning },
                { "Warnings", JsonConvert.SerializeObject(Warnings) },
                { "Orientation", Orientation },
                { "SmoothCheck", SmoothCheck },
                { "TimesFL", JsonConvert.SerializeObject(TimesFL) },
                { "TimesPL", JsonConvert.SerializeObject(TimesPL) },
                { "InterpCnt", JsonConvert.SerializeObject(InterpCnt) },
                { "SkippedFrames", IsRefined },
                { "MeasuredPointList", JsonConvert.SerializeObject(Points2) },
                { "PointCloudList", JsonConvert.SerializeObject(AccelTraces) },
                { "XAccelList", JsonConvert.SerializeObject(GyroTraces) },
                { "QuatList", JsonConvert.SerializeObject(MagTraces) },
                { "IntraSpacing", JsonConvert.SerializeObject(Baseline) },
                { "InterSpacing", JsonConvert.SerializeObject(Envelope) },
                { "AoiList", JsonConvert.SerializeObject(PointsOfInterest2) },
                { "ModelInfo", JsonConvert.SerializeObject(Device2) },
                { "TitleMeasurement", Duration },
                { "Components", JsonConvert.SerializeObject(Components) },
                { "SolutionInfo", JsonConvert.SerializeObject(SolutionInfo) }
            }, uuid);

            return jout.ToString();
        }

        /// <summary>
        /// Tests to see if a circle result passes a silliness test based on arbitrary bounds,
        /// such as on unrealistic size, speed or (in)ability to measure properly.
        /// </summary>
        public bool IsSilly() {
            const double maxLength = 420.0f;                               //420mm arc length is unreasonable for our use
            // Value is the arc length, so anything longer than 420 is flagged before the speed is
            // looked at.
            if (Value > maxLength) return true;
            // A MovementTime of zero gives infinity for a nonzero arc and NaN for a zero arc; both
            // end up flagged by the check below.
            double speed = Value / MovementTime;
            // With an arc of 140 and a MovementTime of 2 the speed is 70, which still passes;
            // anything above 70 is flagged.
            const double maxSpeed = 70.0f;
            if (Double.IsNaN(speed) || speed > maxSpeed) return true;       //too fast measurements are most likely errors
            return false;
        }

        /// <summary>
        /// Builds the point set for the fit: the device origin first, then every trace sample
        /// rotated into the same frame. It never returns null.
        /// </summary>
        private CircleInfo CalculateCircleResults(BravodexResult mr) {
            CircleInfo result = null;

            // trap list for measured points + center
            List<double[]> aPoints = new List<double[]>();

            // center of device in device centered coordinates
            aPoints.Add(new double[3] { 0, 0, 0 });

            // measured points
            double[] zVec = new double[3] { 0, 0, 1 };
            // Each sample goes through three QuaternionRelative steps in order: the device
            // correction, then Baseline, then zVec. Changing the order changes the frame the
            // circle is fitted in.
            foreach (double[] point in mr.GyroTraces) {
                double[] rotPoint;
                rotPoint = AttitudeMath.QuaternionRelative(AttitudeMath.QuaternionRelative(AttitudeMath.QuaternionRelative(point, mr.Device2.ImuBFCorrectQ, true), mr.Baseline, false), zVec, false);

                aPoints.Add(rotPoint);
            }

            // At least three measured samples are needed in addition to the origin; with fewer, no
            // fit is attempted.
            if (aPoints.Count > 3) {
                result = Shape3DMath.FindCircle(aPoints);
            }
            // Both a skipped fit and a failed fit fall back to a default CircleInfo, so callers
            // always get an object back.
            if (result == null) result = new CircleInfo();

            return result;
        }

        private void Starter() {
            Components = new double[2];
            FlagWarning = false;
            Warnings = new List<BravodexWarnings>();
        }

    }
}
