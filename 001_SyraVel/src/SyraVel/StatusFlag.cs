namespace SyraVel
{
    /// <summary>
    /// The Bravodex measurement statuses.
    /// </summary>
    public enum StatusFlag : int
    {
        /// <summary>
        /// Zero is the default and the status set by the default ReturnModel constructor.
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
        /// <summary>
        /// The two error values come last, so they are the only values above
        /// Calibration_data_complete.
        /// </summary>
        Error = 10,
        Error_Missing_samples = 11,
        BadData = 12,
        Measuring = 13,
        Success = 14,
        NotYet = 15,
        Error_Horizontal_jump = 16,
        Error_Device_Horizontal = 17,
        Error_Device_Cylindrical_Partially_Calibrated = 18
    }
}
