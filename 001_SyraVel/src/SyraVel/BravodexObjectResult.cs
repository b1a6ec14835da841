/*
 * Builds a measurement result from one or several base results, deriving a distance Value from
 * components taken from the last gyro trace, optionally enlarged by device dimensions, and raising
 * warnings for off-axis, non-smooth or inconsistent data. The single-result constructor copies the
 * base result and computes the components once, while the list constructor averages per-result
 * lengths and checks their spread. ChangeP2PvE2E recomputes the same way whenever the device-size
 * mode flips. Import and Export round-trip the properties through an encrypted JObject tied to a
 * uuid, so both must use the same uuid and the same key names.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using App;

namespace SyraVel
{
    /// <summary>
    /// Adds the P2P mode flag, the derived Value and its Components to the base result; all three
    /// have private setters, so only the constructors, Import and ChangeP2PvE2E change them.
    /// </summary>
    public class BravodexObjectResult : BravodexResult
    {
        #region New Fields
        private bool flagP2P;
        public bool FlagP2P { get { return flagP2P; } private set { flagP2P = value; } }
        private double measuredValue;
        public double Value { get { return measuredValue; } private set { measuredValue = value; } }
        private double[] componentValues;
        public double[] Components { get { return componentValues; } private set { componentValues = value; } }
        #endregion

        /// <summary>
        /// Used only by Import, which then sets the fields from JSON.
        /// </summary>
        private BravodexObjectResult() { }
        public BravodexObjectResult(BravodexResult mr, bool AddDeviceSize = false)
        {
            // Initialize must run first so that Components is a fresh three-element array before
            // values are written into it by index.
            Initialize();
            mr.CopyTo(this);
            // ChangeP2PvE2E compares against this flag to decide whether a recompute is needed.
            FlagP2P = AddDeviceSize ? true : false;
            // With no gyro traces, Value stays 0 and Components stays all zero from Initialize.
            if (mr.GyroTraces.Count > 0)
            {
                var dblComp = mr.GyroTraces[mr.GyroTraces.Count - 1];
                for (int i = 0; i < 3; i += 2)
                    Components[i] = dblComp[i];
                if (AddDeviceSize)
                {
                    Components = AddDeviceSizeToComponents(Components, true);
                    if (!AttitudeMath.IsNearSingularity(AttitudeMath.QuaternionProductNormalized(mr.Baseline, mr.MagTraces[mr.MagTraces.Count-1]), 0.2, 0.1))
                    {
                        FlagWarning = true;
                        if (!Warnings.Contains(BravodexWarnings.Off_Axis))
                            Warnings.Add(BravodexWarnings.Off_Axis);
                    }
                    // The non-smooth check is skipped for devices flagged FlagBravodexONE.
                    if (SmoothCheck < 4 && !mr.Device2.FlagBravodexONE)
                    {
                        FlagWarning = true;
                        if (!Warnings.Contains(BravodexWarnings.NonSmoothMovement))
                            Warnings.Add(BravodexWarnings.NonSmoothMovement);
                    }
                }
                // Value is taken from the final Components, so it includes any device size added
                // above.
                Value = AttitudeMath.Norm(Components);
            }
        }
        public BravodexObjectResult(List<BravodexResult> listMR, bool AddDeviceSize = false)
        {
            Initialize();
            List<double> listLengths = new List<double>();
            double sumLength = 0;
            foreach (BravodexResult mr in listMR)
            {
                // Device2 and IsRefined end up taken from the last result in the list, while
                // warnings from every result are merged without duplicates and FlagWarning stays
                // set once any result had it.
                Device2 = mr.Device2;
                IsRefined = mr.IsRefined;
                FlagWarning = FlagWarning || mr.FlagWarning;
                foreach (BravodexWarnings warning in mr.Warnings)
                    if (!Warnings.Contains(warning))
                        Warnings.Add(warning);
                if (mr.GyroTraces.Count > 0)
                {
                    var last = mr.GyroTraces[mr.GyroTraces.Count - 1];
                    var dblValues = new double[3];
                    for (int i = 0; i < 3; i += 2)
                        dblValues[i] = last[i];
                    if (AddDeviceSize)
                        dblValues = AddDeviceSizeToComponents(dblValues, true);
                    var curLength = AttitudeMath.Norm(dblValues);
                    listLengths.Add(curLength);
                    sumLength += curLength;
                }
            }
            // An empty list, or one with no gyro traces, leaves Value at 0 and skips the
            // consistency check.
            if (listLengths.Count > 0)
            {
                Value = sumLength / listLengths.Count;
                // The allowed spread is 5% of the mean with a floor of 0.025: lengths 1.00 and
                // 1.10 give mean 1.05 and limit 0.0525, and both differ by 0.05, so no warning;
                // lengths 0.20 and 0.26 give mean 0.23, and 5% is 0.0115, raised to 0.025, so both
                // deviations of 0.03 exceed it and InconsistentMeasurement is added once.
                var maxDiff = Value * 0.05;
                if (maxDiff < 0.025)
                    maxDiff = 0.025;
                foreach (var length in listLengths)
                    if (Math.Abs(Value - length) > maxDiff)
                    {
                        FlagWarning = true;
                        if (!Warnings.Contains(BravodexWarnings.InconsistentMeasurement))
                            Warnings.Add(BravodexWarnings.InconsistentMeasurement);
                    }
            }
        }
        #region Json Import/Export
        /// <summary>
        /// Reads every key written by Export; a missing key or a wrong type makes the cast or parse
        /// throw, except for Points, which has a fallback.
        /// </summary>
        public static BravodexObjectResult Import(string json, string uuid)
        {
            //create object
            BravodexObjectResult mr = new BravodexObjectResult();

            //Parse JObject
            JObject jobj = BravodexResult.DecryptToJObject(json, uuid);

            //load object parameters from json
            mr.Stationary = (bool)jobj["Stationary"];
            // Parsing ignores case but throws on a name that is not a StatusFlag member.
            mr.MeasurementStatus = (StatusFlag)Enum.Parse(typeof(StatusFlag), jobj["MeasurementStatus"].ToString(), true);
            mr.Timestamp = (double)jobj["Timestamp"];
            mr.MovementTime = (double)jobj["MovementTime"];
            mr.MaxStepTime = (double)jobj["MaxStepTime"];
            mr.NumSteps = (int)jobj["NumSteps"];
            mr.FlagWarning = (bool)jobj["FlagWarning"];
            mr.Warnings = JsonConvert.DeserializeObject<List<BravodexWarnings>>(jobj["Warnings"].ToString());
            mr.Orientation = (int)jobj["Orientation"];
            mr.SmoothCheck = (int)jobj["SmoothCheck"];
            mr.TimesFL = JsonConvert.DeserializeObject<double[]>(jobj["TimesFL"].ToString());
            mr.TimesPL = JsonConvert.DeserializeObject<double[]>(jobj["TimesPL"].ToString());
            mr.InterpCnt = JsonConvert.DeserializeObject<int[]>(jobj["InterpCnt"].ToString());
            // The stored key FlagPortrait maps to IsRefined, and Export writes it under the same
            // key.
            mr.IsRefined = (bool)jobj["FlagPortrait"];
            //handle points of motion
            try
            {
                mr.Points2 = JsonConvert.DeserializeObject<List<BravodexPoint>>(jobj["Points"].ToString());
            }
            catch (Exception)
            {
                // If typed deserialization of the points fails, the shared helper fills Points2
                // from the raw JSON text instead.
                BravodexResult.FillPointsFromJson(mr.Points2, jobj["Points"].ToString());
            }
            mr.AccelTraces = JsonConvert.DeserializeObject<List<double[]>>(jobj["AccelDataWorld"].ToString());
            // Key names differ from property names here (StepDeltas, CamDeltas, Total, DevEuler);
            // these pairings must match Export exactly.
            mr.GyroTraces = JsonConvert.DeserializeObject<List<double[]>>(jobj["StepDeltas"].ToString());
            mr.MagTraces = JsonConvert.DeserializeObject<List<double[]>>(jobj["CamDeltas"].ToString());
            mr.Baseline = JsonConvert.DeserializeObject<double[]>(jobj["Total"].ToString());
            mr.Envelope = JsonConvert.DeserializeObject<double[]>(jobj["DevEuler"].ToString());
            mr.PointsOfInterest2 = JsonConvert.DeserializeObject<List<PointOfInterest>>(jobj["Pois"].ToString());
            mr.Device2 = JsonConvert.DeserializeObject<DeviceModel>(jobj["DeviceModel"].ToString());
            // The key PhoneMethodPercentage maps to Duration.
            mr.Duration = (double)jobj["PhoneMethodPercentage"];
            mr.FlagP2P = (bool)jobj["FlagP2P"];
            mr.Value = (double)jobj["Value"];
            // Value and Components are restored exactly as stored, not recomputed from the traces.
            mr.Components = JsonConvert.DeserializeObject<double[]>(jobj["Components"].ToString());

            return mr;
        }
        public string Export(string uuid)
        {
            // Collections are serialized into JSON strings stored as string values, which is why
            // Import reads them back with ToString and then DeserializeObject.
            string jsonString = BravodexResult.EncryptToJObject(
                new JObject
                {
                    { "Stationary", Stationary },
                    { "MeasurementStatus", this.MeasurementStatus.ToString() },
                    { "Timestamp", this.Timestamp },
                    { "MovementTime", this.MovementTime },
                    { "MaxStepTime", this.MaxStepTime },
                    { "NumSteps", this.NumSteps },
                    { "FlagWarning", this.FlagWarning },
                    { "Warnings", JsonConvert.SerializeObject(this.Warnings)},
                    { "Orientation", this.Orientation },
                    { "SmoothCheck", this.SmoothCheck },
                    { "TimesFL", JsonConvert.SerializeObject(this.TimesFL) },
                    { "TimesPL", JsonConvert.SerializeObject(this.TimesPL) },
                    { "InterpCnt", JsonConvert.SerializeObject(this.InterpCnt) },
                    { "FlagPortrait", IsRefined },
                    { "Points", JsonConvert.SerializeObject(this.Points2) },
                    { "AccelDataWorld", JsonConvert.SerializeObject(this.AccelTraces) },
                    { "StepDeltas", JsonConvert.SerializeObject(this.GyroTraces) },
                    { "CamDeltas", JsonConvert.SerializeObject(this.MagTraces) },
                    { "Total", JsonConvert.SerializeObject(this.Baseline) },
                    { "DevEuler", JsonConvert.SerializeObject(this.Envelope) },
                    { "Pois", JsonConvert.SerializeObject(this.PointsOfInterest2) },
                    { "DeviceModel", JsonConvert.SerializeObject(Device2) },
                    { "PhoneMethodPercentage", Duration },
                    { "FlagP2P", FlagP2P },
                    { "Value", Value },
                    { "Components", JsonConvert.SerializeObject(Components) }
                },
                uuid).ToString();
            return jsonString;
        }
        #endregion
        #region Utilities
        public bool IsSilly()
        {
            if (Value > 15.0) //15 meters, no one is measuring that thing
                return true;
            // A MovementTime of 0 gives NaN when Value is 0 and infinity when it is positive, and
            // both count as silly; Value 2.0 over 0.05 s is 40 m/s and passes, while over 0.03 s
            // it is about 66.7 m/s and fails.
            var vel = Value / MovementTime;
            if (Double.IsNaN(vel) || vel > 50.0) //50 meters per second
                return true;
            return false;
        }
        /// <summary>
        /// Returns true only when the requested mode differs from FlagP2P; otherwise nothing is
        /// touched.
        /// </summary>
        public bool ChangeP2PvE2E(bool AddDeviceSize)
        {
            bool update = false;
            bool newFlagP2P = AddDeviceSize ? true : false;
            if (FlagP2P != newFlagP2P)
            {
                FlagP2P = newFlagP2P;
                update = true;
                if (GyroTraces.Count > 0)
                {
                    // Components is rebuilt from the last trace rather than adjusted from its
                    // current values, so switching modes starts from the raw data.
                    var ldata = GyroTraces[GyroTraces.Count - 1];
                    for (int i = 0; i < 3; i += 2)
                        Components[i] = ldata[i];
                    if (AddDeviceSize)
                    {
                        Components = AddDeviceSizeToComponents(Components, true);
                        if (!AttitudeMath.IsNearSingularity(AttitudeMath.QuaternionProductNormalized(Baseline, this.MagTraces[this.MagTraces.Count-1]), 0.2, 0.1))
                        {
                            FlagWarning = true;
                            if (!Warnings.Contains(BravodexWarnings.Off_Axis))
                                Warnings.Add(BravodexWarnings.Off_Axis);
                        }
                        if (SmoothCheck < 4)
                        {
                            if (!Device2.FlagBravodexONE)
                            {
                                FlagWarning = true;
                                if (!Warnings.Contains(BravodexWarnings.NonSmoothMovement))
                                    Warnings.Add(BravodexWarnings.NonSmoothMovement);
                            }
                        }
                    }
                    else
                    {
                        // Switching off the device size removes every Off_Axis entry, and
                        // FlagWarning stays set only if other warnings remain.
                        Warnings = Warnings.FindAll(x => x != BravodexWarnings.Off_Axis);
                        FlagWarning = Warnings.Count > 0;
                    }
                    Value = AttitudeMath.Norm(Components);
                }
            }
            return update;
        }
        /// <summary>
        /// IsRefined swaps which device dimension counts as primary: Length when set, Width
        /// otherwise.
        /// </summary>
        private double GetPrimaryDeviceSize() => IsRefined ? Device2.Length : Device2.Width;
        private double GetSecondaryDeviceSize() => IsRefined ? Device2.Width : Device2.Length;
        private double GetDeviceDepth() => Device2.Depth;
        private double[] AddDeviceSizeToComponents(double[] components, bool includeDevice = true)
        {
            var norm = AttitudeMath.Norm(components);
            var adjusted = new double[3];
            for (int i = 0; i < 3; i += 2)
                adjusted[i] = components[i];
            // The limit scales the components' norm by one minus Duration; for example, a norm of
            // 1.0 with Duration 0.3 gives a limit of 0.7.
            double tolerance = 1.0 - Duration;
            var limit = tolerance * norm;
            if (Math.Abs(adjusted[0]) <= limit && Math.Abs(adjusted[1]) <= limit)
            {
                // Math.Sign returns 0 for a zero component, so that component gets no size added;
                // otherwise the size extends it away from zero.
                adjusted[0] += Math.Sign(adjusted[0]) * GetPrimaryDeviceSize();
            }
            else if (Math.Abs(adjusted[1]) <= limit && Math.Abs(adjusted[0]) <= limit)
            {
                adjusted[1] += Math.Sign(adjusted[1]) * GetSecondaryDeviceSize();
            }
            else if (Math.Abs(adjusted[0]) <= limit && Math.Abs(adjusted[1]) <= limit)
            {
                adjusted[1] += Math.Sign(adjusted[1]) * GetDeviceDepth();
            }
            else if (Math.Abs(adjusted[0]) < limit)
            {
                // Reached when the first component is strictly below the limit but the second
                // exceeds it; both components are then extended.
                adjusted[0] += Math.Sign(adjusted[0]) * GetPrimaryDeviceSize();
                adjusted[1] += Math.Sign(adjusted[1]) * GetSecondaryDeviceSize();
            }
            else
            {
                // Components outside every case above add Off_Axis and set the warning flag, and
                // they are returned without any size added.
                Warnings.Add(BravodexWarnings.Off_Axis);
                FlagWarning = true;
            }
            return adjusted;
        }
        /// <summary>
        /// Resets Value, Components, FlagWarning and Warnings, and gives Warnings a new list, so
        /// later additions do not touch a list held elsewhere.
        /// </summary>
        private void Initialize()
        {
            Value = 0;
            Components = new double[3];
            FlagWarning = false;
            Warnings = new List<BravodexWarnings>();
        }
        #endregion
    }
}
