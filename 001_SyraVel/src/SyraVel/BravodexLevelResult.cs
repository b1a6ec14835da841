/*
 * Computes a level measurement (a height difference, a sideways offset and an angle) from recorded
 * quaternion traces, and round-trips it through encrypted JSON. The single-result constructor
 * copies a base result and builds two reference quaternions from Baseline and the device
 * correction. It then projects the last gyro trace entry onto each reference and takes signs from
 * dot products. The list constructor runs that constructor once per run, averages the three
 * values, and raises the Misc warning when a run strays too far from the mean. Import and Export
 * map the same JSON keys both ways through DecryptToJObject and EncryptToJObject with a uuid.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Collections.Generic;
using System.Linq;

using App;

namespace SyraVel
{
    public class BravodexLevelResult : BravodexResult
    {

        internal const double DefaultLimit = 20;

        // ------
        // Getters/Setters
        // ------

        private double _totalDistance;
        /// <summary>
        /// Private and never set by either constructor, so it stays 0 unless Import fills it;
        /// Export and IsSilly are its only readers.
        /// </summary>
        private double TotalDistance
        {
            get
            {
                return _totalDistance;
            }
            set
            {
                _totalDistance = value;
            }
        }
        private double _heightDiff;
        public double HeightDiff
        {
            get
            {
                return _heightDiff;
            }
            private set
            {
                _heightDiff = value;
            }
        }
        private double _sideways;
        public double Sideways
        {
            get
            {
                return _sideways;
            }
            private set
            {
                _sideways = value;
            }
        }

        private double _angle;
        public double Angle
        {
            get
            {
                return _angle;
            }
            private set
            {
                _angle = value;
            }
        }
        private double[] _components;
        /// <summary>
        /// Holds the projection of the last gyro quaternion onto the height reference; it starts as
        /// three zeros and is replaced only when more than 3 traces exist.
        /// </summary>
        public double[] Components
        {
            get
            {
                return _components;
            }
            private set
            {
                _components = value;
            }
        }
        private double[] _sideComponents;

        /// <summary>
        /// InitLevelResultVariables does not set this, so it stays null unless the trace count
        /// exceeds 3 or Import fills it, and Export then serializes null.
        /// </summary>
        internal double[] SideComponents
        {
            get
            {
                return _sideComponents;
            }
            private set
            {
                _sideComponents = value;
            }
        }


        private BravodexLevelResult()
        {
            // NOTE: Used when importing an MR.
            InitLevelResultVariables();
        }

        public BravodexLevelResult(BravodexResult mr)
        {

            // Defaults are set before CopyTo, so whatever CopyTo copies overwrites them rather
            // than being reset by them.
            InitLevelResultVariables();
            mr.CopyTo(this);

            // The height reference starts as a zero array with one element set, with size, index
            // and value all read from EmbeddedResources. It is then taken relative to Baseline and
            // then to Device2.ImuBFCorrectQ, where a non-zero resource int means true. Baseline
            // and Device2 are read from this object, so they depend on CopyTo having filled them.
            double[] heightAxis = new double[EmbeddedResources.ReadInt(58615)];
            heightAxis[EmbeddedResources.ReadInt(58619)] = EmbeddedResources.ReadDouble(58623);
            var BF1 = AttitudeMath.QuaternionRelative(AttitudeMath.QuaternionRelative(heightAxis, Baseline, EmbeddedResources.ReadInt(58631) != 0), Device2.ImuBFCorrectQ, EmbeddedResources.ReadInt(58635) != 0);

            // Built the same way as the height reference, giving BF2, against which the sideways
            // offset is measured.
            double[] sideAxis = new double[EmbeddedResources.ReadInt(58639)];
            sideAxis[EmbeddedResources.ReadInt(58643)] = EmbeddedResources.ReadDouble(58647);
            var BF2 = AttitudeMath.QuaternionRelative(AttitudeMath.QuaternionRelative(sideAxis, Baseline, EmbeddedResources.ReadInt(58655) != 0), Device2.ImuBFCorrectQ, EmbeddedResources.ReadInt(58659) != 0);


            // SmoothCheck below 95 raises the Misc warning, but only for devices whose
            // FlagBravodexONE is false; FlagWarning is set too so later code can tell a warning
            // happened.
            if (SmoothCheck < 95)
            {
                if (!mr.Device2.FlagBravodexONE)
                {
                    FlagWarning = true; // So we know we've had warnings
                    if (!Warnings.Contains(BravodexWarnings.Misc))
                    {
                        Warnings.Add(BravodexWarnings.Misc);
                    }
                }
            }


            // NOTE: Because of the current way we're calculating heights and movement, if we didn't collect more than 3 points, things blow up.
            // --> i.e. if you are perfectly still, you don't really move, so we only have 2 points, which means things blow up.
            if (mr.GyroTraces.Count > 3)
            {
                // Compute Level
                var lastQ = mr.GyroTraces[mr.GyroTraces.Count - 1];

                // The norm of this projection is the unsigned height; its sign comes from the dot
                // product below.
                var d = AttitudeMath.ProjectOnto(lastQ, BF1);

                this.Components = d;

                this.HeightDiff = AttitudeMath.Norm(d);

                double dot = AttitudeMath.DotQuaternion(AttitudeMath.Normalize(BF1), AttitudeMath.Normalize(lastQ));
                // A non-negative dot makes the height negative: a dot of 0.3 turns a norm of 2
                // into -2, while a dot of -0.3 keeps +2. Sideways is instead negated on a negative
                // dot.
                if (dot >= 0)
                {
                    HeightDiff = -HeightDiff;
                }

                var s = AttitudeMath.ProjectOnto(lastQ, BF2);
                Sideways = AttitudeMath.Norm(s);

                // As for height, the dot is taken against lastQ. It feeds both the angle in degrees
                // and the sign of Sideways, so a dot of 0 gives 90 degrees and a positive offset.
                dot = AttitudeMath.DotQuaternion(AttitudeMath.Normalize(BF2), AttitudeMath.Normalize(lastQ));
                // Converts the dot of the two normalized quaternions to degrees: a dot of 1 gives
                // 0, 0.5 gives 60 and -1 gives 180.
                Angle = System.Math.Acos(dot) * 180 / System.Math.PI;

                if (dot < 0)
                {
                    Sideways = -Sideways;
                }

                SideComponents = s;
            }
        }

        public BravodexLevelResult(List<BravodexResult> listMR)
        {

            InitLevelResultVariables();

            List<double> heightDiffs = new List<double>();
            List<double> sidewayDiffs = new List<double>();
            List<double> angles = new List<double>();

            double sumHD = 0;
            double sumSW = 0;
            double sumAN = 0;

            // Device2 and IsRefined are overwritten on each pass, so the last run's values remain.
            // FlagWarning is OR-ed and warnings are merged without duplicates.
            foreach (BravodexResult mr in listMR)
            {
                Device2 = mr.Device2;
                IsRefined = mr.IsRefined;

                FlagWarning |= mr.FlagWarning;
                foreach (BravodexWarnings mw in mr.Warnings)
                {
                    if (!Warnings.Contains(mw))
                        Warnings.Add(mw);
                }

                // Each run goes through the single-result constructor. Any warning that
                // constructor adds stays on mlr; only mr.Warnings is merged into this object.
                BravodexLevelResult mlr = new BravodexLevelResult(mr);

                heightDiffs.Add(mlr.HeightDiff);
                sumHD += mlr.HeightDiff;

                sidewayDiffs.Add(mlr.Sideways);
                sumSW += mlr.Sideways;

                angles.Add(mlr.Angle);
                sumAN += mlr.Angle;
            }

            // With no runs, HeightDiff, Sideways and Angle stay at the zeros set at start
            // and no spread check is done.
            if (heightDiffs.Count > 0)
            {
                // All three lists get one entry per run, so they share a count and each mean
                // divides by the number of runs.
                HeightDiff = sumHD / heightDiffs.Count;
                Sideways = sumSW / sidewayDiffs.Count;
                Angle = sumAN / angles.Count;

                // The tolerance is the mean height scaled by a resource factor, raised to a
                // resource floor when the product falls below a resource minimum.
                double thresh = HeightDiff * EmbeddedResources.ReadDouble(58747);
                if (thresh < EmbeddedResources.ReadDouble(58755))
                {
                    thresh = EmbeddedResources.ReadDouble(58763);
                }

                // Warning flags?
                foreach (double h in heightDiffs)
                {
                    if (Math.Abs(HeightDiff - h) > thresh)
                    {
                        FlagWarning = true;
                        if (!Warnings.Contains(BravodexWarnings.Misc))
                        {
                            Warnings.Add(BravodexWarnings.Misc);
                        }
                    }
                }
                foreach (double s in sidewayDiffs)
                {
                    if (Math.Abs(Sideways - s) > thresh)
                    {
                        FlagWarning = true;
                        if (!Warnings.Contains(BravodexWarnings.Misc))
                        {
                            Warnings.Add(BravodexWarnings.Misc);
                        }
                    }
                }

            }
        }


        /// <summary>
        /// The JSON keys differ from the property names: IsOverflow feeds IsRefined, AppVER feeds
        /// Duration, RawQuats, BFQuats and RFQuats feed the three trace lists, and ImuBFCorrectQ
        /// and ImuRFCorrectQ feed Baseline and Envelope. Export uses the same mapping, so a renamed
        /// key on one side breaks the round trip. The explicit casts throw on a missing or mistyped
        /// key.
        /// </summary>
        public static BravodexLevelResult Import(string json, string uuid)
        {
            BravodexLevelResult mr = new BravodexLevelResult();

            var jobj = BravodexResult.DecryptToJObject(json, uuid);

            mr.Stationary = (bool)jobj["FlagStationary"];
            // The third Enum.Parse argument is ignoreCase, and it is taken from a resource int.
            mr.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), jobj["Status"].ToString(), EmbeddedResources.ReadInt(58551) != 0);
            mr.Timestamp = (double)jobj["Timestamp"];
            mr.MovementTime = (double)jobj["MovementTime"];
            mr.MaxStepTime = (double)jobj["MaxStepTime"];
            mr.NumSteps = (int)jobj["NumSteps"];
            mr.FlagWarning = (bool)jobj["FlagWarning"];
            // Export stores lists and arrays as JSON text inside string values, so each is read
            // back by taking the token's string and deserializing it.
            mr.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(jobj["Warnings"].ToString());
            mr.Orientation = (int)jobj["Orientation"];
            mr.SmoothCheck = (int)jobj["SmoothCheck"];

            mr.TimesFL = JsonConvert.DeserializeObject<double[]>(jobj["TimesFL"].ToString());
            mr.TimesPL = JsonConvert.DeserializeObject<double[]>(jobj["TimesPL"].ToString());
            mr.InterpCnt = JsonConvert.DeserializeObject<int[]>(jobj["InterpCnt"].ToString());

            mr.IsRefined = (bool)jobj["IsOverflow"];

            try
            {
                // If LinMotion does not parse as a list of BravodexPoint, FillPointsFromJson is
                // handed the current Points2 and the raw text instead.
                mr.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(jobj["LinMotion"].ToString());
            }
            catch (Exception)
            {
                FillPointsFromJson(mr.Points2, jobj["LinMotion"].ToString());
            }


            mr.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(jobj["RawQuats"].ToString());
            mr.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(jobj["BFQuats"].ToString());
            mr.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(jobj["RFQuats"].ToString());

            mr.Baseline = JsonConvert.DeserializeObject<double[]>(jobj["ImuBFCorrectQ"].ToString());
            mr.Envelope = JsonConvert.DeserializeObject<double[]>(jobj["ImuRFCorrectQ"].ToString());

            mr.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(jobj["PointsOfInterest"].ToString());


            mr.Device2 = JsonConvert.DeserializeObject<DeviceModel>(jobj["DeviceModel"].ToString());

            // Duration is stored under the AppVER key, matching Export.
            mr.Duration = (double)jobj["AppVER"];


            mr.TotalDistance = (double)jobj["TotalDistance"];

            mr.HeightDiff = (double)jobj["HeightDiff"];
            mr.Sideways = (double)jobj["Sideways"];
            mr.Angle = (double)jobj["Angle"];

            mr.Components = JsonConvert.DeserializeObject<double[]>(jobj["Components"].ToString());
            mr.SideComponents = JsonConvert.DeserializeObject<double[]>(jobj["SideComponents"].ToString());

            return mr;
        }

        public string Export(string uuid)
        {
            var jobj = new JObject()
            {
                ["FlagStationary"] = Stationary,
                ["Status"] = MeasurementStatus.ToString(),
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
                ["IsOverflow"] = IsRefined,
                ["LinMotion"] = JsonConvert.SerializeObject(Points2),
                ["RawQuats"] = JsonConvert.SerializeObject(AccelTraces),
                ["BFQuats"] = JsonConvert.SerializeObject(GyroTraces),
                ["RFQuats"] = JsonConvert.SerializeObject(MagTraces),
                ["ImuBFCorrectQ"] = JsonConvert.SerializeObject(Baseline),
                ["ImuRFCorrectQ"] = JsonConvert.SerializeObject(Envelope),
                ["PointsOfInterest"] = JsonConvert.SerializeObject(PointsOfInterest2),
                ["DeviceModel"] = JsonConvert.SerializeObject(Device2),
                ["AppVER"] = Duration,

                ["TotalDistance"] = TotalDistance,
                ["HeightDiff"] = HeightDiff,
                ["Sideways"] = Sideways,
                ["Angle"] = Angle,
                ["Components"] = JsonConvert.SerializeObject(Components),
                ["SideComponents"] = JsonConvert.SerializeObject(SideComponents),
            };

            // The encrypted object is returned as text; Import reads that text back with the same
            // uuid.
            return BravodexResult.EncryptToJObject(jobj, uuid).ToString();
        }

        /// <summary>
        /// Senses whether the data collected is "silly" or not.
        /// </summary>
        /// <returns>True if very speedy, False otherwise.</returns>
        public bool IsSilly()
        {
            // Reports true for a distance over 2. Otherwise it reports true when speed exceeds 5.
            // For example, distance 1 over time 0.1 gives 10, which is true; distance 1 over time
            // 0 gives infinity, which is true; and 0 over 0 gives NaN, which also counts as true.
            if (TotalDistance > 2)
            {
                return true;
            }
            else
            {
                double speedy = (TotalDistance / MovementTime);

                if (double.IsNaN(speedy) || speedy > 5)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Called first by every constructor. Components gets three zeros and Warnings a fresh
        /// list, so warning checks never act on null; SideComponents is left untouched.
        /// </summary>
        private void InitLevelResultVariables()
        {
            HeightDiff = 0;
            Sideways = 0;
            Angle = 0;
            Components = new double[3];
            FlagWarning = false;
            Warnings = new List<BravodexWarnings>();
        }
    }
}
