/*
 * Turns recorded motion traces into box dimensions (length, width and height) and a volume, and
 * converts results to and from encrypted JSON. One constructor measures a single result, taking
 * the point-of-interest path when points are supplied. The other measures each result in a list,
 * averages the three dimensions and flags results that stray too far from that average. Both
 * constructors call setup first and then fill Components and Value, which Export, Import and
 * IsSilly all read. The device-size helpers read Device2 and IsRefined, so those must be set
 * before singleMeasurement or singleMeasurementWithPOI runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SyraVel
{
    public class BravodexBox3DResult : BravodexResult
    {
        /// <summary>
        /// Used only by Import, which sets every field from JSON. setup is not called, so Warnings
        /// and Components come only from the stored data.
        /// </summary>
        private BravodexBox3DResult()
        {
        }

        /// <summary>
        /// setup runs before CopyTo, so the defaults it writes do not overwrite what CopyTo copies.
        /// The point list is stored both on this object and on mr.
        /// </summary>
        public BravodexBox3DResult(BravodexResult mr, bool addDeviceSize = false, List<PointOfInterest> pointsOfInterest = null)
        {
            setup();
            mr.CopyTo(this);
            PointsOfInterest2 = pointsOfInterest;
            mr.PointsOfInterest2 = pointsOfInterest;

            if (pointsOfInterest != null)
            {
                // Any non-null list takes this path, whatever its length; singleMeasurementWithPOI
                // falls back to a length-only result when there are fewer than three points.
                Components = singleMeasurementWithPOI(mr, addDeviceSize);
            }else Components = singleMeasurement(mr, addDeviceSize);

            Value = computeVolume(Components);
        }

        /// <summary>
        /// With an empty list the loop does not run, so Components stays the zero array from setup
        /// and Value stays 0.
        /// </summary>
        public BravodexBox3DResult(List<BravodexResult> listMR, bool addDeviceSize = false)
        {
            setup();

            List<double[]> allMeasurement = new List<double[]>();
            double[] average = new double[0x3];

            foreach (var vResult in listMR)
            {
                // Device2 and IsRefined are replaced on each pass, before that result is measured.
                // This way the device-size helpers use the current result's device, and the last
                // result's values remain at the end.
                Device2 = vResult.Device2;
                IsRefined = vResult.IsRefined;
                // Warnings are merged across results: the flag is ORed and each warning kind is
                // added only once.
                FlagWarning |= vResult.FlagWarning;
                foreach (BravodexWarnings v in vResult.Warnings)
                {
                    if (!Warnings.Contains(v))
                        Warnings.Add(v);
                }

                double[] obj;
                // The POI path is chosen per result, and only when it has at least three points of
                // interest; a null list counts as zero.
                if ((vResult.PointsOfInterest2?.Count ?? 0) >= 3)
                {
                    obj = singleMeasurementWithPOI(vResult, addDeviceSize);
                }
                else
                {
                    obj = singleMeasurement(vResult, addDeviceSize);
                }
                allMeasurement.Add(obj);
                average[0] += obj[0];
                average[0x1] += obj[0x1];
                average[0x2] += obj[0x2];
            }


            if (allMeasurement.Count > 0)
            {
                average[0x0] = average[0x0] / allMeasurement.Count;
                average[0x1] = average[0x1] / allMeasurement.Count;
                average[0x2] = average[0x2] / allMeasurement.Count;

                // Each tolerance is the average dimension times a factor read from embedded
                // resources. When that product falls below a minimum, a separate stored value
                // replaces it, so very small boxes still get a usable tolerance.
                double limitLength = average[0x0] * EmbeddedResources.ReadDouble(61415);
                if (limitLength < EmbeddedResources.ReadDouble(61423)) limitLength = EmbeddedResources.ReadDouble(61431);

                double limitWidth = average[0x1] * EmbeddedResources.ReadDouble(61443);
                if (limitWidth < EmbeddedResources.ReadDouble(61451)) limitWidth = EmbeddedResources.ReadDouble(61459);

                double limitHeight = average[0x2] * EmbeddedResources.ReadDouble(61471);
                if (limitHeight < EmbeddedResources.ReadDouble(61479)) limitHeight = EmbeddedResources.ReadDouble(61487);


                // For example, lengths 1.0, 1.2 and 1.1 average 1.1. Each deviation is 0.1 at
                // most, and BAD_CONSISTENCY is raised only if one exceeds limitLength. Any single
                // dimension out of range flags the whole set.
                foreach (var v in allMeasurement)
                {
                    double dLength = Math.Abs(v[0x0] - average[0x0]);
                    double dWidth = Math.Abs(v[0x1] - average[0x1]);

                    double dHeight = Math.Abs(v[0x2] - average[0x2]);



                    if (dLength > limitLength || dWidth > limitWidth || dHeight > limitHeight)
                    {
                        FlagWarning = (true);
                        if (!Warnings.Contains(BravodexWarnings.BAD_CONSISTENCY))
                            Warnings.Add(BravodexWarnings.BAD_CONSISTENCY);
                    }
                }


                // The averaged dimensions, not any single measurement, become the reported
                // components and volume.
                Value = computeVolume(average);
                Components = (average);
            }
        }


        /// <summary>
        /// The volume as the absolute product of the three components, so it is 0 whenever any
        /// dimension is 0.
        /// </summary>
        public double Value { get; private set; }

        public double Volume => Value;
        public double[] Components { get; private set; }

        /// <summary>
        /// The key names are the same ones Export writes, so an exported string re-imports into the
        /// same fields. Several keys map to fields with different names, such as IsHorizontal to
        /// IsRefined and DebugSpacer to Duration. A missing key or a value of the wrong type makes
        /// the cast or the parse throw.
        /// </summary>
        public static BravodexBox3DResult Import(string json, string uuid)
        {
            BravodexBox3DResult mr = new BravodexBox3DResult();
            JObject loadData = BravodexResult.DecryptToJObject(json, uuid);

            mr.Stationary = (bool) loadData["Stationary"];

            // The status is parsed by name with case ignored, matching Export's ToString output.
            mr.MeasurementStatus = (StatusFlag) Enum.Parse(typeof(StatusFlag), loadData["MeasurementStatus"].ToString(), true);

            mr.Timestamp = (double) loadData["Timestamp"];
            mr.MovementTime = (double) loadData["MovementTime"];
            mr.MaxStepTime = (double) loadData["MaxStepTime"];
            mr.NumSteps = (int) loadData["NumSteps"];
            mr.FlagWarning = (bool) loadData["FlagWarning"];
            // Lists and arrays are stored as JSON text inside string values, so each is read back
            // with ToString and then deserialized a second time.
            mr.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(loadData["Warnings"].ToString());
            mr.Orientation = (int) loadData["Orientation"];
            mr.SmoothCheck = (int) loadData["SmoothCheck"];
            mr.TimesFL = JsonConvert.DeserializeObject<double[]>(loadData["TimesFL"].ToString());
            mr.TimesPL = JsonConvert.DeserializeObject<double[]>(loadData["TimesPL"].ToString());
            mr.InterpCnt = JsonConvert.DeserializeObject<int[]>(loadData["InterpCnt"].ToString());
            mr.IsRefined = (bool) loadData["IsHorizontal"];

            try
            {
                // If the point list cannot be deserialized directly, FillPointsFromJson parses the
                // same text into Points2 instead.
                mr.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(loadData["GyroValues"].ToString());
            }
            catch (Exception)
            {
                BravodexResult.FillPointsFromJson(mr.Points2, loadData["GyroValues"].ToString());
            }

            mr.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(loadData["PositionStatusArray"].ToString());
            mr.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(loadData["PositionArray"].ToString());
            mr.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(loadData["UserMovementArray"].ToString());
            mr.Baseline = JsonConvert.DeserializeObject<double[]>(loadData["InterpPosition"].ToString());
            mr.Envelope = JsonConvert.DeserializeObject<double[]>(loadData["InterpTimes"].ToString());
            mr.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(loadData["PointsOfInterest"].ToString());
            mr.Device2 = JsonConvert.DeserializeObject<DeviceModel>(loadData["DeviceModel"].ToString());
            mr.Duration = (double) loadData["DebugSpacer"];


            // Value and Components are read as stored, not recomputed from the traces.
            mr.Value = (double) loadData["Value"];
            mr.Components = JsonConvert.DeserializeObject<double[]>(loadData["Components"].ToString());


            return mr;
        }


        public string Export(string uuid)
        {
            // Arrays and lists are serialized to strings before they go into the object, and the
            // whole object is passed with uuid to EncryptToJObject. Import reverses this by
            // calling DecryptToJObject with the same uuid.
            JObject saveData = BravodexResult.EncryptToJObject(new JObject
            {
                ["Stationary"] = Stationary,
                ["MeasurementStatus"] = MeasurementStatus.ToString(),
                ["Timestamp"] = Timestamp,
                ["MovementTime"] = MovementTime,
                ["MaxStepTime"] = MaxStepTime,
                ["NumSteps"] = NumSteps,
                ["FlagWarning"] = FlagWarning,
                ["Warnings"] = JsonConvert.SerializeObject(Warnings),
                ["Orientation"] = Orientation,
                ["SmoothCheck"] = SmoothCheck,
                ["TimesFL"] = JsonConvert.SerializeObject(TimesFL),
                ["TimesPL"] = JsonConvert.SerializeObject(TimesPL),
                ["InterpCnt"] = JsonConvert.SerializeObject(InterpCnt),
                ["IsHorizontal"] = IsRefined,
                ["GyroValues"] = JsonConvert.SerializeObject(Points2),
                ["PositionStatusArray"] = JsonConvert.SerializeObject(AccelTraces),
                ["PositionArray"] = JsonConvert.SerializeObject(GyroTraces),
                ["UserMovementArray"] = JsonConvert.SerializeObject(MagTraces),
                ["InterpPosition"] = JsonConvert.SerializeObject(Baseline),
                ["InterpTimes"] = JsonConvert.SerializeObject(Envelope),
                ["PointsOfInterest"] = JsonConvert.SerializeObject(PointsOfInterest2),
                ["DeviceModel"] = JsonConvert.SerializeObject(Device2),
                ["DebugSpacer"] = Duration,

                ["Value"] = Value,
                ["Components"] = JsonConvert.SerializeObject(Components)
            }, uuid);

            return saveData.ToString();
        }

        /// <summary>
        /// Rejects a result whose size is beyond a stored limit, or whose implied speed (size
        /// divided by MovementTime) is beyond another stored limit. With zero size and zero time
        /// the speed is NaN and counts as silly. A positive size over zero time gives infinity,
        /// which exceeds any finite limit.
        /// </summary>
        public bool IsSilly()
        {
            double magitudeOfComponents = AttitudeMath.Norm(Components);
            if (magitudeOfComponents > EmbeddedResources.ReadDouble(61039))
            {
                return true;
            }

            double metersPerSec = magitudeOfComponents / MovementTime;

            if (double.IsNaN(metersPerSec) || metersPerSec > EmbeddedResources.ReadDouble(61051))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// When IsRefined is false, the device's length and width are swapped for the box's length
        /// and width.
        /// </summary>
        private double usedDeviceLength()
        {
            if (IsRefined) return Device2.Length;
            else return Device2.Width;
        }

        private double usedDeviceWidth()
        {
            if (IsRefined) return Device2.Width;
            else return Device2.Length;
        }

        private double computeVolume(double[] components)
        {
            return Math.Abs(components[0x0] * components[0x1] * components[0x2]);
        }

        /// <summary>
        /// Picks base and height points from GyroTraces according to how many traces there are. The
        /// length is the part of a base point along a reference trace, found with ProjectOnto. The
        /// width is what is left after subtracting that part. The height is the last point
        /// projected onto the cross product of the two base directions. With no traces all three
        /// components stay 0.
        /// </summary>
        private double[] singleMeasurement(BravodexResult vResult, bool addDeviceSize = false)
        {
            double[] components = new double[0x3];

            // With more than three traces, the loop moves flat_checkpoint forward from index 3
            // while each trace stays within a tolerance of the plane of trace 0 and the previous
            // trace. The first trace that leaves it ends the search, and the trace before it
            // becomes point3.
            if (vResult.GyroTraces.Count > 0x3)
            {
                bool checkFlat = true;
                int flat_checkpoint = 0x3;
                int lastIndex = (vResult.GyroTraces.Count - 0x1);

                while (checkFlat && flat_checkpoint <= lastIndex)
                {
                    double[] b = AttitudeMath.ComplexProduct(
                        AttitudeMath.Normalize(vResult.GyroTraces[0x0]),
                        AttitudeMath.Normalize(vResult.GyroTraces[flat_checkpoint - 0x1]));

                    double magitudeOfDiff = AttitudeMath.Norm(AttitudeMath.ProjectOnto(vResult.GyroTraces[flat_checkpoint], b));

                    // The tolerance scales with the previous trace's norm but never drops below a
                    // stored floor, so traces near the origin are not judged against a near-zero
                    // limit.
                    double magitudeOfPreviousDiff = AttitudeMath.Norm(vResult.GyroTraces[flat_checkpoint - 0x1]) * EmbeddedResources.ReadDouble(61111);

                    if (magitudeOfPreviousDiff < EmbeddedResources.ReadDouble(61119))
                    {
                        magitudeOfPreviousDiff = EmbeddedResources.ReadDouble(61127);
                    }

                    if (magitudeOfDiff > magitudeOfPreviousDiff)
                    {
                        checkFlat = false;
                    }

                    if (checkFlat)
                    {
                        flat_checkpoint += 0x1;
                    }
                }

                // If no trace breaks flatness, flat_checkpoint ends at Count. For example, with 6
                // traces point3 is GyroTraces[5], which is also heightPoint.
                double[] point3 = vResult.GyroTraces[flat_checkpoint - 0x1];
                double[] point2 = vResult.GyroTraces[0x1];

                double[] point1 = AttitudeMath.ProjectOnto(point3, point2);

                double[] threePointsCross = AttitudeMath.SubtractVectors(point3, point1);

                components[0x0] = AttitudeMath.Norm(point1);
                components[0x1] = AttitudeMath.Norm(threePointsCross);

                double[] heightPoint = vResult.GyroTraces[vResult.GyroTraces.Count - 0x1];

                double[] point1and2Cross = AttitudeMath.ComplexProduct(AttitudeMath.Normalize(point3), AttitudeMath.Normalize(point2));

                double[] heightCross = AttitudeMath.ProjectOnto(heightPoint, point1and2Cross);

                components[0x2] = AttitudeMath.Norm(heightCross);
            }
            else if (vResult.GyroTraces.Count == 0x3)
            {
                double[] point1 = vResult.GyroTraces[0x0];
                double[] point2 = vResult.GyroTraces[0x1];

                double[] threePointsCross = AttitudeMath.ProjectOnto(point1, point2);

                double[] secondPointToCross = AttitudeMath.SubtractVectors(point1, threePointsCross);

                components[0x0] = AttitudeMath.Norm(threePointsCross);
                components[0x1] = AttitudeMath.Norm(secondPointToCross);


                double[] heightPoint = vResult.GyroTraces[0x2];

                double[] point1and2Cross = AttitudeMath.ComplexProduct(AttitudeMath.Normalize(point1), AttitudeMath.Normalize(point2));

                double[] heightCross = AttitudeMath.ProjectOnto(heightPoint, point1and2Cross);

                components[0x2] = AttitudeMath.Norm(heightCross);
            }
            else if (vResult.GyroTraces.Count == 0x2)
            {
                double[] point2 = vResult.GyroTraces[0x0];
                double[] point1 = vResult.GyroTraces[0x1];

                double[] threePointsCross = AttitudeMath.ProjectOnto(point1, point2);

                double[] secondPointToCross = AttitudeMath.SubtractVectors(point1, threePointsCross);

                components[0x0] = AttitudeMath.Norm(threePointsCross);
                components[0x1] = AttitudeMath.Norm(secondPointToCross);
            }
            else if (vResult.GyroTraces.Count == 0x1)
            {
                components[0x0] = AttitudeMath.Norm(vResult.GyroTraces[0x0]);
            }


            // Math.Sign keeps a zero dimension at zero, so device size is added only to dimensions
            // that were measured. For example, a length of 0.5 and a device length of 0.15 gives
            // 0.65.
            if (addDeviceSize)
            {
                components[0x0] += Math.Sign(components[0x0]) * usedDeviceLength();
                components[0x1] += Math.Sign(components[0x1]) * usedDeviceWidth();
            }

            return components;
        }

        /// <summary>
        /// Uses the StepNumber of points of interest as indexes into GyroTraces. Point 1 sets the
        /// length. With four or more points, point 2 sets the width, and the last trace projected
        /// onto the base cross product sets the height. With exactly three, the last trace sets the
        /// width and the height stays 0. Otherwise only the last trace's norm is used, as the
        /// length.
        /// </summary>
        private double[] singleMeasurementWithPOI(BravodexResult vResult, bool addDeviceSize = false)
        {
            double[] components = new double[0x3];

            if (vResult.GyroTraces.Count >= 0x3 && vResult.PointsOfInterest2.Count >= 0x4)
            {
                double[] point1 = vResult.GyroTraces[vResult.PointsOfInterest2[0x1].StepNumber];

                components[0x0] = AttitudeMath.Norm(point1);

                double[] point3 = vResult.GyroTraces[vResult.PointsOfInterest2[0x2].StepNumber];

                double[] point3OnLength = AttitudeMath.ProjectOnto(point3, point1);

                double[] widthVector = AttitudeMath.SubtractVectors(point3, point3OnLength);

                components[0x1] = AttitudeMath.Norm(widthVector);

                // The base vectors are not normalized here, unlike singleMeasurement, so baseCross
                // carries their magnitudes into the projection.
                double[] baseCross = AttitudeMath.ComplexProduct(point1, widthVector);

                double[] heightCross = AttitudeMath.ProjectOnto(vResult.GyroTraces[vResult.GyroTraces.Count - 0x1], baseCross);

                components[0x2] = AttitudeMath.Norm(heightCross);
            }
            else if (vResult.GyroTraces.Count >= 0x3 && vResult.PointsOfInterest2.Count >= 0x3)
            {
                double[] point1 = vResult.GyroTraces[vResult.PointsOfInterest2[0x1].StepNumber];

                components[0x0] = AttitudeMath.Norm(point1);

                double[] lastPoint = vResult.GyroTraces[vResult.GyroTraces.Count - 0x1];

                double[] lastPointOnLength = AttitudeMath.ProjectOnto(lastPoint, point1);

                double[] widthVector = AttitudeMath.SubtractVectors(lastPoint, lastPointOnLength);

                components[0x1] = AttitudeMath.Norm(widthVector);
            }
            else if (vResult.GyroTraces.Count > 0x0)
            {
                components[0x0] = AttitudeMath.Norm(vResult.GyroTraces[vResult.GyroTraces.Count - 0x1]);
            }

            if (addDeviceSize)
            {
                components[0x0] += Math.Sign(components[0x0]) * usedDeviceLength();
                components[0x1] += Math.Sign(components[0x1]) * usedDeviceWidth();
            }

            return components;
        }

        /// <summary>
        /// Resets the computed and warning state that both public constructors build on.
        /// </summary>
        private void setup()
        {
            Value = 0.0;
            Components = new double[0x3];

            FlagWarning = false;
            Warnings = new List<BravodexWarnings>();
        }
    }
}
