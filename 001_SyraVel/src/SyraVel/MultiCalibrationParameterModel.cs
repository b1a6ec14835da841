/*
 * Holds per-IMU calibration data for one sensor pack: accel, gyro and mag alignment matrices, bias
 * vectors and temperature values, with one array entry per IMU. The constructor sets the IMU count
 * from the pack type, allocates the per-IMU arrays and then calls Reset to load stored defaults.
 * Import can later overwrite the values from a matrix with one 28-column row per IMU, passing each
 * row to ImportForSingleIMU. The getters return the stored arrays themselves, so changes made
 * through them alter this model.
 */
using App;

namespace SyraVel
{
    // Set of calibration parameters for every IMU of a sensor pack.
    public class MultiCalibrationParameterModel
    {
        SensorPack _SensorPackType;
        uint _NumSensors;
        /// <summary>
        /// The per-IMU fields are jagged: the outer index is the IMU number from 0 to NumSensors -
        /// 1, and the inner matrices or vectors are created in the constructor.
        /// </summary>
        double[][,] _AccelAlignmentMatrix_T;
        double[][,] _GyroAlignmentMatrix_T;
        double[][,] _MagAlignmentMatrix_T;
        double[][] _AccelBiasVector;
        double[][] _GyroBiasVector;
        double[][] _MagBiasVector;
        double[][] _Temperature;

        public MultiCalibrationParameterModel(SensorPack sensorPackType)
        {
            SensorPackType = sensorPackType;
            // This stored default count applies to any pack type that the switch below does not
            // list.
            NumSensors = (uint)EmbeddedResources.ReadInt(15792);
            switch (sensorPackType)
            {
                case SensorPack.Mimu4444:
                    NumSensors = (uint)EmbeddedResources.ReadInt(15796);
                    break;
                case SensorPack.Bravodex8:
                    NumSensors = (uint)EmbeddedResources.ReadInt(15800);
                    break;
                case SensorPack.Bravodex24:
                    NumSensors = (uint)EmbeddedResources.ReadInt(15804);
                    break;
                case SensorPack.Bravodex48:
                    NumSensors = (uint)EmbeddedResources.ReadInt(15808);
                    break;
            }
            // Allocate memory for matrices
            _AccelAlignmentMatrix_T = new double[NumSensors][,];
            _GyroAlignmentMatrix_T = new double[NumSensors][,];
            _MagAlignmentMatrix_T = new double[NumSensors][,];
            _AccelBiasVector = new double[NumSensors][];
            _GyroBiasVector = new double[NumSensors][];
            _MagBiasVector = new double[NumSensors][];
            _Temperature = new double[NumSensors][];
            for (int imu = EmbeddedResources.ReadInt(15812); imu < NumSensors; imu += EmbeddedResources.ReadInt(15856))
            {
                _AccelAlignmentMatrix_T[imu] = new double[EmbeddedResources.ReadInt(15816), EmbeddedResources.ReadInt(15820)];
                _GyroAlignmentMatrix_T[imu] = new double[EmbeddedResources.ReadInt(15824), EmbeddedResources.ReadInt(15828)];
                _MagAlignmentMatrix_T[imu] = new double[EmbeddedResources.ReadInt(15832), EmbeddedResources.ReadInt(15836)];
                _AccelBiasVector[imu] = new double[EmbeddedResources.ReadInt(15840)];
                _GyroBiasVector[imu] = new double[EmbeddedResources.ReadInt(15844)];
                _MagBiasVector[imu] = new double[EmbeddedResources.ReadInt(15848)];
                _Temperature[imu] = new double[EmbeddedResources.ReadInt(15852)];
            }
            Reset();
        }

        public SensorPack SensorPackType
        {
            get { return _SensorPackType; }
            private set { _SensorPackType = value; }
        }
        public uint NumSensors
        {
            get { return _NumSensors; }
            private set { _NumSensors = value; }
        }

        // Copies entire parameter set from data matrix.
        // Data matrix must have one row for each IMU.
        public bool Import(double[,] data) 
        {
            bool success = false;
            if (data != null)
            {  // I have some parameter data to recieve.
                // Data is accepted only as NumSensors rows by 28 columns; for example, 4 IMUs need
                // a 4 x 28 matrix of 112 values. Null or any other shape returns false and leaves
                // the stored parameters unchanged.
                if (data.Length == (NumSensors * 28))
                { // I have enough parameter data 
                    // The length test alone would also pass a 28 x 4 matrix for 4 IMUs; the
                    // upper-bound tests reject that shape.
                    if (data.Rank == 2 && 
                        data.GetUpperBound(0) == (NumSensors - 1) && 
                        data.GetUpperBound(1) == (28 - 1))
                    { // I have the right shape data

                        for (int imu = 0; imu < NumSensors; imu++)
                        {
                            ImportForSingleIMU(data, imu);
                        }
                        success = true;
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Copies one row of source into the given IMU's parameters. A running column index k walks
        /// the row: for each alignment element, the accel, gyro and mag values sit at k and at two
        /// stored offsets from k, and then k advances by a stored step. The bias vectors follow the
        /// same pattern and continue from where the matrices left k. The temperature entries come
        /// from fixed stored columns that do not depend on k.
        /// </summary>
        void ImportForSingleIMU(double[,] source, int imu)
        {
            int k = EmbeddedResources.ReadInt(11415);
            // j is the outer loop and i the inner one, so within each second index, k runs through
            // the first index fastest.
            for (int j = EmbeddedResources.ReadInt(11419); j < EmbeddedResources.ReadInt(11451); j += EmbeddedResources.ReadInt(11447))
            {
                for (int i = EmbeddedResources.ReadInt(11423); i < EmbeddedResources.ReadInt(11443); i += EmbeddedResources.ReadInt(11439))
                {
                        _AccelAlignmentMatrix_T[imu][i, j] = source[imu, k + 0];
                        _GyroAlignmentMatrix_T[imu][i, j] = source[imu, k + EmbeddedResources.ReadInt(11427)];
                        _MagAlignmentMatrix_T[imu][i, j] = source[imu, k + EmbeddedResources.ReadInt(11431)];
                        k += EmbeddedResources.ReadInt(11435);
                }
            }
            for (int i = EmbeddedResources.ReadInt(11455); i < EmbeddedResources.ReadInt(11475); i += EmbeddedResources.ReadInt(11471))
            {
                    _AccelBiasVector[imu][i] = source[imu, k + 0];
                    _GyroBiasVector[imu][i] = source[imu, k + EmbeddedResources.ReadInt(11459)];
                    _MagBiasVector[imu][i] = source[imu, k + EmbeddedResources.ReadInt(11463)];
                    k += EmbeddedResources.ReadInt(11467);
            }
            _Temperature[imu][EmbeddedResources.ReadInt(11479)] = source[imu, EmbeddedResources.ReadInt(11483)]; 
            _Temperature[imu][EmbeddedResources.ReadInt(11487)] = source[imu, EmbeddedResources.ReadInt(11491)]; 
            _Temperature[imu][EmbeddedResources.ReadInt(11495)] = source[imu, EmbeddedResources.ReadInt(11499)]; 
        }

        /// <summary>
        /// The stored array is returned, not a copy, so writing to it changes this model's
        /// calibration.
        /// </summary>
        public double[] GetAccelBiasVector(int imu)
        {
            return _AccelBiasVector[imu];
        }
        public double[] GetGyroBiasVector(int imu)
        {
            return _GyroBiasVector[imu];
        }
        public double[] GetMagBiasVector(int imu)
        {
            return _MagBiasVector[imu];
        }
        public double[,] GetAccelAlignmentMatrix(int imu)
        {
            return _AccelAlignmentMatrix_T[imu];
        }
        public double[,] GetGyroAlignmentMatrix(int imu)
        {
            return _GyroAlignmentMatrix_T[imu];
        }
        public double[,] GetMagAlignmentMatrix(int imu)
        {
            return _MagAlignmentMatrix_T[imu];
        }
        public double GetTemperature(int imu)
        {
            // Returns a single entry of the IMU's temperature array, at a stored index.
            return _Temperature[imu][EmbeddedResources.ReadInt(11503)];
        }
        /// <summary>
        /// Restores default parameters. The branch depends on whether the pack type's integer value
        /// equals a stored value.
        /// </summary>
        public void Reset()
        {
            if ((int)SensorPackType == EmbeddedResources.ReadInt(11507))
            {
                // Load the stored default alignment matrices.
                for (int offset = 11511; offset <= 15506; offset += 85)
                {
                    double[,] matrix = new double[EmbeddedResources.ReadInt(offset + 4), EmbeddedResources.ReadInt(offset + 8)];
                    EmbeddedResources.CopyBlock(matrix, offset + 12);
                    _AccelAlignmentMatrix_T[EmbeddedResources.ReadInt(offset)] = matrix;
                }
                // The IMU bounds of this loop come from stored values, not from NumSensors.
                for (int imu = EmbeddedResources.ReadInt(15591); imu < EmbeddedResources.ReadInt(15643); imu += EmbeddedResources.ReadInt(15639))
                {
                    for (int axis = EmbeddedResources.ReadInt(15595); axis < EmbeddedResources.ReadInt(15635); axis += EmbeddedResources.ReadInt(15631))
                    {
                        _AccelBiasVector[imu][axis] = EmbeddedResources.ReadDouble(15599);
                        _GyroBiasVector[imu][axis] = EmbeddedResources.ReadDouble(15607);
                        _MagBiasVector[imu][axis] = EmbeddedResources.ReadDouble(15615);
                        _Temperature[imu][axis] = EmbeddedResources.ReadDouble(15623);

                        // The gyro matrix is built from the accel matrix before the accel matrix
                        // is replaced by its transpose. Swapping these two lines would change what
                        // the gyro matrix receives.
                        _GyroAlignmentMatrix_T[imu] = AttitudeMath.Transpose(_AccelAlignmentMatrix_T[imu]);
                        _AccelAlignmentMatrix_T[imu] = AttitudeMath.Transpose(_AccelAlignmentMatrix_T[imu]);
                    }
                }
            }
            else
            {
                for (int imu = EmbeddedResources.ReadInt(15647); imu < NumSensors; imu += EmbeddedResources.ReadInt(15788))
                {
                    // A new matrix is built for each IMU from the same stored block. The IMUs
                    // therefore share values but not array instances, so a later change to one
                    // IMU's matrix leaves the others alone.
                    double[,] matrix = new double[EmbeddedResources.ReadInt(15651), EmbeddedResources.ReadInt(15655)];
                    EmbeddedResources.CopyBlock(matrix, 15659);
                    _AccelAlignmentMatrix_T[imu] = matrix;
                    for (int i = EmbeddedResources.ReadInt(15732); i < EmbeddedResources.ReadInt(15784); i += EmbeddedResources.ReadInt(15780))
                    {
                        _AccelBiasVector[imu][i] = EmbeddedResources.ReadDouble(15736);
                        _GyroBiasVector[imu][i] = EmbeddedResources.ReadDouble(15744);
                        _MagBiasVector[imu][i] = EmbeddedResources.ReadDouble(15752);
                        _Temperature[imu][i] = EmbeddedResources.ReadDouble(15760);
                        // The gyro alignment matrix is filled element by element from the accel
                        // one, so the two stay separate arrays whose covered entries start out
                        // equal.
                        for (int j = EmbeddedResources.ReadInt(15768); j < EmbeddedResources.ReadInt(15776); j += EmbeddedResources.ReadInt(15772))
                        {
                            _GyroAlignmentMatrix_T[imu][i, j] = _AccelAlignmentMatrix_T[imu][i, j];
                        }
                    }
                }
            }
        }
    }
}
