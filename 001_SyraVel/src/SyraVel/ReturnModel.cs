/*
 * Carries one measurement result: its status, quality, sample counts, final angles, step
 * statistics, debug values and a list of circle points. The three constructors fill every
 * property, from zero defaults, from a status plus counts, or from another instance, and CopyFrom
 * overwrites an existing instance the same way. Copies are shallow for the two XYZ arrays and for
 * the points inside CirclePoints, so a copy and its source share those arrays.
 */
using System.Collections.Generic;

namespace SyraVel
{
    public class ReturnModel
    {
        /// <summary>
        /// Copies every property of model, and a null model throws NullReferenceException at the
        /// first read. The XYZ arrays are the same array objects as in model, so writing an element
        /// through either instance shows up in both.
        /// </summary>
        public ReturnModel(ReturnModel model)
        {
            MeasurementStatus = model.MeasurementStatus;
            MeasurementResult = model.MeasurementResult;
            MeasurementQuality = model.MeasurementQuality;
            SamplesReceived = model.SamplesReceived;
            SamplesResampled = model.SamplesResampled;
            SamplesProcessed = model.SamplesProcessed;
            Debug1 = model.Debug1;
            Debug2 = model.Debug2;
            Debug3 = model.Debug3;
            Timestamp = model.Timestamp;
            MeasurementResultXYZD = model.MeasurementResultXYZD;
            MeasurementResultXYZDb = model.MeasurementResultXYZDb;
            AngleFinal_Roll = model.AngleFinal_Roll;
            AngleFinal_Pitch = model.AngleFinal_Pitch;
            AngleFinal_Yaw = model.AngleFinal_Yaw;
            MeasurementTime = model.MeasurementTime;
            MaxStepTime = model.MaxStepTime;
            NumSteps = model.NumSteps;
            SmoothErrorFlag = model.SmoothErrorFlag;
            FLX = model.FLX;
            FLY = model.FLY;
            FLZ = model.FLZ;
            SLX = model.SLX;
            SLY = model.SLY;
            SLZ = model.SLZ;
            MaxStepDistance = model.MaxStepDistance;
            Stationary = model.Stationary;
            SumD = model.SumD;
            // CirclePoints gets its own list, so adding or removing points later leaves model's
            // list alone, but each double[] point is still shared. A null model.CirclePoints makes
            // AddRange throw ArgumentNullException.
            CirclePoints = new List<double[]>();
            CirclePoints.AddRange(model.CirclePoints);
        }

        /// <summary>
        /// Starts in Waiting_for_valid_first_location, the zero StatusFlag, with every number zero,
        /// both flags false, both XYZ arrays as three zeros and an empty CirclePoints list.
        /// </summary>
        public ReturnModel()
        {
            MeasurementStatus = StatusFlag.Waiting_for_valid_first_location;
            MeasurementResult = 0.00;
            MeasurementQuality = 0;
            SamplesReceived = 0;
            SamplesResampled = 0;
            SamplesProcessed = 0;
            Debug1 = 0.00;
            Debug2 = 0.00;
            Debug3 = 0.00;
            Timestamp = 0.00;
            MeasurementResultXYZD = new double[3];
            MeasurementResultXYZDb = new double[3];
            AngleFinal_Roll = 0.00;
            AngleFinal_Pitch = 0.00;
            AngleFinal_Yaw = 0.00;
            MeasurementTime = 0.00;
            MaxStepTime = 0.00;
            NumSteps = 0;
            SmoothErrorFlag = false;
            FLX = 0.00;
            FLY = 0.00;
            FLZ = 0.00;
            SLX = 0.00;
            SLY = 0.00;
            SLZ = 0.00;
            MaxStepDistance = 0.00;
            Stationary = false;
            SumD = 0.00;
            CirclePoints = new List<double[]>();
        }

        /// <summary>
        /// Sets only the status, result, quality, received and processed counts and Stationary, and
        /// gives everything else the parameterless constructor's zero values. For example, new
        /// ReturnModel(StatusFlag.Error, 0, 0, 10, 8) has SamplesResampled 0 and Stationary false.
        /// </summary>
        public ReturnModel(StatusFlag measurementStatus, double measurementResult, int measurementQuality, int samplesReceived, int samplesProcessed, bool stationary = false)
        {
            MeasurementStatus = measurementStatus;
            MeasurementResult = measurementResult;
            MeasurementQuality = measurementQuality;
            SamplesReceived = samplesReceived;
            SamplesResampled = 0;
            SamplesProcessed = samplesProcessed;
            Debug1 = 0.00;
            Debug2 = 0.00;
            Debug3 = 0.00;
            Timestamp = 0.00;
            MeasurementResultXYZD = new double[3];
            MeasurementResultXYZDb = new double[3];
            AngleFinal_Roll = 0.00;
            AngleFinal_Pitch = 0.00;
            AngleFinal_Yaw = 0.00;
            MeasurementTime = 0.00;
            MaxStepTime = 0.00;
            NumSteps = 0;
            SmoothErrorFlag = false;
            FLX = 0.00;
            FLY = 0.00;
            FLZ = 0.00;
            SLX = 0.00;
            SLY = 0.00;
            SLZ = 0.00;
            MaxStepDistance = 0.00;
            Stationary = stationary;
            SumD = 0.00;
            CirclePoints = new List<double[]>();
        }

        public bool Stationary { get; set; }

        public StatusFlag MeasurementStatus { get; set; }
        public double MeasurementResult { get; set; }
        public int MeasurementQuality { get; set; }
        public int SamplesReceived { get; set; }
        public int SamplesResampled { get; set; }
        public int SamplesProcessed { get; set; }
        public double Timestamp { get; set; }
        /// <summary>
        /// Each constructor creates a new three-element array, but the setter accepts any array,
        /// including null or one of another length.
        /// </summary>
        public double[] MeasurementResultXYZD { get; set; }
        public double[] MeasurementResultXYZDb { get; set; }
        public double SumD { get; set; }
        public double AngleFinal_Roll { get; set; }
        public double AngleFinal_Pitch { get; set; }
        public double AngleFinal_Yaw { get; set; }

        public double MeasurementTime { get; set; }
        public double MaxStepTime { get; set; }
        public int NumSteps { get; set; }
        public bool SmoothErrorFlag { get; set; }
        public double FLX { get; set; }
        public double FLY { get; set; }
        public double FLZ { get; set; }
        public double SLX { get; set; }
        public double SLY { get; set; }
        public double SLZ { get; set; }
        public double MaxStepDistance { get; set; }

        public double Debug1 { get; set; }
        public double Debug2 { get; set; }
        public double Debug3 { get; set; }

        /// <summary>
        /// Never null after construction or CopyFrom, though the public setter can replace it with
        /// null.
        /// </summary>
        public List<double[]> CirclePoints { get; set; }

        /// <summary>
        /// Overwrites every property from model with the same sharing rules as the copy
        /// constructor. The property lists here and in that constructor must be kept in step, or a
        /// newly added property will keep its old value on copy.
        /// </summary>
        public void CopyFrom(ReturnModel model)
        {
            MeasurementStatus = model.MeasurementStatus;
            MeasurementResult = model.MeasurementResult;
            MeasurementQuality = model.MeasurementQuality;
            SamplesReceived = model.SamplesReceived;
            SamplesResampled = model.SamplesResampled;
            SamplesProcessed = model.SamplesProcessed;
            Debug1 = model.Debug1;
            Debug2 = model.Debug2;
            Debug3 = model.Debug3;
            Timestamp = model.Timestamp;
            MeasurementResultXYZD = model.MeasurementResultXYZD;
            MeasurementResultXYZDb = model.MeasurementResultXYZDb;
            AngleFinal_Roll = model.AngleFinal_Roll;
            AngleFinal_Pitch = model.AngleFinal_Pitch;
            AngleFinal_Yaw = model.AngleFinal_Yaw;
            MeasurementTime = model.MeasurementTime;
            MaxStepTime = model.MaxStepTime;
            NumSteps = model.NumSteps;
            SmoothErrorFlag = model.SmoothErrorFlag;
            FLX = model.FLX;
            FLY = model.FLY;
            FLZ = model.FLZ;
            SLX = model.SLX;
            SLY = model.SLY;
            SLZ = model.SLZ;
            MaxStepDistance = model.MaxStepDistance;
            Stationary = model.Stationary;
            SumD = model.SumD;
            // A fresh list replaces the old one, so a reference to CirclePoints taken before the
            // call keeps the old points and stops tracking this instance.
            CirclePoints = new List<double[]>();
            CirclePoints.AddRange(model.CirclePoints);
        }
    }
}
