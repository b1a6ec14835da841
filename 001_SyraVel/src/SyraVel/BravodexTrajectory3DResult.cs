/*
 * Computes, stores and checks the path length of a 3D point trajectory taken from a
 * BravodexResult. The main constructor copies the base result and sums segment lengths into
 * ValueOpen, recording the running total at each point. It then uses those running totals to shift
 * each point by a growing share of the end point, so the last point lands on zero, and sums the
 * shifted path into ValueClosed. A second constructor averages ValueOpen and ValueClosed over
 * several trajectories and raises fluctuation warnings for outliers. Import and Export carry every
 * field through an encrypted JSON object under matching keys, and IsSilly rejects implausible
 * ValueOpen values.
 */
using App;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace SyraVel
{
    public class BravodexTrajectory3DResult : BravodexResult
    {
        /// <summary>
        /// The total 3D displacement of the trajectory
        /// </summary>
        public double ValueOpen { get; private set; }

        /// <summary>
        /// The path length of the trajectory after the offset of its end point has been spread along the path, so that the path closes on its start.
        /// </summary>
        public double ValueClosed { get; private set; }

        /// <summary>
        /// Calculated components and sub-properties
        /// </summary>
        public double[] Components { get; private set; }

        /// <summary>
        /// Holds either the full point list or a single placeholder point when only lengths are
        /// kept.
        /// </summary>
        private List<BravodexPoint> _pointsOpen = new List<BravodexPoint>();
        /// <summary>
        /// The trajectory points exactly as taken from the source result; FlattenMovement reads
        /// them to build the closed path.
        /// </summary>
        private List<BravodexPoint> _movements = new List<BravodexPoint>();
        private List<BravodexPoint> _pointsClosed = new List<BravodexPoint>();
        /// <summary>
        /// Running path length after each point, one entry per point in _movements and aligned by
        /// index; the last entry always equals the final ValueOpen.
        /// </summary>
        private List<double> _stepDisplacementsOpen = new List<double>();

        public List<BravodexPoint> PointsOpen
        {
            get { return _pointsOpen; }
            private set { _pointsOpen = value; }
        }
        public List<BravodexPoint> PointsClosed
        {
            get { return _pointsClosed; }
            private set { _pointsClosed = value; }
        }

        /// <summary>
        /// Empty constructor used when importing
        /// </summary>
        private BravodexTrajectory3DResult() { }


        /// <summary>
        /// Internal-Public constructor to calculate the total 3D displacement or magnitude,
        /// and projected magnitude on a normal plane for the result measurement
        /// </summary>
        public BravodexTrajectory3DResult(BravodexResult mr, bool CurveLengthOnly = true)
        {
            // Resets the values before CopyTo so that CalculateDisplacement accumulates ValueOpen
            // onto the reset starting value.
            nullify();

            mr.CopyTo(this);
            // The order matters: FlattenMovement needs _movements, _stepDisplacementsOpen and
            // ValueOpen, which are filled here.
            CalculateDisplacement(mr, CurveLengthOnly);
            FlattenMovement(CurveLengthOnly);
        }

        /// <summary>
        /// Internal-Public Constructor (used for quality control)
        /// </summary>
        public BravodexTrajectory3DResult(List<BravodexTrajectory3DResult> listTraj)
        {
            _pointsOpen = new List<BravodexPoint>();
            _pointsClosed = new List<BravodexPoint>();
            _stepDisplacementsOpen = new List<double>();
            nullify();

            // Per-trajectory values are kept so each one can be compared with the mean once the
            // mean is known.
            List<double> mgs = new List<double>();
            List<double> mgsProjected = new List<double>();
            double meanMag = 0.0, meanMagOnPlane = 0.0;

            foreach (var tr in listTraj)
            {
                mgs.Add(tr.ValueOpen);
                meanMag += tr.ValueOpen;
                mgsProjected.Add(tr.ValueClosed);
                meanMagOnPlane += tr.ValueClosed;
            }

            // The means and outlier checks run only when the list holds more trajectories than the
            // stored count; otherwise both values keep their reset values from nullify, and an
            // empty list falls here.
            if (mgs.Count > EmbeddedResources.ReadInt(60447))
            {
                ValueOpen = meanMag / mgs.Count;
                ValueClosed = meanMagOnPlane / mgsProjected.Count;

                // The allowed deviation scales with the mean; if it falls below a stored floor it
                // is replaced by a stored value, so that small means do not flag ordinary noise.
                double threshMag = ValueOpen * EmbeddedResources.ReadDouble(60451);
                if (threshMag < EmbeddedResources.ReadDouble(60459)) threshMag = EmbeddedResources.ReadDouble(60467);
                foreach (var mg in mgs)
                {
                    if (Math.Abs(ValueOpen - mg) > threshMag)
                    {
                        FlagWarning = true;
                        // Each warning kind is added at most once, however many trajectories
                        // deviate.
                        if (!Warnings.Contains(BravodexWarnings.MagnitudeFluctuation))
                        {
                            Warnings.Add(BravodexWarnings.MagnitudeFluctuation);
                        }
                    }
                }

                threshMag = ValueClosed * EmbeddedResources.ReadDouble(60487);
                if (threshMag < EmbeddedResources.ReadDouble(60495)) threshMag = EmbeddedResources.ReadDouble(60503);
                foreach (var mgP in mgsProjected)
                {
                    if (Math.Abs(ValueClosed - mgP) > threshMag)
                    {
                        FlagWarning = true;
                        if (!Warnings.Contains(BravodexWarnings.MagnitudeOnPlaneFluctuation))
                        {
                            Warnings.Add(BravodexWarnings.MagnitudeOnPlaneFluctuation);
                        }
                    }
                }
            }

            // The point lists are never left empty; a single placeholder point is added to each.
            PointsOpen.Add(new BravodexPoint());
            PointsClosed.Add(new BravodexPoint());
        }

        public static BravodexTrajectory3DResult Import(string json, string uuid)
        {
            // Uses the private empty constructor, so nullify does not run and every value comes
            // from the JSON.
            BravodexTrajectory3DResult mtr = new BravodexTrajectory3DResult();

            // Decrypts with the same uuid that Export used to encrypt.
            var jKVP = DecryptToJObject(json, uuid);

            mtr.Stationary = (bool)jKVP[nameof(Stationary)];
            mtr.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), jKVP[nameof(MeasurementStatus)].ToString(), true);
            mtr.Timestamp = (double)jKVP[nameof(Timestamp)];
            mtr.MovementTime = (double)jKVP[nameof(MovementTime)];
            mtr.MaxStepTime = (double)jKVP[nameof(MaxStepTime)];
            mtr.NumSteps = (int)jKVP[nameof(NumSteps)];
            mtr.FlagWarning = (bool)jKVP[nameof(FlagWarning)];
            // Collections were written by Export as JSON strings inside the object, so each one is
            // read back with ToString and deserialized again.
            mtr.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(jKVP[nameof(Warnings)].ToString());
            mtr.Orientation = (int)jKVP[nameof(Orientation)];
            mtr.SmoothCheck = (int)jKVP[nameof(SmoothCheck)];
            mtr.TimesFL = JsonConvert.DeserializeObject<Double[]>(jKVP[nameof(TimesFL)].ToString());
            mtr.TimesPL = JsonConvert.DeserializeObject<Double[]>(jKVP[nameof(TimesPL)].ToString());
            mtr.InterpCnt = JsonConvert.DeserializeObject<Int32[]>(jKVP[nameof(InterpCnt)].ToString());
            // Several keys differ from the property names, such as HasInterp for IsRefined,
            // DataPoints for AccelTraces and MagnetVolume for Duration; they must stay identical
            // to the keys in Export.
            mtr.IsRefined = (bool)jKVP["HasInterp"];

            try
            {
                mtr.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(jKVP["Measurements"].ToString());
            }
            catch (Exception e)
            {
                // If direct deserialization of the points fails, the helper parses the same JSON
                // text into the existing list instead.
                BravodexResult.FillPointsFromJson(mtr.Points2, jKVP["Measurements"].ToString());
            }


            mtr.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(jKVP["DataPoints"].ToString());
            mtr.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(jKVP["MvmtPoints"].ToString());
            mtr.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(jKVP["AccelPoints"].ToString());


            mtr.Baseline = JsonConvert.DeserializeObject<double[]>(jKVP["RefPointA"].ToString());
            mtr.Envelope = JsonConvert.DeserializeObject<double[]>(jKVP["RefPointB"].ToString());
            mtr.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(jKVP["PointsOfInterest"].ToString());
            mtr.Device2 = JsonConvert.DeserializeObject<DeviceModel>(jKVP["DeviceInfo"].ToString());
            mtr.Duration = (double)jKVP["MagnetVolume"];
            mtr.ValueOpen = (double)jKVP[nameof(ValueOpen)];
            mtr.ValueClosed = (double)jKVP[nameof(ValueClosed)];
            mtr.Components = JsonConvert.DeserializeObject<Double[]>(jKVP[nameof(Components)].ToString());

            try
            {
                mtr.PointsOpen = JsonConvert.DeserializeObject<List<BravodexPoint>>(jKVP[nameof(PointsOpen)].ToString());
                mtr.PointsClosed = JsonConvert.DeserializeObject<List<BravodexPoint>>(jKVP[nameof(PointsClosed)].ToString());
                mtr._movements = JsonConvert.DeserializeObject<List<BravodexPoint>>(jKVP["Movements"].ToString());
            }
            catch(Exception e)
            {
                // The fallback refills each of the three point lists from its JSON text with the
                // helper.
                BravodexResult.FillPointsFromJson(mtr.PointsOpen, jKVP[nameof(PointsOpen)].ToString());
                BravodexResult.FillPointsFromJson(mtr.PointsClosed, jKVP[nameof(PointsClosed)].ToString());
                BravodexResult.FillPointsFromJson(mtr._movements, jKVP["Movements"].ToString());
            }

            mtr._stepDisplacementsOpen = JsonConvert.DeserializeObject<List<double>>(jKVP["StepDisplacementsOpen"].ToString());

            return mtr;
        }

        public string Export(string uuid)
        {
            // Keys written here are the ones Import reads; renaming one on only one side breaks
            // loading of saved results.
            JObject jKVP = new JObject();

            jKVP.Add(nameof(Stationary), Stationary);
            jKVP.Add(nameof(MeasurementStatus), MeasurementStatus.ToString());
            jKVP.Add(nameof(Timestamp), Timestamp);
            jKVP.Add(nameof(MovementTime), MovementTime);
            jKVP.Add(nameof(MaxStepTime), MaxStepTime);
            jKVP.Add(nameof(NumSteps), NumSteps);
            jKVP.Add(nameof(FlagWarning), FlagWarning);
            jKVP.Add(nameof(Warnings), JsonConvert.SerializeObject(Warnings));
            jKVP.Add(nameof(Orientation), Orientation);
            jKVP.Add(nameof(SmoothCheck), SmoothCheck);
            jKVP.Add(nameof(TimesFL), JsonConvert.SerializeObject(TimesFL));
            jKVP.Add(nameof(TimesPL), JsonConvert.SerializeObject(TimesPL));
            jKVP.Add(nameof(InterpCnt), JsonConvert.SerializeObject(InterpCnt));
            jKVP.Add("HasInterp", IsRefined);
            jKVP.Add("Measurements", JsonConvert.SerializeObject(Points2));
            jKVP.Add("DataPoints", JsonConvert.SerializeObject(AccelTraces));
            jKVP.Add("MvmtPoints", JsonConvert.SerializeObject(GyroTraces));
            jKVP.Add("AccelPoints", JsonConvert.SerializeObject(MagTraces));
            jKVP.Add("RefPointA", JsonConvert.SerializeObject(Baseline));
            jKVP.Add("RefPointB", JsonConvert.SerializeObject(Envelope));
            jKVP.Add("PointsOfInterest", JsonConvert.SerializeObject(PointsOfInterest2));
            jKVP.Add("DeviceInfo", JsonConvert.SerializeObject(Device2));
            jKVP.Add("MagnetVolume", Duration);
            jKVP.Add(nameof(ValueOpen), ValueOpen);
            jKVP.Add(nameof(ValueClosed), ValueClosed);
            jKVP.Add(nameof(Components), JsonConvert.SerializeObject(Components));
            jKVP.Add(nameof(PointsOpen), JsonConvert.SerializeObject(PointsOpen));
            jKVP.Add(nameof(PointsClosed), JsonConvert.SerializeObject(PointsClosed));
            jKVP.Add("Movements", JsonConvert.SerializeObject(_movements));
            jKVP.Add("StepDisplacementsOpen", JsonConvert.SerializeObject(_stepDisplacementsOpen));


            // The object is encrypted with the caller's uuid, and Import needs the same uuid to
            // read it back.
            return BravodexResult.EncryptToJObject(jKVP, uuid).ToString();
        }



        /// <summary>
        /// Mark ValueOpen as unreliable or obviously wrong
        /// </summary>
        public bool IsSilly()
        {
            // Values above the stored absolute limit count as unusable regardless of duration.
            if (ValueOpen > EmbeddedResources.ReadDouble(60315)) // Silly measurements
            {
                return true;
            }

            // Rate of path length per unit of movement time. A zero MovementTime with a zero
            // ValueOpen gives NaN, caught below, and a positive ValueOpen over zero time gives
            // positive infinity, which exceeds any finite limit.
            double magnitudePerSec = ValueOpen / MovementTime;

            if (Double.IsNaN(magnitudePerSec) || magnitudePerSec > EmbeddedResources.ReadDouble(60327))
            {
                return true;
            }

            return false;
        }


        private void CalculateDisplacement(BravodexResult mr, bool CurveLengthOnly)
        {
            // raw open-curve magnitude:
            if (mr.Points2 == null || mr.Points2.Count < EmbeddedResources.ReadInt(60343))
            {
                // Too few points: ValueOpen takes a stored value, a placeholder point is added,
                // and _movements stays empty, so FlattenMovement builds no closed points.
                ValueOpen = EmbeddedResources.ReadDouble(60347);
                PointsOpen.Add(new BravodexPoint());
                return;
            }


            var tmpPts = new List<BravodexPoint>();
            // The first segment is measured from a default-constructed point rather than from the
            // first sample.
            BravodexPoint lastPoint = new BravodexPoint();

            foreach (var pt in mr.Points2)
            {
                var vSegment = AttitudeMath.SubtractVectors(pt.XYZ, lastPoint.XYZ);

                // Adds the length of this segment, so ValueOpen is a path length, not the
                // straight-line distance from start to end.
                ValueOpen += AttitudeMath.Norm(vSegment);
                _stepDisplacementsOpen.Add(ValueOpen);


                tmpPts.Add(pt);
                lastPoint = pt;
            }

            if (CurveLengthOnly)
            {
                PointsOpen.Add(new BravodexPoint());
            }
            else
            {
                // Full points are kept only when CurveLengthOnly is false; otherwise a single
                // placeholder stands in.
                PointsOpen = tmpPts;
            }


            // _movements is always set to the full list, even when PointsOpen holds only the
            // placeholder.
            _movements = tmpPts;
        }

        private void FlattenMovement(bool CurveLengthOnly)
        {
            var tmpPts = new List<BravodexPoint>();
            double mvmtMagnitude;
            double[] translation;


            if (_movements != null && _movements.Count > EmbeddedResources.ReadInt(60355))
            {
                // The end point's offset is spread along the path in proportion to the path length
                // covered so far.
                double[] minusEnd = _movements[_movements.Count - 1].XYZ;

                for (int i = 0; i < _movements.Count; i++)
                {
                    translation = new double[] { 0.0, 0.0, 0.0 };

                    for (int j = 0; j < EmbeddedResources.ReadInt(60379); j += EmbeddedResources.ReadInt(60375))
                    {
                        // Each coordinate becomes point minus end times running length divided by
                        // total length. For example, with a total length of 10, a running length
                        // of 4, an end coordinate of 2 and a point coordinate of 1, the result is
                        // 1 − 2·4/10 = 0.2. At the last point the fraction is 1, so the coordinate
                        // becomes 0. Coordinates the loop skips stay 0.
                        translation[j] = _movements[i].XYZ[j] - minusEnd[j] * _stepDisplacementsOpen[i] / ValueOpen;
                    }

                    // The shifted point keeps the point type of its source.
                    tmpPts.Add(new BravodexPoint(translation, _movements[i].BravodexPointType));
                }
            }


            PointsClosed = tmpPts;

            mvmtMagnitude = 0.0;
            // Sums the distances between consecutive closed points; an empty or single-point list
            // gives 0.
            for (int i = 1; i < PointsClosed.Count; i++)
            {
                double[] srcPt = PointsClosed[i].XYZ, trPt = PointsClosed[i - 1].XYZ;

                mvmtMagnitude += AttitudeMath.Norm(AttitudeMath.SubtractVectors(srcPt, trPt));
            }
            this.ValueClosed = mvmtMagnitude;


            if (CurveLengthOnly)
            {
                // The full closed points are only needed to get ValueClosed, so they are replaced
                // by a placeholder when only lengths are kept.
                PointsClosed.Clear();
                PointsClosed.Add(new BravodexPoint());
            }
        }



        private void nullify()
        {
            ValueOpen = EmbeddedResources.ReadDouble(60407);
            ValueClosed = EmbeddedResources.ReadDouble(60415);
            // Components gets a fixed length read from resources; its entries keep the default 0.
            Components = new double[EmbeddedResources.ReadInt(60423)];
            FlagWarning = false;
            // A fresh list, so warnings from an earlier state do not carry over.
            Warnings = new List<BravodexWarnings>();
        }
    }
}
