using App;

namespace SyraVel
{
    //---------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// CalibrationParameterModel class.
    /// </summary>
    public class CalibrationParameterModel
    {

        //---------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// CalibrationParameterModel constructor.
        /// </summary>
        public CalibrationParameterModel()
        {
            // The constructor loads a second set of embedded blocks, distinct from the ones
            // ResetToDefaults reads, so a freshly built model and a reset model can hold different
            // values.
            m_arrdblCalDataAccel = new double[12];
            // Each sensor gets its own twelve-element block, read from its own offset into the
            // embedded resources; every array is allocated before its block is copied into it.
            EmbeddedResources.CopyBlock(m_arrdblCalDataAccel, 10768);
            m_arrdblCalDataGyro = new double[12];
            EmbeddedResources.CopyBlock(m_arrdblCalDataGyro, 10869);
            m_arrdblCalDataMag = new double[12];
            EmbeddedResources.CopyBlock(m_arrdblCalDataMag, 10970);
            // The two static thresholds are read as single doubles, eight bytes apart, directly
            // after the magnetometer block.
            calStaticThresholdAccel = EmbeddedResources.ReadDouble(11067);
            calStaticThresholdGyro = EmbeddedResources.ReadDouble(11075);
        }

        //---------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Calibration data vector of accelerometer.
        /// </summary>
        public double[] CalDataAccel
        {
            //------------------------------------
            /// <summary>
            /// Gets the calibration data vector of accelerometer.
            /// </summary>
            /// <value>The calibration data vector of accelerometer.</value>
            get
            {
                // This returns the live backing array and not a copy, so a caller that writes into
                // it changes the model directly.
                return m_arrdblCalDataAccel;
            }

            //------------------------------------
            /// <summary>
            /// Sets the calibration data vector of accelerometer.
            /// </summary>
            /// <value>The calibration data vector of accelerometer.</value>
            set
            {
                // Only the first twelve elements (3x3 matrix, then 3 offsets) are copied into the
                // existing array, and the caller's array is never kept. A shorter array throws
                // IndexOutOfRangeException partway through, leaving the earlier elements already
                // overwritten. Any elements past twelve are ignored.
                for (int i = 0; i < 12; ++i)
                {
                    m_arrdblCalDataAccel[i] = value[i];
                }
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Calibration data vector of gyro.
        /// </summary>
        public double[] CalDataGyro
        {
            //------------------------------------
            /// <summary>
            /// Gets the calibration data vector of gyro.
            /// </summary>
            /// <value>The calibration data vector of gyro.</value>
            get
            {
                return m_arrdblCalDataGyro;
            }

            //------------------------------------
            /// <summary>
            /// Sets the calibration data vector of gyro.
            /// </summary>
            /// <value>The calibration data vector of gyro.</value>
            set
            {
                // This follows the same twelve-element copy rule as the accelerometer setter, with
                // the same partial-write behaviour on a short input.
                for (int i = 0; i < 12; ++i)
                {
                    m_arrdblCalDataGyro[i] = value[i];
                }
            }
        }

        //---------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Calibration data vector of Magnetometer.
        /// </summary>
        public double[] CalDataMag
        {
            //------------------------------------
            /// <summary>
            /// Gets the calibration data vector of magnetometer.
            /// </summary>
            /// <value>The calibration data vector of magnetometer.</value>
            get
            {
                return m_arrdblCalDataMag;
            }

            //------------------------------------
            /// <summary>
            /// Sets the calibration data vector of magnetometer.
            /// </summary>
            /// <value>The calibration data vector of magnetometer.</value>
            set
            {
                // This follows the same twelve-element copy rule as the accelerometer setter, with
                // the same partial-write behaviour on a short input.
                for (int i = 0; i < 12; ++i)
                {
                    m_arrdblCalDataMag[i] = value[i];
                }
            }
        }


        //---------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Reset the settings to their defaults.
        /// </summary>
        internal void ResetToDefaults()
        {
            // New arrays replace the old ones here instead of being overwritten in place. Any
            // array reference a caller got earlier through a getter keeps the old values and is
            // cut off from the model.
            m_arrdblCalDataAccel = new double[12];
            EmbeddedResources.CopyBlock(m_arrdblCalDataAccel, 10437);
            m_arrdblCalDataGyro = new double[12];
            EmbeddedResources.CopyBlock(m_arrdblCalDataGyro, 10538);
            m_arrdblCalDataMag = new double[12];
            EmbeddedResources.CopyBlock(m_arrdblCalDataMag, 10639);
            // The threshold offsets follow the same layout as in the constructor: eight bytes
            // apart, directly after the magnetometer block.
            calStaticThresholdAccel = EmbeddedResources.ReadDouble(10736);
            calStaticThresholdGyro = EmbeddedResources.ReadDouble(10744);
        }


        //*****************************************************************************************************************
        // public Data Members
        //*****************************************************************************************************************
        public double calStaticThresholdAccel;
        public double calStaticThresholdGyro;


        //----------------------------------------------------------------------------------------------------------------
        //*****************************************************************************************************************
        // private Data Members
        //*****************************************************************************************************************
        //----------------------------------------------------------------------------------------------------------------

        //---------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Calibration data vector of accelerometer.
        /// </summary>
        private double[] m_arrdblCalDataAccel = new double[12];

        //---------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Calibration data vector of gyro.
        /// </summary>
        private double[] m_arrdblCalDataGyro = new double[12];

        //---------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Calibration data vector of magnetometer.
        /// </summary>
        private double[] m_arrdblCalDataMag = new double[12];
    }
}
