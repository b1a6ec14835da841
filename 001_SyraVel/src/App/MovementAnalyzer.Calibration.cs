using System;
using SyraVel;

namespace App {
    /// <summary>
    /// Calibration intake and the per-step checks of the analyzer.
    /// </summary>
    internal partial class MovementAnalyzer {
        /// <summary>
        /// First index of the still span now being collected for calibration, or -1 when moving.
        /// </summary>
        private int calibrationSpanStart = -1;

        /// <summary>
        /// Whether the current still span has already given its calibration point.
        /// </summary>
        private bool calibrationSpanTaken;

        /// <summary>
        /// Whether the device is stationary, judged on the newest sample.
        /// </summary>
        internal bool CheckStationary() {
            return steps.Count > 0 && IsNearlyStationary(steps[steps.Count - 1].Estimate, DefaultTolerance);
        }

        /// <summary>
        /// Collects calibration points: each still span that lasts the minimum calibration duration
        /// gives one point, which fills or improves its slot. The status tells whether slots are
        /// still unassigned.
        /// </summary>
        internal void UpdateCalibration() {
            // The static decision lags the newest sample by the filter delay.
            int index = steps.Count - 1 - (int)GetSegmentDuration();
            if (index < 0) {
                return;
            }
            if (!steps[index].IsValidX) {
                calibrationSpanStart = -1;
                calibrationSpanTaken = false;
                return;
            }
            if (calibrationSpanStart < 0) {
                calibrationSpanStart = index;
            }
            if (!calibrationSpanTaken && steps[index].Timestamp - steps[calibrationSpanStart].Timestamp >= GetMinDuration(CurrentStatus)) {
                ChannelState point = new ChannelState();
                point.Index = calibrationSpanStart;
                point.Length = index;
                ComputeCalibrationPoint(ref point);
                InsertCalibrationPoint(calibrationPoints, point);
                calibrationSpanTaken = true;
            }
            CurrentStatus = HasUnassignedPoint() ? StatusFlag.Waiting_for_valid_calibration_location : StatusFlag.Calibration_data_complete;
            engine.Result.MeasurementStatus = CurrentStatus;
        }

        /// <summary>
        /// Whether the orientation reading of a step turned further from the previous step's than
        /// the device's maximum gyro rate allows in the step's interval.
        /// </summary>
        internal bool IsDiscontinuous(int index) {
            if (index < 1) {
                return false;
            }
            double cosHalfTurn = Math.Min(1.0, Math.Abs(AttitudeMath.Dot(steps[index - 1].Primary.Orientation, steps[index].Primary.Orientation)));
            double turn = 2.0 * Math.Acos(cosHalfTurn);
            return turn > engine.Options.DevModel.MaxGyroDPS * Math.PI / 180.0 * steps[index].Interval;
        }
    }
}
