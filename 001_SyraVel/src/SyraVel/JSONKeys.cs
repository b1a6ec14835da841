namespace SyraVel
{
	/// <summary>
	/// Keys of the exported JSON of the measurement results.
	/// </summary>
	public static class JSONKeys
	{
		/// <summary>
		/// Import reads by these names. Changing a value makes earlier exports unreadable to it.
		/// </summary>
		public static class keyMeasurementResult
		{
			public const string COMPONENTS = "components";
			public const string DEVICE_MODEL = "device_model";
			public const string FLAGWARNING = "flagwarning";
			public const string FLTIMES = "fltimes";
			/// <summary>
			/// BravodexResult stores under these keys by its own pairing, for example GyroTraces
			/// under IMU_ACCEL_TRACE and Baseline under IMU_TIMES_SAMPLED. A key's name alone does
			/// not tell what it holds.
			/// </summary>
			public const string IMU_ACCEL_TRACE = "imu_accel_trace";
			public const string IMU_BF_CORRECTQ = "imu_bf_correctq";
			public const string IMU_GYRO_TRACE = "imu_gyro_trace";
			public const string IMU_TIMES_SAMPLED = "imu_times_sampled";
			public const string IMU_TIMES_TRIGGER_FALLING = "imu_times_trigger_falling";
			public const string IMU_WF_ACCEL_TRACE = "imu_wf_accel_trace";
			public const string IMU_WF_QUAT_TRACE = "imu_wf_quat_trace";
			public const string INTERP_COUNT = "interp_count";
			public const string MEASUREMENT_STATIONARY = "measurement_stationary";
			public const string MEASUREMENT_STATUS = "measurement_status";
			public const string MEASUREMENT_TIMESTAMP = "measurement_timestamp";
			public const string MEASUREMENT_TIME_MOVEMENT = "measurement_time_movement";
			public const string MEASUREMENT_TIME_MOVEMENT_MAXSTEP = "measurement_time_movement_maxstep";
			public const string MEASUREMENT_VALUE = "measurement_value";
			public const string NUM_STEPS = "num_steps";
			public const string ORIENTATION = "orientation";
			public const string PLTIMES = "pltimes";
			public const string POINTS = "points";
			public const string POINT_LIST_POI = "point_list_poi";
			public const string PRELIM_MEASURE_MEAN = "prelim_measure_mean";
			public const string SMOOTH_CHECK = "smooth_check";
			public const string VALUES = "values";
			public const string WARNINGS = "warnings";
		}
	}
}
