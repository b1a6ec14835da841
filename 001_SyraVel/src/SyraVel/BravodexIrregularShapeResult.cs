#region --- using ---
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using App;
#endregion

namespace SyraVel
{
    /// <summary>
    /// Holds the shape measurement for one result: a best-fit shape and a plan-view shape, with
    /// Value taken from whichever of the two has the larger perimeter.
    /// </summary>
    public class BravodexIrregularShapeResult : BravodexResult
    {
        /// <summary>
        /// Set by both constructors to the larger of the two perimeters; Import instead reads it
        /// back from the stored JSON.
        /// </summary>
        public double Value { get; private set; }
        public ShapeDetail ShapeBF { get; private set; }
        public ShapeDetail ShapePV { get; private set; }

        /// <summary>
        /// Used only by Import, which fills every property from JSON. DefaultAlloc is not called
        /// here, so Warnings stays unset until Import assigns it.
        /// </summary>
        private BravodexIrregularShapeResult() { }
        /// <summary>
        /// Copies the base result, then recomputes both shape details. With useFP the recorded
        /// points are rotated, otherwise the gyro traces are.
        /// </summary>
        public BravodexIrregularShapeResult(BravodexResult mr, bool useFP = false)
        {
            DefaultAlloc();
            mr.CopyTo(this);

            // Clears any IntersectShape warning copied from mr, so that the warning is re-added
            // below only when the freshly computed shapes intersect, and never appears twice.
            Warnings.RemoveAll(w => w == BravodexWarnings.IntersectShape);
            #region calc detail
            ShapeInfo si;
            if (useFP) //then useFP true, then all values re-aligned to FP
            {
                var toFP = new[] { 0.0, 0, 60 };
                var listXYZFP = new List<double[]>();
                foreach (var p in mr.Points2)
                {
                    var temp = p.XYZ;
                    // The three relative-quaternion steps run in this order: the fixed offset,
                    // then Baseline, then the device correction. The else branch applies the same
                    // kinds of step in reverse order, so the two branches are not interchangeable.
                    // Each boolean flag comes from an embedded resource value.
                    temp = AttitudeMath.QuaternionRelative(temp, toFP, EmbeddedResources.ReadInt(60627) != 0);
                    temp = AttitudeMath.QuaternionRelative(temp, mr.Baseline, EmbeddedResources.ReadInt(60631) != 0);
                    temp = AttitudeMath.QuaternionRelative(temp, mr.Device2.ImuBFCorrectQ, EmbeddedResources.ReadInt(60635) != 0);
                    listXYZFP.Add(temp);
                }

                // Here the rotated points go in the first argument and the raw exported XYZ in the
                // second. The else branch passes raw traces first and rotated ones second.
                si = new ShapeInfo(listXYZFP, mr.Points2.ExportXYZ());
            }
            else
            {
                // The offset array's length, the index that is set and the value stored there all
                // come from embedded resources rather than constants.
                var fromFP = new double[EmbeddedResources.ReadInt(60639)];
                fromFP[EmbeddedResources.ReadInt(60643)] = EmbeddedResources.ReadDouble(60647);
                var listXYZ = new List<double[]>();
                foreach (var q in mr.GyroTraces)
                {
                    var temp = AttitudeMath.QuaternionRelative(q, mr.Device2.ImuBFCorrectQ, EmbeddedResources.ReadInt(60655) != 0);
                    temp = AttitudeMath.QuaternionRelative(temp, mr.Baseline, EmbeddedResources.ReadInt(60659) != 0);
                    temp = AttitudeMath.QuaternionRelative(temp, fromFP, EmbeddedResources.ReadInt(60663) != 0);
                    listXYZ.Add(temp);
                }

                si = new ShapeInfo(mr.GyroTraces, listXYZ);
            }
            ShapeBF = si.BestFit;
            ShapePV = si.PlanView;
            // The warning is raised if either projection self-intersects in its open form.
            // UpdateWarnings can later filter it by the open or closed test.
            if (si.BestFit.Intersect || si.PlanView.Intersect)
                Warnings.Add(BravodexWarnings.IntersectShape);
            #endregion

            // For example, a best-fit perimeter of 12.0 and a plan-view perimeter of 12.5 give a
            // Value of 12.5.
            this.Value = Math.Max(ShapeBF.Perimeter, ShapePV.Perimeter);
        }
        /// <summary>
        /// Combines several results into one averaged result. ShapeDetail averages the per-result
        /// shape details, and Value is then recomputed from the averaged perimeters.
        /// </summary>
        public BravodexIrregularShapeResult(List<BravodexIrregularShapeResult> listMR)
        {
            DefaultAlloc();
            var listShapeBF = new List<ShapeDetail>();
            var listShapePV = new List<ShapeDetail>();
            foreach (var mr in listMR)
            {
                listShapeBF.Add(mr.ShapeBF);
                listShapePV.Add(mr.ShapePV);
                // This is overwritten on every pass, so before the AverageBad check it holds the
                // flag of the last result in the list. An empty list leaves it false.
                this.FlagWarning = mr.FlagWarning;
                // The warnings of all results are concatenated without removing duplicates. Only
                // AverageCirC is guarded against repeats.
                this.Warnings.AddRange(mr.Warnings);
            }

            ShapeBF = new ShapeDetail(listShapeBF);
            ShapePV = new ShapeDetail(listShapePV);
            this.Value = Math.Max(ShapeBF.Perimeter, ShapePV.Perimeter);
            if (ShapeBF.AverageBad || ShapePV.AverageBad)
            {
                this.FlagWarning = true;
                if (!this.Warnings.Contains(BravodexWarnings.AverageCirC))
                    this.Warnings.Add(BravodexWarnings.AverageCirC);
            }
        }

        /// <summary>
        /// Gives the constructors a fresh, unflagged warning list before they add to it.
        /// </summary>
        private void DefaultAlloc() { FlagWarning = false; Warnings = new List<BravodexWarnings>(); }
        /// <summary>
        /// Reads a result written by Export. The JSON is decrypted with the same uuid, and fields
        /// are read by Export's key names, several of which differ from the property names, for
        /// example "LimitsImg" maps to AccelTraces. The two key sets must stay in step.
        /// </summary>
        public static BravodexIrregularShapeResult Import(string json, string uuid)
        {
            var mr = new BravodexIrregularShapeResult();
            var jo = DecryptToJObject(json, uuid);

            mr.Stationary = (bool)jo["Stationary"];
            mr.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), jo["MeasurementStatus"].ToString(), true);
            mr.Timestamp = (double)jo["Timestamp"];
            mr.MovementTime = (double)jo["MovementTime"];
            mr.MaxStepTime = (double)jo["MaxStepTime"];
            mr.NumSteps = (int)jo["NumSteps"];
            mr.FlagWarning = (bool)jo["FlagWarning"];
            mr.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(jo["Warnings"].ToString());
            mr.Orientation = (int)jo["Orientation"];
            mr.SmoothCheck = (int)jo["SmoothCheck"];
            mr.TimesFL = JsonConvert.DeserializeObject<double[]>(jo["TimesFL"].ToString());
            mr.TimesPL = JsonConvert.DeserializeObject<double[]>(jo["TimesPL"].ToString());
            mr.InterpCnt = JsonConvert.DeserializeObject<int[]>(jo["InterpCnt"].ToString());
            mr.IsRefined = (bool)jo["OverSamples"];

            // If typed deserialization throws, the raw text is parsed again by FillPointsFromJson
            // into mr.Points2.
            try { mr.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(jo["PointsRaw"].ToString()); }
            catch (Exception ) { FillPointsFromJson(mr.Points2, jo["PointsRaw"].ToString()); }
            mr.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(jo["LimitsImg"].ToString());
            mr.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(jo["ShapePoints"].ToString());
            mr.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(jo["ListXYZ"].ToString());
            mr.Baseline = JsonConvert.DeserializeObject<double[]>(jo["TargetVector"].ToString());
            mr.Envelope = JsonConvert.DeserializeObject<double[]>(jo["ImuStart"].ToString());
            mr.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(jo["InFov"].ToString());
            mr.Device2 = JsonConvert.DeserializeObject<DeviceModel>(jo["DeviceModel"].ToString());
            mr.Duration = (double)jo["LaserOffset"];
            mr.ShapeBF = JsonConvert.DeserializeObject<ShapeDetail>(jo["ShapeBF"].ToString());
            mr.ShapePV = JsonConvert.DeserializeObject<ShapeDetail>(jo["ShapePV"].ToString());
            mr.Value = (double)jo["Value"];
            // Stored shapes without closed points are rebuilt by the main constructor. The points
            // path is used when Points2 has entries, and the gyro traces otherwise. This also
            // recomputes Value and the intersection warning.
            if (mr.ShapePV.PointsXYClosed == null || mr.ShapePV.PointsXYClosed.Count == 0 || mr.ShapeBF.PointsXYClosed == null || mr.ShapeBF.PointsXYClosed.Count == 0)
                mr = new BravodexIrregularShapeResult(mr, mr.Points2.Count > 0);
            return mr;
        }
        public string Export(string uuid)
        {
            // Arrays, lists and objects are stored as serialized strings, which Import turns back
            // into values through ToString and DeserializeObject.
            var json = new JObject { { "Stationary", Stationary }, { "MeasurementStatus", MeasurementStatus.ToString() }, { "Timestamp", Timestamp }, { "MovementTime", MovementTime }, { "MaxStepTime", MaxStepTime }, { "NumSteps", NumSteps }, { "FlagWarning", FlagWarning }, { "Warnings", JsonConvert.SerializeObject(Warnings) }, { "Orientation", Orientation }, { "SmoothCheck", SmoothCheck }, { "TimesFL", JsonConvert.SerializeObject(TimesFL) }, { "TimesPL", JsonConvert.SerializeObject(TimesPL) }, { "InterpCnt", JsonConvert.SerializeObject(InterpCnt) }, { "OverSamples", IsRefined }, { "PointsRaw", JsonConvert.SerializeObject(Points2) }, { "LimitsImg", JsonConvert.SerializeObject(AccelTraces) }, { "ShapePoints", JsonConvert.SerializeObject(GyroTraces) }, { "ListXYZ", JsonConvert.SerializeObject(MagTraces) }, { "TargetVector", JsonConvert.SerializeObject(Baseline) }, { "ImuStart", JsonConvert.SerializeObject(Envelope) }, { "InFov", JsonConvert.SerializeObject(PointsOfInterest2) }, { "DeviceModel", JsonConvert.SerializeObject(Device2) }, { "LaserOffset", Duration }, { "Value", Value }, { "ShapeBF", JsonConvert.SerializeObject(ShapeBF) }, { "ShapePV", JsonConvert.SerializeObject(ShapePV) } };

            var result = EncryptToJObject(json, uuid);
            return result.ToString();
        }
        /// <summary>
        /// Chooses the plan-view or best-fit shape and its open or closed intersection test. If
        /// that shape intersects, the stored Warnings list itself is returned. Otherwise a new list
        /// without IntersectShape is returned, and the stored warnings are left unchanged.
        /// </summary>
        public List<BravodexWarnings> UpdateWarnings(bool planView, bool open)
        {
            var shape = planView ? ShapePV : ShapeBF;
            var intersect = open ? shape.Intersect : shape.IntersectClosed;
            return intersect ? Warnings : Warnings.FindAll(w => w != BravodexWarnings.IntersectShape);
        }
    }
}
