/*
 * Builds a digital-level result from one or more base measurement results by deriving a flat and a
 * notch horizon angle from one gyro trace entry. The single-result constructor copies the base
 * data and computes both angles. The list constructor averages the angles across results, merges
 * their warnings and flags instability when any sample strays too far from the mean. Both
 * constructors reset state through PrepareVariables first. Import and Export convert the full
 * record to and from encrypted JSON through base-class helpers using the same set of keys, so a
 * field added to one must be added to the other.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using App;

namespace SyraVel
{
    public class BravodexDigitalLevelResult : BravodexResult
    {
        #region Private Variables

        /// <summary>
        /// Computed by the constructors or read back by Import; stays 0 when no angle could be
        /// derived.
        /// </summary>
        private double flatHorizonAngle;
        private double notchHorizonAngle;
        /// <summary>
        /// Holds the selected gyro trace entry, or the three-element zero array set in
        /// PrepareVariables when none was selected.
        /// </summary>
        private double[] components;
        #endregion

        #region Private Constructor
        /// <summary>
        /// Used only by Import, which fills every field from JSON and so skips PrepareVariables.
        /// </summary>
        private BravodexDigitalLevelResult()
        {
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Defaults are set before CopyTo, so any value CopyTo writes replaces them; the angles are
        /// then computed from the source result rather than copied.
        /// </summary>
        public BravodexDigitalLevelResult(BravodexResult mr)
        {
            // Defaults
            PrepareVariables();

            // Gather other data
            mr.CopyTo(this);
            
            // Compute the flat and notch angles
            flatHorizonAngle = ComputeFlatHorizonAngle(mr);
            notchHorizonAngle = ComputeNotchHorizonAngle(mr);
            
            // Get the important component
            if( mr.GyroTraces.Count > EmbeddedResources.ReadInt(59483) ) {
                // Components is taken only when the trace count exceeds the threshold; otherwise
                // the zero array from PrepareVariables remains.
                components = mr.GyroTraces[mr.GyroTraces.Count - EmbeddedResources.ReadInt(59487)];
            }
        }

        /// <summary>
        /// Components is never set here, so it keeps the zero array from PrepareVariables.
        /// </summary>
        public BravodexDigitalLevelResult(List<BravodexResult> listMR)
        {
            // Defaults
            PrepareVariables();
            
            // Average the flat and notch angles to "get" the result
            List<double> FlatAngles = new List<double>();
            double FlatSum = 0;
            List<double> NotchAngles = new List<double>();
            double NotchSum = 0;
            foreach( BravodexResult mr in listMR )
            {
                // These are overwritten on every pass, so the last result in the list decides
                // Device2 and IsRefined, while FlagWarning is ORed so one true input keeps it
                // true.
                Device2 = mr.Device2;
                IsRefined = mr.IsRefined;
                FlagWarning |= mr.FlagWarning;
                foreach( BravodexWarnings mw in mr.Warnings )
                {
                    // Builds a union of all input warnings in first-seen order, skipping
                    // duplicates.
                    if( !Warnings.Contains(mw) ) {
                        switch( mw )
                        {
                            default:
                                Warnings.Add(mw);
                                break;
                        }
                    }
                }
                double fha = ComputeFlatHorizonAngle(mr);
                double nha = ComputeNotchHorizonAngle(mr);

                FlatAngles.Add(fha);
                FlatSum += fha;

                NotchAngles.Add(nha);
                NotchSum += nha;
            }

            // Assume we had some samples - average them
            if( FlatAngles.Count > 0 ) {
                // Plain means; with an empty list this block is skipped and both angles stay 0
                // with no warnings.
                flatHorizonAngle = FlatSum / FlatAngles.Count;
                notchHorizonAngle = NotchSum / NotchAngles.Count;

                // Add a check if all angles agree to some level of accuracy
                double accuracy = flatHorizonAngle * 0.025; // 2.5% differential is acceptable
                // Tolerance scales with the mean but has a floor, for example a mean of 10 gives
                // 0.25, while a mean of 2 gives 0.05, which is raised to 0.1.
                if( accuracy < 0.1 ) {
                    accuracy = 0.1;                         // But not in cases where the flat angle is low
                }
                // Notch tolerance is tighter: a mean of 30 gives 0.15, and a mean of 10 gives
                // 0.05, which is raised to the same 0.1 floor.
                double notch_accuracy = notchHorizonAngle * 0.005; // 0.5%
                if( notch_accuracy < 0.1 ) {
                    notch_accuracy = 0.1;
                }

                // One sample outside tolerance is enough to set the flag; the Contains check keeps
                // MeasurementUnstable from being added twice across both loops.
                foreach( double fa in FlatAngles ) {
                    if( Math.Abs(flatHorizonAngle - fa) > accuracy ) {
                        FlagWarning = true;
                        if( !Warnings.Contains(BravodexWarnings.MeasurementUnstable) ) {
                            Warnings.Add(BravodexWarnings.MeasurementUnstable);
                        }
                    }
                }

                foreach( double fa in NotchAngles ) {
                    if( Math.Abs(notchHorizonAngle - fa) > notch_accuracy ) {
                        FlagWarning = true;
                        if( !Warnings.Contains(BravodexWarnings.MeasurementUnstable) ) {
                            Warnings.Add(BravodexWarnings.MeasurementUnstable);
                        }
                    }
                }
            }
        }
        #endregion

        #region Constructor accessors
        public double FlatHorizonAngle
        {
            get { return flatHorizonAngle; }
            private set { flatHorizonAngle = value; }
        }
        
        public double NotchHorizonAngle
        {
            get { return notchHorizonAngle; }
            private set { notchHorizonAngle = value; }
        }

        /// <summary>
        /// The getter returns the array itself, so writes into it change this result.
        /// </summary>
        public double[] Components
        {
            get {
                return components;
            }
            private set {
                components = value;
            }
        }
        #endregion

        #region Import/Export
        /// <summary>
        /// Reads back what Export writes; the angles and Components come from stored values and are
        /// not recomputed from the traces.
        /// </summary>
        public static BravodexDigitalLevelResult Import(string json, string uuid)
        {
            BravodexDigitalLevelResult mdlr = new BravodexDigitalLevelResult();
            
            // Set all the normal DL attributes
            JObject jo = BravodexResult.DecryptToJObject(json, uuid);
            mdlr.Stationary = (bool)jo[EmbeddedStrings.ReadString(1630)];
            mdlr.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), ((string)jo[EmbeddedStrings.ReadString(1651)].ToString()), false);
            mdlr.Timestamp = (double)jo[EmbeddedStrings.ReadString(1686)];
            mdlr.MovementTime = (double)jo[EmbeddedStrings.ReadString(1705)];
            mdlr.MaxStepTime = (double)jo[EmbeddedStrings.ReadString(1730)];
            mdlr.NumSteps = (int)jo[EmbeddedStrings.ReadString(1753)];
            mdlr.FlagWarning = (bool)jo[EmbeddedStrings.ReadString(1770)];
            // Collections are stored as JSON text inside string values, so each token is turned
            // back into text and deserialized again.
            mdlr.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(jo[EmbeddedStrings.ReadString(1793)].ToString());
            mdlr.Orientation = (int)jo[EmbeddedStrings.ReadString(1810)];
            mdlr.SmoothCheck = (int)jo[EmbeddedStrings.ReadString(1833)];
            mdlr.TimesFL = JsonConvert.DeserializeObject<double[]>(jo[EmbeddedStrings.ReadString(1856)].ToString());
            mdlr.TimesPL = JsonConvert.DeserializeObject<double[]>(jo[EmbeddedStrings.ReadString(1871)].ToString());
            mdlr.InterpCnt = JsonConvert.DeserializeObject<int[]>(jo[EmbeddedStrings.ReadString(1886)].ToString());
            mdlr.IsRefined = (bool)jo[EmbeddedStrings.ReadString(1905)];
            // If the point list cannot be deserialized directly, FillPointsFromJson is given the
            // existing Points2 list and the same text to fill instead.
            try {
                mdlr.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(jo[EmbeddedStrings.ReadString(994)].ToString());
            }
            catch(Exception) {
                BravodexResult.FillPointsFromJson(mdlr.Points2, jo[EmbeddedStrings.ReadString(994)].ToString());
            }
            mdlr.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(jo[EmbeddedStrings.ReadString(1932)].ToString());
            mdlr.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(jo[EmbeddedStrings.ReadString(1949)].ToString());
            mdlr.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(jo[EmbeddedStrings.ReadString(1966)].ToString());
            mdlr.Baseline = JsonConvert.DeserializeObject<double[]>(jo[EmbeddedStrings.ReadString(1977)].ToString());
            mdlr.Envelope = JsonConvert.DeserializeObject<double[]>(jo[EmbeddedStrings.ReadString(1990)].ToString());
            mdlr.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(jo[EmbeddedStrings.ReadString(2009)].ToString());
            mdlr.Device2 = JsonConvert.DeserializeObject<DeviceModel>(jo[EmbeddedStrings.ReadString(2042)].ToString());
            mdlr.Duration = (double)jo[EmbeddedStrings.ReadString(2055)];

            // Set DLR specifics
            mdlr.FlatHorizonAngle = (double)jo[EmbeddedStrings.ReadString(2341)];
            mdlr.NotchHorizonAngle = (double)jo[EmbeddedStrings.ReadString(2374)];
            mdlr.Components = JsonConvert.DeserializeObject<double[]>(jo[EmbeddedStrings.ReadString(2118)].ToString());

            // Return
            return mdlr;
        }
        
        /// <summary>
        /// Writes the same keys Import reads, with collections serialized to JSON strings; key
        /// order does not matter because Import looks each key up by name.
        /// </summary>
        public string Export(string uuid)
        {
            return BravodexResult.EncryptToJObject(new JObject()
            {
                { EmbeddedStrings.ReadString(1630), Stationary },
                { EmbeddedStrings.ReadString(1651), MeasurementStatus.ToString() },
                { EmbeddedStrings.ReadString(1686), Timestamp },
                { EmbeddedStrings.ReadString(1705), MovementTime },
                { EmbeddedStrings.ReadString(1730), MaxStepTime },
                { EmbeddedStrings.ReadString(1753), NumSteps },
                { EmbeddedStrings.ReadString(1770), FlagWarning },
                { EmbeddedStrings.ReadString(1793), JsonConvert.SerializeObject(Warnings) },
                { EmbeddedStrings.ReadString(1810), Orientation },
                { EmbeddedStrings.ReadString(1833), SmoothCheck },
                { EmbeddedStrings.ReadString(1856), JsonConvert.SerializeObject(TimesFL)},
                { EmbeddedStrings.ReadString(1871), JsonConvert.SerializeObject(TimesPL)},
                { EmbeddedStrings.ReadString(1886), JsonConvert.SerializeObject(InterpCnt) },
                { EmbeddedStrings.ReadString(1905), IsRefined },
                { EmbeddedStrings.ReadString(994), JsonConvert.SerializeObject(Points2) },
                { EmbeddedStrings.ReadString(1932), JsonConvert.SerializeObject(AccelTraces) },
                { EmbeddedStrings.ReadString(1949), JsonConvert.SerializeObject(GyroTraces) },
                { EmbeddedStrings.ReadString(1966), JsonConvert.SerializeObject(MagTraces) },
                { EmbeddedStrings.ReadString(1977), JsonConvert.SerializeObject(Baseline) },
                { EmbeddedStrings.ReadString(1990), JsonConvert.SerializeObject(Envelope) },
                { EmbeddedStrings.ReadString(2009), JsonConvert.SerializeObject(PointsOfInterest2) },
                { EmbeddedStrings.ReadString(2042), JsonConvert.SerializeObject(Device2) },
                { EmbeddedStrings.ReadString(2055), Duration },
                { EmbeddedStrings.ReadString(2374), NotchHorizonAngle },
                { EmbeddedStrings.ReadString(2341), FlatHorizonAngle},
                { EmbeddedStrings.ReadString(2118), JsonConvert.SerializeObject(Components) }
               }, uuid).ToString();
        }
        #endregion

        #region DL Helpers
        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool IsSilly()
        {
            return false;
        }

        /// <summary>
        /// Returns the default from the resource table unless there are enough gyro traces;
        /// otherwise it takes one entry counted from the end of the list.
        /// </summary>
        private double ComputeFlatHorizonAngle(BravodexResult mr)
        {
            double result = EmbeddedResources.ReadDouble(59351);
            
            if( mr.GyroTraces.Count > EmbeddedResources.ReadInt(59359) ) {
                double[] a = mr.GyroTraces[mr.GyroTraces.Count - EmbeddedResources.ReadInt(59363)];
                double[] b = new double[EmbeddedResources.ReadInt(59367)];
                b[EmbeddedResources.ReadInt(59371)] = EmbeddedResources.ReadDouble(59375);
                // The dot product of the normalized entry with a reference array that has a single
                // component set gives a cosine; Acos turns it into an angle, which is then
                // multiplied and divided by two stored constants.
                result = Math.Acos(AttitudeMath.DotQuaternion(b, AttitudeMath.Normalize(a))) * EmbeddedResources.ReadDouble(59383) / EmbeddedResources.ReadDouble(59391);
            }

            return result;
        }

        /// <summary>
        /// Same procedure as the flat angle, but with its own stored threshold, index and scaling
        /// values, and a reference array that has two components set.
        /// </summary>
        private double ComputeNotchHorizonAngle(BravodexResult mr)
        {
            double result = EmbeddedResources.ReadDouble(59399);

            if( mr.GyroTraces.Count > EmbeddedResources.ReadInt(59407) ) {
                double[] a = mr.GyroTraces[mr.GyroTraces.Count - EmbeddedResources.ReadInt(59411)];
                double[] b = new double[EmbeddedResources.ReadInt(59415)];
                b[EmbeddedResources.ReadInt(59419)] = EmbeddedResources.ReadDouble(59423);
                b[EmbeddedResources.ReadInt(59431)] = EmbeddedResources.ReadDouble(59435);
                // Because two components of b are set, b is normalized before the dot product so
                // the cosine is taken between unit arrays.
                result = Math.Acos(AttitudeMath.DotQuaternion(AttitudeMath.Normalize(b), AttitudeMath.Normalize(a))) * EmbeddedResources.ReadDouble(59443) / EmbeddedResources.ReadDouble(59451);
            }

            return result;
        }
        #endregion

        #region Prepare Variables
        /// <summary>
        /// Gives both constructors a known starting state: zero angles, a three-element Components
        /// array, no warning flag and an empty warning list that later code appends to.
        /// </summary>
        private void PrepareVariables() {
            flatHorizonAngle = 0;
            notchHorizonAngle = 0;
            components = new double[3];
            FlagWarning = false;
            Warnings = new List<BravodexWarnings>();
        }
        #endregion
    }
}
