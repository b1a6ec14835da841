/*
 * Turns two multi-sensor calibrations, one taken at a low temperature and one at a high
 * temperature, into per-sensor linear temperature terms for the accelerometer, gyro and
 * magnetometer alignment matrices and bias vectors. Initialize runs from both constructors. For
 * each sensor it stores the low calibration's temperature, the high-minus-low temperature span,
 * and the high-minus-low difference of every matrix and vector element. Each getter scales a
 * stored difference by (temperature - reference) / span. The result is the change from the low
 * calibration at that temperature, not an absolute value. All six getters share the reference and
 * span arrays.
 */
using System;

namespace App
{
    internal class SensorCalibrationTable
    {
        /// <summary>
        /// Holds the low calibration temperature for each sensor; the getters subtract it from the
        /// requested temperature.
        /// </summary>
        private double[] referenceTemperatures;
        /// <summary>
        /// Holds the high-minus-low temperature span for each sensor, used as the getters' divisor.
        /// Initialize replaces any span whose magnitude is under 0.2 with 25, so the divisor never
        /// comes near zero.
        /// </summary>
        private double[] temperatureSpans;
        /// <summary>
        /// Holds the high-minus-low 3x3 alignment differences for each sensor; the bias arrays
        /// below hold 3-element differences in the same layout.
        /// </summary>
        private double[][,] accelAlignmentDeltas;
        private double[][,] gyroAlignmentDeltas;
        private double[][,] magAlignmentDeltas;
        private double[][] accelBiasDeltas;
        private double[][] gyroBiasDeltas;
        private double[][] magBiasDeltas;

        /// <summary>
        /// Worked example: reference 20, span 40 and stored element 0.4 at temperature 30 give 0.4
        /// * (30 - 20) / 40 = 0.1. At 60 the result is the full 0.4, and at 20 it is 0. A
        /// sensorIndex outside the table throws IndexOutOfRangeException, and on an empty table
        /// every index does.
        /// </summary>
        internal double[,] GetAccelAlignment(int sensorIndex, double temperature)
        {
            double[,] result = new double[3, 3];
            // Shifting the parameter makes the low calibration temperature the zero point.
            // Temperatures below it flip the sign, and temperatures outside the calibrated range
            // extrapolate linearly.
            temperature -= referenceTemperatures[sensorIndex];
            for (int row = 0; row < 3; ++row)
            {
                for (int column = 0; column < 3; ++column)
                {
                    result[row, column] = accelAlignmentDeltas[sensorIndex][row, column] * temperature / temperatureSpans[sensorIndex];
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the same scaling as GetAccelAlignment to the three bias components, returning a
        /// new array on each call.
        /// </summary>
        internal double[] GetAccelBias(int sensorIndex, double temperature)
        {
            double[] result = new double[3];
            temperature -= referenceTemperatures[sensorIndex];
            for (int row = 0; row < 3; ++row)
            {
                result[row] = accelBiasDeltas[sensorIndex][row] * temperature / temperatureSpans[sensorIndex];
            }
            return result;
        }

        /// <summary>
        /// Gyro counterpart of GetAccelAlignment, using the same per-sensor reference and span.
        /// </summary>
        internal double[,] GetGyroAlignment(int sensorIndex, double temperature)
        {
            double[,] result = new double[3, 3];
            temperature -= referenceTemperatures[sensorIndex];
            for (int row = 0; row < 3; ++row)
            {
                for (int column = 0; column < 3; ++column)
                {
                    result[row, column] = gyroAlignmentDeltas[sensorIndex][row, column] * temperature / temperatureSpans[sensorIndex];
                }
            }
            return result;
        }

        /// <summary>
        /// Gyro counterpart of GetAccelBias.
        /// </summary>
        internal double[] GetGyroBias(int sensorIndex, double temperature)
        {
            double[] result = new double[3];
            temperature -= referenceTemperatures[sensorIndex];
            for (int row = 0; row < 3; ++row)
            {
                result[row] = gyroBiasDeltas[sensorIndex][row] * temperature / temperatureSpans[sensorIndex];
            }
            return result;
        }

        /// <summary>
        /// Magnetometer counterpart of GetAccelAlignment.
        /// </summary>
        internal double[,] GetMagAlignment(int sensorIndex, double temperature)
        {
            double[,] result = new double[3, 3];
            temperature -= referenceTemperatures[sensorIndex];
            for (int row = 0; row < 3; ++row)
            {
                for (int column = 0; column < 3; ++column)
                {
                    result[row, column] = magAlignmentDeltas[sensorIndex][row, column] * temperature / temperatureSpans[sensorIndex];
                }
            }
            return result;
        }

        /// <summary>
        /// Magnetometer counterpart of GetAccelBias.
        /// </summary>
        internal double[] GetMagBias(int sensorIndex, double temperature)
        {
            double[] result = new double[3];
            temperature -= referenceTemperatures[sensorIndex];
            for (int row = 0; row < 3; ++row)
            {
                result[row] = magBiasDeltas[sensorIndex][row] * temperature / temperatureSpans[sensorIndex];
            }
            return result;
        }
        /// <summary>
        /// Builds an empty table. With null inputs Initialize allocates zero-length arrays, so
        /// every getter throws until Initialize is called again with both calibrations.
        /// </summary>
        internal SensorCalibrationTable()
        {
            Initialize(null, null);
        }

        internal SensorCalibrationTable(SyraVel.MultiCalibrationParameterModel lowCalibration, SyraVel.MultiCalibrationParameterModel highCalibration)
        {
            Initialize(lowCalibration, highCalibration);
        }

        /// <summary>
        /// Both arguments must be non-null to build a populated table. Every call replaces all
        /// eight arrays, discarding earlier results.
        /// </summary>
        internal void Initialize(SyraVel.MultiCalibrationParameterModel lowCalibration, SyraVel.MultiCalibrationParameterModel highCalibration)
        {
            if (lowCalibration != null && highCalibration != null)
            {
                // The sensor count comes from lowCalibration alone, and highCalibration is read
                // with the same indices.
                uint numSensors = lowCalibration.NumSensors;
                temperatureSpans = new double[numSensors];
                referenceTemperatures = new double[numSensors];
                accelAlignmentDeltas = new double[numSensors][,];
                gyroAlignmentDeltas = new double[numSensors][,];
                magAlignmentDeltas = new double[numSensors][,];
                accelBiasDeltas = new double[numSensors][];
                gyroBiasDeltas = new double[numSensors][];
                magBiasDeltas = new double[numSensors][];
                for (int sensor = 0; sensor < numSensors; sensor++)
                {
                    temperatureSpans[sensor] = highCalibration.GetTemperature(sensor) - lowCalibration.GetTemperature(sensor);
                    referenceTemperatures[sensor] = lowCalibration.GetTemperature(sensor);
                    // The arrays are allocated before the span check, so a sensor skipped below
                    // still holds zero-filled deltas rather than null entries.
                    accelAlignmentDeltas[sensor] = new double[3, 3];
                    gyroAlignmentDeltas[sensor] = new double[3, 3];
                    magAlignmentDeltas[sensor] = new double[3, 3];
                    accelBiasDeltas[sensor] = new double[3];
                    gyroBiasDeltas[sensor] = new double[3];
                    magBiasDeltas[sensor] = new double[3];
                    // Dividing by so small a span would inflate the slope. Instead the deltas stay
                    // zero and the span becomes 25, so every getter returns zeros for this sensor.
                    if (Math.Abs(temperatureSpans[sensor]) < 0.19999999999999999)
                    {
                        temperatureSpans[sensor] = 25.0;
                        continue;
                    }
                    for (int row = 0; row < 3; ++row)
                    {
                        for (int column = 0; column < 3; ++column)
                        {
                            // Each element is stored as high minus low; the getters divide it by
                            // the span at call time rather than storing a slope.
                            accelAlignmentDeltas[sensor][row, column] = highCalibration.GetAccelAlignmentMatrix(sensor)[row, column] - lowCalibration.GetAccelAlignmentMatrix(sensor)[row, column];
                            gyroAlignmentDeltas[sensor][row, column] = highCalibration.GetGyroAlignmentMatrix(sensor)[row, column] - lowCalibration.GetGyroAlignmentMatrix(sensor)[row, column];
                            magAlignmentDeltas[sensor][row, column] = highCalibration.GetMagAlignmentMatrix(sensor)[row, column] - lowCalibration.GetMagAlignmentMatrix(sensor)[row, column];
                        }
                        // The bias difference is filled inside the row loop, one component per
                        // row.
                        accelBiasDeltas[sensor][row] = highCalibration.GetAccelBiasVector(sensor)[row] - lowCalibration.GetAccelBiasVector(sensor)[row];
                        gyroBiasDeltas[sensor][row] = highCalibration.GetGyroBiasVector(sensor)[row] - lowCalibration.GetGyroBiasVector(sensor)[row];
                        magBiasDeltas[sensor][row] = highCalibration.GetMagBiasVector(sensor)[row] - lowCalibration.GetMagBiasVector(sensor)[row];
                    }
                }
                return;
            }
            // This is the path taken when either calibration is null. All arrays become
            // zero-length, so any getter call throws IndexOutOfRangeException.
            uint emptySensorCount = 0u;
            temperatureSpans = new double[emptySensorCount];
            referenceTemperatures = new double[emptySensorCount];
            accelAlignmentDeltas = new double[emptySensorCount][,];
            gyroAlignmentDeltas = new double[emptySensorCount][,];
            magAlignmentDeltas = new double[emptySensorCount][,];
            accelBiasDeltas = new double[emptySensorCount][];
            gyroBiasDeltas = new double[emptySensorCount][];
            magBiasDeltas = new double[emptySensorCount][];
            for (int sensor = 0; sensor < emptySensorCount; sensor++)
            {
                temperatureSpans[sensor] = 0.0;
                referenceTemperatures[sensor] = 0.0;
                accelAlignmentDeltas[sensor] = new double[3, 3];
                gyroAlignmentDeltas[sensor] = new double[3, 3];
                magAlignmentDeltas[sensor] = new double[3, 3];
                accelBiasDeltas[sensor] = new double[3];
                gyroBiasDeltas[sensor] = new double[3];
                magBiasDeltas[sensor] = new double[3];
            }
        }
    }
}
