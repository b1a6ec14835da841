/*
 * Describes one inertial sensor device: box dimensions, static-detection thresholds, timing
 * tolerances, sample rates, range limits, an offset from the IMU to the measured point, a
 * four-element correction quaternion and three six-element calibration arrays. Every constructor
 * first sets the tolerances from DPU_Constants and the range limits from embedded resources, and
 * allocates its own arrays; the public ones then fill in caller data. CopyFrom overwrites an
 * existing instance in place, and CreateBravodexONE builds a fixed preset and is the only code
 * that raises the internal flag. The calibration setters copy elements into owned arrays, while
 * the offset and quaternion setters keep the caller's array reference.
 */
using App;
using Newtonsoft.Json;
using System.Globalization;
using System.Linq;

namespace SyraVel
{
    public class DeviceModel
    {

        private double bLength;
        private double bWidth;
        private double bDepth;

        private double bAccelStaticThresh;
        private double bGyroStaticThresh;

        private double bGyroDtTolerance;
        private double bAccelDtTolerance;
        
        private double bSampleFreqGyro;
        private double bSampleFreqAccel;

        private double bMaxGyroDPS;
        private double bMaxAccelMS2;

        /// <summary>
        /// Three and four entries are expected; the copy loops index exactly 3 and 4 elements, so a
        /// shorter array stored through the setters fails with IndexOutOfRangeException there.
        /// </summary>
        private double[] _ImuToMeasPoint;
        private double[] _ImuBFCorrectQ;

        private bool bUseGyroCalibration;

        private bool bFlagBravodexONE;

        /// <summary>
        /// Allocated once per instance with six entries each; the setters write into these arrays
        /// rather than replace them, so a reference taken from a getter stays live.
        /// </summary>
        private double[] _ImuCalData_Accel;
        private double[] _ImuCalData_Gyro;
        private double[] _ImuCalData_Mag;


        /// <summary>
        /// Used only by CreateBravodexONE, which fills every field itself. Sample rates are not set
        /// here and stay 0 until assigned.
        /// </summary>
        private DeviceModel()
        {
            // Tolerances come from DPU_Constants and range limits from embedded resources, and
            // each constructor reads the limits from its own resource offsets.
            bGyroDtTolerance = DPU_Constants.GYRO_DT_TOLERANCE_CONST;
            bAccelDtTolerance = DPU_Constants.ACCEL_DT_TOLERANCE_CONST;
            bMaxGyroDPS = EmbeddedResources.ReadDouble(6906);
            bMaxAccelMS2 = EmbeddedResources.ReadDouble(6914);

            ImuToMeasPoint = new double[] { 0.0, 0.0, 0.0 };
            ImuBFCorrectQ = new double[] { 0.0, 0.0, 0.0, 1.0 };
            _ImuCalData_Accel = new double[6];
            _ImuCalData_Gyro = new double[6];
            _ImuCalData_Mag = new double[6];

        }

        /// <summary>
        /// Sample rates stay 0 and UseGyroCal stays false; only size, thresholds and the defaults
        /// above are set.
        /// </summary>
        public DeviceModel(double length, double width, double depth, double statThreshAccel, double statThreshGyro)
        {
            bGyroDtTolerance = DPU_Constants.GYRO_DT_TOLERANCE_CONST;
            bAccelDtTolerance = DPU_Constants.ACCEL_DT_TOLERANCE_CONST;
            bMaxGyroDPS = EmbeddedResources.ReadDouble(6970);
            bMaxAccelMS2 = EmbeddedResources.ReadDouble(6978);
            
            ImuToMeasPoint = new double[] { 0.0, 0.0, 0.0 };
            ImuBFCorrectQ = new double[] { 0.0, 0.0, 0.0, 1.0 };
            _ImuCalData_Accel = new double[6];
            _ImuCalData_Gyro = new double[6];
            _ImuCalData_Mag = new double[6];

            Length = length;
            Width = width;
            Depth = depth;

            accelStaticThresh = statThreshAccel;
            gyroStaticThresh = statThreshGyro;

        }

        /// <summary>
        /// Copies size, thresholds, quaternion, offset and calibration into freshly allocated
        /// arrays, so the new model shares no array with model. Tolerances and range limits are
        /// re-read rather than copied, and sample rates, UseGyroCal and the flag are left at 0 or
        /// false.
        /// </summary>
        public DeviceModel(DeviceModel model)
        {
            bGyroDtTolerance = DPU_Constants.GYRO_DT_TOLERANCE_CONST;
            bAccelDtTolerance = DPU_Constants.ACCEL_DT_TOLERANCE_CONST;
            bMaxGyroDPS = EmbeddedResources.ReadDouble(7034);
            bMaxAccelMS2 = EmbeddedResources.ReadDouble(7042);
            ImuToMeasPoint = new double[] { 0.0, 0.0, 0.0 };
            ImuBFCorrectQ = new double[] { 0.0, 0.0, 0.0, 1.0 };
            _ImuCalData_Accel = new double[6];
            _ImuCalData_Gyro = new double[6];
            _ImuCalData_Mag = new double[6];


            Length = model.Length;
            Width = model.Width;
            Depth = model.Depth;

            accelStaticThresh = model.accelStaticThresh;
            gyroStaticThresh = model.gyroStaticThresh;
            for(int i = 0; i < 4; i++)
            {
                ImuBFCorrectQ[i] = model.ImuBFCorrectQ[i];
            }
            for (int i=0; i < 3; i++)
            {
                ImuToMeasPoint[i] = model.ImuToMeasPoint[i];
            }

            for(int i=0; i < 6; i++)
            {
                // The getter returns the owned array, so this writes straight into it instead of
                // going through the copying setter.
                ImuCalData_Accel[i] = model.ImuCalData_Accel[i];
                ImuCalData_Gyro[i] = model.ImuCalData_Gyro[i];
                ImuCalData_Mag[i] = model.ImuCalData_Mag[i];
            }

        }


        public double Length { get { return bLength; } set { bLength = value; } }
        public double Width { get { return bWidth; } set { bWidth = value; } }
        public double Depth { get { return bDepth; } set { bDepth = value; } }
        public double accelStaticThresh{ get { return bAccelStaticThresh; } set { bAccelStaticThresh = value; } }

        public double gyroStaticThresh{ get { return bGyroStaticThresh; } set { bGyroStaticThresh = value; } }
        public double gyroDtTolerance { get { return bGyroDtTolerance; } set { bGyroDtTolerance = value; } }
        public double accelDtTolerance { get { return bAccelDtTolerance; } set { bAccelDtTolerance = value; } }
        public double SampleFreq_Gyro { get { return bSampleFreqGyro; } set { bSampleFreqGyro = value; } }
        public double SampleFreq_Accel { get { return bSampleFreqAccel; } set { bSampleFreqAccel = value; } }

        public double MaxGyroDPS { get { return bMaxGyroDPS; } set { bMaxGyroDPS = value; } }
        public double MaxAccelMS2 { get { return bMaxAccelMS2; } set { bMaxAccelMS2 = value; } }


        /// <summary>
        /// Both setters store the given reference, so the caller and this model share one array,
        /// and a later CopyFrom writes into it.
        /// </summary>
        public double[] ImuToMeasPoint { get { return _ImuToMeasPoint; } set { _ImuToMeasPoint = value; } }
        public double[] ImuBFCorrectQ { get { return _ImuBFCorrectQ; } set { _ImuBFCorrectQ = value; } }



        public bool UseGyroCal { get { return bUseGyroCalibration; } set { bUseGyroCalibration = value; } }

        /// <summary>
        /// Only CreateBravodexONE sets this to true; the copy constructor leaves it false and
        /// CopyFrom leaves it unchanged.
        /// </summary>
        internal bool FlagBravodexONE { get { return bFlagBravodexONE; } private set { bFlagBravodexONE = value; } }

        /// <summary>
        /// The setter copies the first six elements of value into the owned array; a null or
        /// shorter array throws, and extra elements are ignored.
        /// </summary>
        public double[] ImuCalData_Accel
        {
            get { return _ImuCalData_Accel; }
            set
            {
                for (int i = 0; i < 6; i++)
                {
                    _ImuCalData_Accel[i] = value[i];
                }
            }
        }
        public double[] ImuCalData_Gyro
        {
            get { return _ImuCalData_Gyro; }
            set
            {
                for (int i = 0; i < 6; i++)
                {
                    _ImuCalData_Gyro[i] = value[i];
                }
            }
        }
        public double[] ImuCalData_Mag
        {
            get { return _ImuCalData_Mag; }
            set
            {
                for (int i = 0; i < 6; i++)
                {
                    _ImuCalData_Mag[i] = value[i];
                }
            }
        }

        /// <summary>
        /// Writes into this instance's existing arrays, so arrays already handed out by the getters
        /// see the new values. Tolerances, range limits, sample rates, UseGyroCal and the flag keep
        /// their current values.
        /// </summary>
        public void CopyFrom(DeviceModel model)
        {
            Length = model.Length;
            Width = model.Width;
            Depth = model.Depth;

            accelStaticThresh = model.accelStaticThresh;
            gyroStaticThresh = model.gyroStaticThresh;
            for (int i = 0; i < 4; i++)
            {
                ImuBFCorrectQ[i] = model.ImuBFCorrectQ[i];
            }
            for (int i = 0; i < 3; i++)
            {
                ImuToMeasPoint[i] = model.ImuToMeasPoint[i];
            }

            for (int i = 0; i < 6; i++)
            {
                ImuCalData_Accel[i] = model.ImuCalData_Accel[i];
                ImuCalData_Gyro[i] = model.ImuCalData_Gyro[i];
                ImuCalData_Mag[i] = model.ImuCalData_Mag[i];
            }
        }

        /// <summary>
        /// Uses the private constructor, so the tolerances and range limits come from its defaults
        /// before the preset numbers below are applied.
        /// </summary>
        public static DeviceModel CreateBravodexONE()
        {
            DeviceModel model = new DeviceModel();
            model.Length = 0.04;
            model.Width = 0.03;
            model.Depth = 0.0335;
            model.accelStaticThresh = 0.05;
            model.gyroStaticThresh = 0.1;
            // Only the gyroscope limit is overridden; MaxAccelMS2 keeps the value read in the
            // constructor.
            model.MaxGyroDPS = 200.0 ;
            // Replaces the constructor's array with a new one, since this setter stores the
            // reference instead of copying.
            model.ImuBFCorrectQ = (new double[] { 0.0, 0.0, 0.0, 1.0 });
            model.ImuToMeasPoint = new double[] { 0.0, 0.0, 0.008 };
            // These go through the copying setters, so the six literals land in the arrays
            // allocated by the constructor.
            model.ImuCalData_Accel = new double[] { 0.000003347457637, 0.99999334266025, 0.0, 0.0019294860341, 0.0, 9.805304326931 };
            model.ImuCalData_Gyro = new double[] { 0.0003219007863339909, -1.3442244134430896E-5,
                -0.00015218594955057257, 0.011874411431000302, 0.00749611692301065, 0.03284607330062875 };
            model.ImuCalData_Mag = new double[] { -0.11094364323319179, -0.00013380342496511464, 
                -2.2150353547609027E-5, 13.81962630526906, -0.6067567837482898, 4.707091462307446 };
            model.SampleFreq_Accel = 100.0;
            model.SampleFreq_Gyro = 100.0;
            model.FlagBravodexONE = true;
            return model;
        }

        /// <summary>
        /// Writes length, width and depth with invariant culture, each followed by a comma; for the
        /// preset the result is "0.04,0.03,0.0335,", trailing comma included.
        /// </summary>
        public string SizeToCSV()
        {
            string[] vect = new string[6];
            vect[0] = Length.ToString(CultureInfo.InvariantCulture);
            vect[1] = ",";
            vect[2] = Width.ToString(CultureInfo.InvariantCulture);
            vect[3] = ",";
            vect[4] = Depth.ToString(CultureInfo.InvariantCulture);
            vect[5] = ",";
            return string.Concat(vect);
        }

    }
}
