/*
 * Gives each Bravodex measurement status a fixed int code, covering waiting, calculating,
 * complete, error and engine states. The three names at the end are aliases that share the values
 * of Error, Measurement_complete and Success.
 */
namespace SyraVel
{
    /// <summary>
    /// The Bravodex measurement statuses.
    /// </summary>
    public enum StatusFlag : int
    {
        /// <summary>
        /// Zero, so a default StatusFlag is this value, the same status the parameterless
        /// ReturnModel constructor sets.
        /// </summary>
        Waiting_for_valid_first_location = 0,
        Waiting_to_start_moving = 1,
        Waiting_to_restart_moving = 2,
        Waiting_for_valid_pause_location = 3,
        Waiting_for_valid_second_location = 4,
        Waiting_for_valid_calibration_location = 5,
        Calculating_paused_measurement = 6,
        Calculating_measurement = 7,
        Measurement_complete = 8,
        Calibration_data_complete = 9,
        Error = 10,
        Error_Missing_samples = 11,
        BadData = 12,
        Measuring = 13,
        Success = 14,
        NotYet = 15,
        Error_Horizontal_jump = 16,
        Error_Device_Horizontal = 17,
        Error_Device_Cylindrical_Partially_Calibrated = 18,
        CausalTransitionMoveToStill = 19,
        DataOverrun = 20,
        DURATION_FINAL = 21,
        DURATION_INIT = 22,
        EngineReset = 23,
        FINAL_STILL = 24,
        INITIAL_STILL = 25,
        MeasurementCaptured = 26,
        MeasurementFinished = 27,
        MID_STILL = 28,
        NoMeasurement = 29,
        ReadyForMeasurement = 30,
        RecordingMove = 31,
        WAIT_EVENT_FINAL = 32,
        WAIT_EVENT_INIT = 33,
        WAIT_STILL_FINAL = 34,
        WAIT_STILL_INIT = 35,
        WaitForBiasReading = 36,
        WaitForStationary = 37,
        WaitMoveCompletion = 38,

        // The same statuses under the names the app uses.
        ERROR = Error,
        /// <summary>
        /// Aliases compare equal to their targets, so a switch cannot list both names of one value
        /// as separate case labels.
        /// </summary>
        COMPLETE = Measurement_complete,
        OK = Success
    }
}
