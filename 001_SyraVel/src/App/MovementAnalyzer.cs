/*
 * Buffers accelerometer samples as SignalState entries, runs them through filter stages and a
 * static check, then turns one step of movement into drift-corrected acceleration, velocity and
 * position that are written into the engine's result. AddSample range-checks each sample and
 * checks its timing, and AppendStep filters it and marks stillness a filter delay later.
 * UpdateStep and IsMeasurementComplete attach orientation readings from the engine's secondary
 * processor and advance lastProcessedIndex. ProcessMeasurement relies on the boundary index fields
 * already pointing into the buffer, and runs IntegrateVelocity, FinalizeResult and AddFlightPoints
 * in that order. A separate path averages calibration points and fits scale and offset terms with
 * a curve fitter in BuildCalibration, and Reset and Reinitialize clear or rebuild the shared
 * state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SyraVel;

namespace App {
    /// <summary>
    /// The engine which drives measurements from the Bravodex suite.
    /// </summary>
    internal partial class MovementAnalyzer {
        /// <summary>
        /// Minimum allowable packet acceleration time delta
        /// Before an error flag is activated
        /// </summary>
        internal double StepTimeLowerBound;
        /// <summary>
        /// Maximum allowable packet acceleration time delta
        /// Before an error flag is activated
        /// </summary>
        internal double StepTimeUpperBound;

        /// <summary>
        /// Most recent measurement status
        /// </summary>
        internal StatusFlag CurrentStatus;

        /// <summary>
        /// Stores incoming IMU data
        /// </summary>
        private List<SignalState> steps;

        /// <summary>
        /// Source of BravodexEngine settings
        /// </summary>
        private BravodexEngine engine;

        /// <summary>
        /// Time for the accelerometer period, since it's supposed to be constant
        /// </summary>
        private double samplePeriod;

        /// <summary>
        /// Sample rate for accelerometer and gyro
        /// </summary>
        private double sampleRate;

        /// <summary>
        /// Filter stages for incoming packages.
        /// </summary>
        private FilterBase[] filters;

        /// <summary>
        /// For checking whether movement has begun
        /// </summary>
        private double staticThreshold;

        /// <summary>
        /// Index of the last processed package.
        /// </summary>
        private int lastProcessedIndex;

        /// <summary>
        /// Counter that both Reset and Reinitialize set back to a stored start value.
        /// </summary>
        private int headingSampleCount;

        /// <summary>
        /// Local gravity magnitude
        /// </summary>
        private double gravity;

        /// <summary>
        /// Starts equal to the local gravity magnitude; ProcessMeasurement replaces it with the
        /// norm of the mean estimate between the first and second location indices.
        /// </summary>
        private double referenceMagnitude;

        /// <summary>
        /// Identifies the first index of the second stationary location
        /// </summary>
        private int secondWaitStart;

        /// <summary>
        /// Identifies the last index of the second stationary location
        /// </summary>
        private int secondWaitEnd;

        /// <summary>
        /// Boundary index whose timestamp FinalizeResult writes into TimesFL and whose value
        /// BuildSummary prints first.
        /// </summary>
        private int loopEndIndex;

        /// <summary>
        /// Index of the last package before the step
        /// </summary>
        private int stepStartIndex;

        /// <summary>
        /// ID of the first location
        /// </summary>
        private int firstLocationIndex;

        /// <summary>
        /// ID of the second location
        /// </summary>
        private int secondLocationIndex;

        /// <summary>
        /// Boundary index that Reinitialize sets back to a stored start value together with the
        /// other step indices.
        /// </summary>
        private int lastGyroIndex;

        /// <summary>
        /// Reinitialize sets this back to a stored start value together with the other step
        /// indices.
        /// </summary>
        private int secondWaitFirstIndex;

        /// <summary>
        /// Set from a stored value by Reinitialize.
        /// </summary>
        private int motorDelay;

        /// <summary>
        /// Number of packages filled in by interpolation
        /// </summary>
        private int interpolatedCount;

        /// <summary>
        /// Index pairs that Reset clears and trims to release capacity, and that Reinitialize
        /// clears.
        /// </summary>
        private List<IndexPair> levelTransforms;

        /// <summary>
        /// Dead band length in samples: DeadBandTime divided by samplePeriod and rounded, then held
        /// between two stored limits by the constructor.
        /// </summary>
        private int deadBandSamples;

        /// <summary>
        /// Number of packages at the start of a step in which jerk is not checked.
        /// </summary>
        private int noJerkSamples;

        /// <summary>
        /// Whether the jerk threshold was exceeded during the measurement.
        /// </summary>
        internal bool JerkDetected;

        /// <summary>
        /// Copied into IsEnabled of every sample that AppendStep or Reinitialize handles;
        /// SetStationaryFrom overwrites it, so later samples inherit the most recent enabled state.
        /// </summary>
        private bool initialDiscontinuityFound;

        /// <summary>
        /// Default tolerance.
        /// </summary>
        internal const double DefaultTolerance = 0.1;

        /// <summary>
        /// When set, IsMeasurementComplete returns a comparison of UseGyroCorrection with a stored
        /// value instead of its default stored result.
        /// </summary>
        internal bool LegacyDetection;

        /// <summary>
        /// Passed to SignalState.Load for new samples and to every CorrectPosition call; when set,
        /// FinalizeResult also rotates both reported orientations by a fixed quaternion.
        /// </summary>
        internal bool UseGyroCorrection;

        /// <summary>
        /// Per-axis magnitudes that GetSampleAt adds to each position component in the direction of
        /// that component's sign, moving values away from zero.
        /// </summary>
        private double[] noiseOffsets;

        private double nextPeriod;

        /// <summary>
        /// Collected calibration points.
        /// </summary>
        private List<ChannelState> calibrationPoints;

        /// <summary>
        /// Stores which calibration slots are filled
        /// </summary>
        private bool[] calibrationSlots;

        /// <summary>
        /// Position correction that ProcessMeasurement computes for the first location;
        /// GetLastMeasurementSummary prints it together with its norm.
        /// </summary>
        private double[] lastCorrection;

        /// <summary>
        /// Whether an error in acceleration was discovered
        /// </summary>
        public bool FlagAccelError { get; private set; }

        private bool accelTransferBlocked;

        /// <summary>
        /// Whether a crash impact was detected
        /// </summary>
        public bool FlagCrashImpact { get; private set; }

        /// <summary>
        /// Width of the trailing mean used for the static check when the checked filter stage is
        /// disabled; when that stage is enabled the field keeps its default of zero.
        /// </summary>
        private int smoothingWindow;

        internal MovementAnalyzer(BravodexEngine owner) {
            // Each numeric setting below is read from the embedded resource table by its offset.
            gravity = EmbeddedResources.ReadDouble(10297);
            referenceMagnitude = EmbeddedResources.ReadDouble(10305);
            levelTransforms = new List<IndexPair>();
            initialDiscontinuityFound = EmbeddedResources.ReadInt(10313) != 0;
            // Array sizes for the noise offsets, calibration slots and last correction come from
            // stored counts, so their lengths are fixed for the life of the analyzer.
            noiseOffsets = new double[EmbeddedResources.ReadInt(10317)];
            nextPeriod = EmbeddedResources.ReadDouble(10321);
            calibrationPoints = new List<ChannelState>();
            calibrationSlots = new bool[EmbeddedResources.ReadInt(10329)];
            lastCorrection = new double[EmbeddedResources.ReadInt(10333)];
            engine = owner;
            steps = new List<SignalState>();
            // The sample rate comes from the device model, and samplePeriod is a stored numerator
            // divided by it, so every time-to-sample conversion below depends on this rate.
            sampleRate = engine.Options.DevModel.SampleFreq_Accel;
            samplePeriod = EmbeddedResources.ReadDouble(10337) / sampleRate;
            // The stage chosen by a stored index is checked here for IsEnabled, and the Delay of a
            // stage is used throughout as the lag between appending a sample and judging it.
            filters = FilterBase.CreateFilters(engine.Options, sampleRate, EmbeddedResources.ReadInt(10345));
            if (!filters[EmbeddedResources.ReadInt(10349)].IsEnabled) {
                // With the chosen stage disabled, a trailing mean takes its place; its width is
                // the shorter of the pause-location and first-location minimum durations, each
                // rounded to whole samples.
                int nDurationPL = (int)Math.Round(engine.Options.MinDurationPL / samplePeriod);
                int nDurationFL = (int)Math.Round(engine.Options.MinDurationFL / samplePeriod);
                smoothingWindow = Math.Min(nDurationFL, nDurationPL);
            }
            // The allowed gap between timestamps is samplePeriod scaled by a stored factor that
            // accelDtTolerance widens for the upper bound and narrows for the lower; AddSample
            // compares gaps only against the upper bound.
            StepTimeUpperBound = samplePeriod * (EmbeddedResources.ReadDouble(10353) + engine.Options.DevModel.accelDtTolerance);
            StepTimeLowerBound = samplePeriod * (EmbeddedResources.ReadDouble(10361) - engine.Options.DevModel.accelDtTolerance);
            // Local gravity is the norm of the ellipsoid terms for the configured latitude and
            // altitude, and referenceMagnitude starts from the same value.
            gravity = AttitudeMath.Norm(AttitudeMath.ComputeEllipsoidTerms(owner.Options.Latitude, owner.Options.Altitude));
            referenceMagnitude = gravity;
            // Threshold that CheckTolerance uses to decide whether a sample counts as static.
            staticThreshold = engine.Options.DevModel.accelStaticThresh;
            deadBandSamples = (int)Math.Round(engine.Options.DeadBandTime / samplePeriod);
            // The rounded dead band is held between a stored lower and upper limit, so very short
            // or very long DeadBandTime settings cannot give an extreme sample count.
            if (deadBandSamples < EmbeddedResources.ReadInt(10369)) {
                deadBandSamples = EmbeddedResources.ReadInt(10373);
            }
            if (deadBandSamples > EmbeddedResources.ReadInt(10377)) {
                deadBandSamples = EmbeddedResources.ReadInt(10381);
            }
            // NoJerkWindow is multiplied by the sample rate and rounded; for example 0.05 at 200
            // Hz gives 10 samples at the start of a step in which jerk is not checked.
            noJerkSamples = (int)Math.Round(engine.Options.NoJerkWindow * sampleRate);
            // All three flags start from stored values; only Reset and the checks in this class
            // change them later.
            UseGyroCorrection = EmbeddedResources.ReadInt(10385) != 0;
            FlagAccelError = EmbeddedResources.ReadInt(10389) != 0;
            FlagCrashImpact = EmbeddedResources.ReadInt(10393) != 0;
        }

        /// <summary>
        /// Returns the size of the current package queue.
        /// </summary>
        internal int StepCount {
            get {
                return steps.Count;
            }
        }

        /// <summary>
        /// Returns the array index of the last processed package
        /// </summary>
        internal int CurrentStepIndex {
            get {
                return lastProcessedIndex;
            }
        }

        /// <summary>
        /// Clears incoming data.
        /// </summary>
        internal void Reset() {
            steps.Clear();
            // Clearing and trimming releases the buffers' capacity, so memory from a long earlier
            // measurement is not kept.
            steps.TrimExcess();
            levelTransforms.Clear();
            levelTransforms.TrimExcess();
            // samplePeriod is rebuilt from the sampleRate already held; Reset does not reread the
            // rate from options, Reinitialize does.
            samplePeriod = EmbeddedResources.ReadDouble(7118) / sampleRate;
            lastProcessedIndex = EmbeddedResources.ReadInt(7126);
            // Each filter stage in the loop's stored range is reset, so no filter history carries
            // into the next measurement.
            for (int a = EmbeddedResources.ReadInt(7130); a < EmbeddedResources.ReadInt(7138); a += EmbeddedResources.ReadInt(7134)) {
                filters[a].Reset();
            }
            // The counters and flags return to stored start values; boundary indices and status
            // are left for Reinitialize.
            headingSampleCount = EmbeddedResources.ReadInt(7142);
            interpolatedCount = EmbeddedResources.ReadInt(7146);
            UseGyroCorrection = EmbeddedResources.ReadInt(7150) != 0;
            FlagAccelError = EmbeddedResources.ReadInt(7154) != 0;
            FlagCrashImpact = EmbeddedResources.ReadInt(7158) != 0;
        }

        /// <summary>
        /// Reinitializes all object-level variables used in the measurement
        /// </summary>
        internal void Reinitialize() {
            // Unlike Reset, this rereads the sample rate and rebuilds the filter stages from
            // current options, then replays every buffered sample through the new stages.
            sampleRate = engine.Options.DevModel.SampleFreq_Accel;
            samplePeriod = EmbeddedResources.ReadDouble(7162) / sampleRate;
            filters = FilterBase.CreateFilters(engine.Options, sampleRate, EmbeddedResources.ReadInt(7170));
            lastProcessedIndex = EmbeddedResources.ReadInt(7174);
            headingSampleCount = EmbeddedResources.ReadInt(7178);
            // Gravity is recomputed in case latitude or altitude changed, and referenceMagnitude
            // returns to it.
            gravity = AttitudeMath.Norm(AttitudeMath.ComputeEllipsoidTerms(engine.Options.Latitude, engine.Options.Altitude));
            referenceMagnitude = gravity;
            // All step boundary indices return to stored start values, so ProcessMeasurement must
            // not run until they are found again.
            secondWaitStart = EmbeddedResources.ReadInt(7182);
            secondWaitEnd = EmbeddedResources.ReadInt(7186);
            loopEndIndex = EmbeddedResources.ReadInt(7190);
            stepStartIndex = EmbeddedResources.ReadInt(7194);
            firstLocationIndex = EmbeddedResources.ReadInt(7198);
            secondLocationIndex = EmbeddedResources.ReadInt(7202);
            lastGyroIndex = EmbeddedResources.ReadInt(7206);
            secondWaitFirstIndex = EmbeddedResources.ReadInt(7210);
            motorDelay = EmbeddedResources.ReadInt(7214);
            levelTransforms.Clear();
            LegacyDetection = EmbeddedResources.ReadInt(7218) != 0;
            UseGyroCorrection = EmbeddedResources.ReadInt(7222) != 0;
            // CurrentStatus restarts from a stored status; each replayed sample below takes on
            // this status.
            CurrentStatus = (StatusFlag)EmbeddedResources.ReadInt(7226);
            initialDiscontinuityFound = EmbeddedResources.ReadInt(7230) != 0;
            noiseOffsets = new double[EmbeddedResources.ReadInt(7234)];
            nextPeriod = EmbeddedResources.ReadDouble(7238);
            // indx advances together with the foreach, so each replayed sample knows its own
            // position in the buffer.
            int indx = EmbeddedResources.ReadInt(7246);
            foreach (SignalState step in steps) {
                // Each sample passes through Reflect and then the same filtering and static check
                // as in AppendStep, but its Interval is left as it was.
                step.Reflect();
                step.IsEnabled = initialDiscontinuityFound;
                step.Status = CurrentStatus;
                double[] average;
                if (indx == 0) {
                    // First element primes the filter stages.
                    for (int j = EmbeddedResources.ReadInt(7250); j < filters[EmbeddedResources.ReadInt(7258)].Delay; j += EmbeddedResources.ReadInt(7254)) {
                        step.ApplyStages(filters);
                    }
                }
                else {
                    step.ApplyStages(filters);
                }
                // A fresh mean is built for each sample; it stays all zero when the checked filter
                // stage is enabled.
                average = new double[EmbeddedResources.ReadInt(7262)];
                if (!filters[EmbeddedResources.ReadInt(7266)].IsEnabled) {
                    // Trailing mean of earlier samples' Outputs: k is capped by smoothingWindow
                    // and by how many samples precede this one, and each term is divided by k, so
                    // the sum is already the mean.
                    for (int k = Math.Min(smoothingWindow, indx - EmbeddedResources.ReadInt(7270)), l = EmbeddedResources.ReadInt(7274); l < k; l += EmbeddedResources.ReadInt(7294)) {
                        for (int m = EmbeddedResources.ReadInt(7278); m < EmbeddedResources.ReadInt(7290); m += EmbeddedResources.ReadInt(7286)) {
                            average[m] += steps[indx - EmbeddedResources.ReadInt(7282) - k + l].Outputs[m] / k;
                        }
                    }
                }
                // The static decision is stored a filter delay back, because the filtered output
                // lags the input by that many samples.
                bool isStatic = step.CheckTolerance(staticThreshold, average);
                // Nothing is stored until enough samples exist for that earlier index to be inside
                // the buffer.
                if (indx - filters[EmbeddedResources.ReadInt(7298)].Delay >= EmbeddedResources.ReadInt(7302)) {
                    steps[indx - filters[EmbeddedResources.ReadInt(7306)].Delay].IsValidX = isStatic;
                }
                indx += EmbeddedResources.ReadInt(7310);
            }
        }

        /// <summary>
        /// Fits calibration parameters from the collected calibration points and applies them to the device model.
        /// </summary>
        internal CalibrationParameterModel BuildCalibration() {
            CalibrationParameterModel calibration = new CalibrationParameterModel();
            // One azimuth and one elevation angle are kept per calibration point, in the stored
            // array lengths.
            double[] lonAccel = new double[EmbeddedResources.ReadInt(7314)];
            double[] latAccel = new double[EmbeddedResources.ReadInt(7318)];
            // Azimuth is atan2 of two averaged sample components; elevation is atan2 of a negated
            // component against the root of a sum of powers of two others, computed from each
            // point's Samples.
            for (int i = EmbeddedResources.ReadInt(7322); i < EmbeddedResources.ReadInt(7366); i += EmbeddedResources.ReadInt(7362)) {
                lonAccel[i] = Math.Atan2(calibrationPoints[i].Samples[EmbeddedResources.ReadInt(7326)], calibrationPoints[i].Samples[EmbeddedResources.ReadInt(7330)]);
                latAccel[i] = Math.Atan2(-calibrationPoints[i].Samples[EmbeddedResources.ReadInt(7334)], Math.Sqrt(Math.Pow(calibrationPoints[i].Samples[EmbeddedResources.ReadInt(7338)], EmbeddedResources.ReadDouble(7342)) + Math.Pow(calibrationPoints[i].Samples[EmbeddedResources.ReadInt(7350)], EmbeddedResources.ReadDouble(7354))));
            }
            // The parameter vector starts from a stored block, and each point's two angles are
            // written into slots computed from the point index, where EvaluateFitModel reads them
            // back.
            double[] p = new double[EmbeddedResources.ReadInt(7370)];
            EmbeddedResources.CopyBlock(p, 7374);
            for (int ix = EmbeddedResources.ReadInt(7520); ix < EmbeddedResources.ReadInt(7540); ix += EmbeddedResources.ReadInt(7536)) {
                p[EmbeddedResources.ReadInt(7524) * ix] = lonAccel[ix];
                p[EmbeddedResources.ReadInt(7528) * ix + EmbeddedResources.ReadInt(7532)] = latAccel[ix];
            }
            // The fit state carries the collected points and the local gravity magnitude, which
            // EvaluateFitModel uses to scale every modelled direction.
            MovementAnalyzer.CalibrationFitState fitState = new MovementAnalyzer.CalibrationFitState();
            fitState.Points = calibrationPoints;
            double[] constantArgs = new double[EmbeddedResources.ReadInt(7544)];
            constantArgs[EmbeddedResources.ReadInt(7548)] = AttitudeMath.Norm(AttitudeMath.ComputeEllipsoidTerms(engine.Options.Latitude, engine.Options.Altitude));
            fitState.InitialGuess = constantArgs;
            int m1 = EmbeddedResources.ReadInt(7552);
            int m2 = EmbeddedResources.ReadInt(7556);
            WorkingState[] workspace = null;
            ModelParameters modelParameters = null;
            SimulationState results = new SimulationState(EmbeddedResources.ReadInt(7560));
            // The fitter adjusts p in place to minimise the residuals from EvaluateFitModel; the
            // scale and offset terms are read back from p afterwards.
            int result = CurveFitter.Fit(new MPFitLib.mp_func(EvaluateFitModel), m1, m2, p, workspace, modelParameters, fitState, ref results, null);
            for (int i = EmbeddedResources.ReadInt(7564); i < EmbeddedResources.ReadInt(7596); i += EmbeddedResources.ReadInt(7592)) {
                // Each axis gets a stored constant divided by its fitted scale term in a matrix
                // slot, and its fitted offset, negated, in an offset slot.
                calibration.CalDataAccel[i * EmbeddedResources.ReadInt(7568) + i] = EmbeddedResources.ReadDouble(7572) / p[i + EmbeddedResources.ReadInt(7580)];
                calibration.CalDataAccel[i + EmbeddedResources.ReadInt(7584)] = -p[i + EmbeddedResources.ReadInt(7588)];
            }
            // Static thresholds for accel and gyro are stored base values times stored factors.
            double threshAccel = EmbeddedResources.ReadDouble(7600);
            double threshGyro = EmbeddedResources.ReadDouble(7608);
            calibration.calStaticThresholdAccel = threshAccel * EmbeddedResources.ReadDouble(7616);
            calibration.calStaticThresholdGyro = threshGyro * EmbeddedResources.ReadDouble(7624);
            // Accel, gyro and magnetometer entries are copied into the device model; AddSample
            // reads ImuCalData_Accel when loading samples, so later samples use the new accel
            // values.
            for (int i = EmbeddedResources.ReadInt(7632); i < EmbeddedResources.ReadInt(7640); i += EmbeddedResources.ReadInt(7636)) {
                engine.Options.DevModel.ImuCalData_Accel[i] = calibration.CalDataAccel[i];
                engine.Options.DevModel.ImuCalData_Gyro[i] = calibration.CalDataGyro[i];
                engine.Options.DevModel.ImuCalData_Mag[i] = calibration.CalDataMag[i];
            }
            return calibration;
        }

        /// <summary>
        /// Sets the measurement status from the detected locations
        /// </summary>
        internal void UpdateStatus() {
            // A first location after the end of the second wait is reported as a partially
            // calibrated device; any other order is reported as success.
            if (firstLocationIndex > secondWaitEnd) {
                engine.Result.MeasurementStatus = StatusFlag.Error_Device_Cylindrical_Partially_Calibrated;
            } else {
                engine.Result.MeasurementStatus = StatusFlag.Success;
            }
        }

        /// <summary>
        /// Addresses flight point requests between two indices
        /// </summary>
        /// <param name="lower">Lower index of assessment range</param>
        /// <param name="upper">Higher index of assessment range.</param>
        void AddFlightPoints(int lower, int upper) {
            // Nothing is added unless flight points are enabled; EndPoints spaces points by
            // distance and MiddlePoints by time, and any other kind leaves the list null.
            if (engine.Options.FlagFlightPoints) {
                List<int> apiFP = null;
                switch (engine.Options.stepKind) {
                    case BravodexEngineOptions.FlightPointStepKind.EndPoints:
                        apiFP = FindFlightPointsByDistance(lower, upper);
                        break;
                    case BravodexEngineOptions.FlightPointStepKind.MiddlePoints:
                        apiFP = FindFlightPointsByTime(lower, upper);
                        break;
                }
                if (apiFP != null) {
                    foreach (int i in apiFP) {
                        // Only the first point ever added to the result and the range's upper end
                        // are marked as measurements; every other index becomes a flight point.
                        if (engine.Result.Points2.Count == 0 || i == upper) {
                            engine.Result.Points2.Add(new BravodexPoint(steps[i].Tertiary.Position, BravodexPoint.BravodexPointTypeEnum.Meaurement));
                        } else {
                            engine.Result.Points2.Add(new BravodexPoint(steps[i].Tertiary.Position, BravodexPoint.BravodexPointTypeEnum.FlightPoint));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Addresses flight point requests between two indices by travelled distance
        /// </summary>
        /// <param name="lower">Lower index of assessment range</param>
        /// <param name="upper">Higher index of assessment range.</param>
        List<int> FindFlightPointsByDistance(int lower, int upper) {
            // The returned list always starts with lower and ends with upper, with spaced points
            // in between.
            List<int> rv = new List<int>();
            rv.Add(lower);
            double travelled = EmbeddedResources.ReadDouble(7868);
            double lastTravelled = EmbeddedResources.ReadDouble(7876);
            // Distance accumulates between consecutive positions; when the running total crosses
            // flightPointStep, the candidate on the nearer side of the crossing is chosen and both
            // totals restart from stored values.
            for (int i = lower + EmbeddedResources.ReadInt(7884); i <= upper; i += EmbeddedResources.ReadInt(7936)) {
                double[] hrzDistVector = AttitudeMath.SubtractVectors(steps[i].Tertiary.Position, steps[i - EmbeddedResources.ReadInt(7888)].Tertiary.Position);
                // Euclidean length built from the selected components of the position difference
                // between neighbouring samples.
                double hrzDist = Math.Sqrt(hrzDistVector[EmbeddedResources.ReadInt(7892)] * hrzDistVector[EmbeddedResources.ReadInt(7896)] + hrzDistVector[EmbeddedResources.ReadInt(7900)] * hrzDistVector[EmbeddedResources.ReadInt(7904)] + hrzDistVector[EmbeddedResources.ReadInt(7908)] * hrzDistVector[EmbeddedResources.ReadInt(7912)]);
                lastTravelled = travelled;
                travelled += hrzDist;
                if ((engine.Options.flightPointStep > lastTravelled) && (engine.Options.flightPointStep <= travelled)) {
                    // Example: with flightPointStep 0.5, lastTravelled 0.4 and travelled 0.7, 0.1
                    // is less than 0.2, so the earlier candidate index is added instead of i.
                    if (engine.Options.flightPointStep - lastTravelled < travelled - engine.Options.flightPointStep) {
                        rv.Add(i - EmbeddedResources.ReadInt(7916));
                    } else {
                        rv.Add(i);
                    }
                    travelled = EmbeddedResources.ReadDouble(7920);
                    lastTravelled = EmbeddedResources.ReadDouble(7928);
                }
            }
            rv.Add(upper);
            return rv;
        }

        /// <summary>
        /// Addresses flight point requests between two indices by elapsed time.
        /// </summary>
        /// <param name="lower">Lower index of assessment range</param>
        /// <param name="upper">Higher index of assessment range.</param>
        List<int> FindFlightPointsByTime(int lower, int upper) {
            // Starts with lower and ends with upper; elapsed time is measured from the last chosen
            // index, so spacing restarts at each chosen point.
            List<int> rv = new List<int>();
            rv.Add(lower);
            int lastChosen = lower;
            // This loop covers the range given by the lower and upper arguments.
            for (int i = lower + EmbeddedResources.ReadInt(7940); i <= upper; i += EmbeddedResources.ReadInt(7952)) {
                double previousElapsed = steps[i - EmbeddedResources.ReadInt(7940)].Timestamp - steps[lastChosen].Timestamp;
                double elapsed = steps[i].Timestamp - steps[lastChosen].Timestamp;
                // Example: with flightPointStep 1.0, previousElapsed 0.9 and elapsed 1.3, 0.1 is
                // less than 0.3, so a point is added and lastChosen moves to it.
                if (engine.Options.flightPointStep - previousElapsed < elapsed - engine.Options.flightPointStep) {
                    if (engine.Options.flightPointStep - previousElapsed < elapsed - engine.Options.flightPointStep) {
                        lastChosen = i - EmbeddedResources.ReadInt(7944);
                        rv.Add(i - EmbeddedResources.ReadInt(7948));
                    } else {
                        lastChosen = i;
                        rv.Add(i);
                    }
                }
            }
            rv.Add(upper);
            return rv;
        }

        /// <summary>
        /// Processes pending packages for which orientation readings are available
        /// </summary>
        internal bool IsMeasurementComplete() {
            // Processing stops with an exception as soon as the engine is disposed.
            if (engine.IsDisposed) {
                throw new Exception(EmbeddedStrings.ReadString(497));
            }
            int index = CurrentStepIndex;
            // Samples within a filter delay of the buffer end have no static decision yet, so they
            // are left for a later call.
            int endIndex = StepCount - filters[EmbeddedResources.ReadInt(7956)].Delay;
            StatusFlag initialStatus = engine.Result.MeasurementStatus;
            while (index < endIndex) {
                SignalState biSel = steps[index];
                // Only samples still flagged by IsFlagOne need an orientation; the loop stops at
                // the first one whose polygon is not yet available or whose update returns false,
                // and the next call resumes from lastProcessedIndex.
                if (biSel.IsFlagOne) {
                    Polygon dtpSel = engine.SecondaryProcessor.FindPolygonAt(biSel.Timestamp);
                    if (dtpSel == null) {
                        break;
                    }
                    if (!UpdateStep(index, dtpSel)) {
                        break;
                    }
                }
                index += EmbeddedResources.ReadInt(7960);
                // Any status change made by UpdateStep ends the loop; a horizontal device error is
                // then recorded in CurrentStatus as a horizontal jump.
                if (initialStatus != engine.Result.MeasurementStatus) {
                    if (CurrentStatus == StatusFlag.Error_Device_Horizontal) {
                        CurrentStatus = StatusFlag.Error_Horizontal_jump;
                    }
                    break;
                }
            }
            // The result does not depend on how far the loop got; it comes from stored values and,
            // in legacy mode, from UseGyroCorrection.
            if (LegacyDetection) {
                return (UseGyroCorrection ? 1 : 0) == EmbeddedResources.ReadInt(7972);
            }
            return EmbeddedResources.ReadInt(7976) != 0;
        }

        /// <summary>
        /// Flags out-of-range or invalid acceleration values and zeroes the invalid ones.
        /// </summary>
        internal void CheckAccelRange(double[] accel) {
            // Any of the three checked components beyond MaxAccelMS2 in magnitude sets the error
            // flag from a stored value.
            if (Math.Abs(accel[EmbeddedResources.ReadInt(7980)]) > engine.Options.DevModel.MaxAccelMS2 ||
                Math.Abs(accel[EmbeddedResources.ReadInt(7984)]) > engine.Options.DevModel.MaxAccelMS2 ||
                Math.Abs(accel[EmbeddedResources.ReadInt(7988)]) > engine.Options.DevModel.MaxAccelMS2) {
                FlagAccelError = EmbeddedResources.ReadInt(7992) != 0;
            }
            // Infinite or NaN components are overwritten in place with a stored value and the
            // error flag is set from a stored value.
            for (int i = EmbeddedResources.ReadInt(7996); i < EmbeddedResources.ReadInt(8016); i += EmbeddedResources.ReadInt(8012)) {
                if (double.IsInfinity(accel[i]) || double.IsNaN(accel[i])) {
                    accel[i] = EmbeddedResources.ReadDouble(8000);
                    FlagAccelError = EmbeddedResources.ReadInt(8008) != 0;
                }
            }
        }

        /// <summary>
        /// Loads a raw accelerometer vector, applies the accel calibration, range-checks it and
        /// then decides by the gap since the last sample: gaps up to a stored minimum return a
        /// stored result, gaps below StepTimeUpperBound are appended, larger gaps within a stored
        /// multiple of the bound, or any gap once the engine is ready for calibration, get one
        /// interpolated sample before the method calls itself again, and any other gap returns a
        /// stored result. A gap exactly equal to StepTimeUpperBound matches none of the appending
        /// branches.
        /// </summary>
        internal bool AddSample(double[] accel, double timestamp, double auxiliary = 0d) {
            bool rv = EmbeddedResources.ReadInt(8020) != 0;
            SignalState newData = new SignalState();
            newData.Load(accel, EmbeddedResources.ReadInt(8024) != 0, UseGyroCorrection);
            newData.Timestamp = timestamp;
            newData.PropagateOnly(engine.Options.DevModel.ImuCalData_Accel);
            CheckAccelRange(newData.Estimate);
            // FlagAccelError is only cleared by the constructor and Reset, so once raised it marks
            // the result again for every later sample.
            if (FlagAccelError) {
                engine.Result.MarkAccelError();
            }
            if (steps.Count == 0) {
                AppendStep(newData);
            } else {
                // Gap between this timestamp and the newest buffered one.
                double tsd = timestamp - steps[steps.Count - EmbeddedResources.ReadInt(8028)].Timestamp;
                if (tsd <= EmbeddedResources.ReadDouble(8032)) {
                    rv = EmbeddedResources.ReadInt(8040) != 0;
                } else if (tsd < StepTimeUpperBound) {
                    AppendStep(newData);
                } else if (tsd > StepTimeUpperBound && (tsd < EmbeddedResources.ReadDouble(8044) * StepTimeUpperBound || engine.IsReadyForCalibration())) {
                    // Fill in the missing gap
                    SignalState gpt = InterpolateStep(steps[steps.Count - EmbeddedResources.ReadInt(8052)], newData, (timestamp + steps[steps.Count - EmbeddedResources.ReadInt(8056)].Timestamp) / EmbeddedResources.ReadDouble(8060));
                    AppendStep(gpt);
                    interpolatedCount += EmbeddedResources.ReadInt(8068);
                    // The recursive call measures the gap again from the interpolated sample, so a
                    // long gap is filled one sample per call until it fits or is refused;
                    // recursion depth grows with the gap.
                    rv = AddSample(accel, timestamp, auxiliary);
                } else {
                    rv = EmbeddedResources.ReadInt(8072) != 0;
                }
            }
            return rv;
        }

        /// <summary>
        /// Adds a package to the queue.
        /// </summary>
        /// <param name="step">Package to add</param>
        internal void AppendStep(SignalState step) {
            try {
                // New samples take on the current enabled state and status before filtering.
                step.IsEnabled = initialDiscontinuityFound;
                step.Status = CurrentStatus;
                if (steps.Count == 0) {
                    // First element primes the filter stages.
                    for (int j = EmbeddedResources.ReadInt(8076); j < filters[EmbeddedResources.ReadInt(8084)].Delay; j += EmbeddedResources.ReadInt(8080)) {
                        step.ApplyStages(filters);
                    }
                }
                else {
                    step.ApplyStages(filters);
                }
                int indx = steps.Count;
                double[] average = new double[EmbeddedResources.ReadInt(8088)];
                if (!filters[EmbeddedResources.ReadInt(8092)].IsEnabled) {
                    // Trailing mean of earlier Outputs, with k capped by smoothingWindow and by
                    // how many samples precede this one; dividing each term by k makes the sum the
                    // mean.
                    for (int k = Math.Min(smoothingWindow, indx - EmbeddedResources.ReadInt(8096)), l = EmbeddedResources.ReadInt(8100); l < k; l += EmbeddedResources.ReadInt(8120)) {
                        for (int j = EmbeddedResources.ReadInt(8104); j < EmbeddedResources.ReadInt(8116); j += EmbeddedResources.ReadInt(8112)) {
                            average[j] += steps[indx - EmbeddedResources.ReadInt(8108) - k + l].Outputs[j] / k;
                        }
                    }
                }
                bool isStatic = step.CheckTolerance(staticThreshold, average);
                // Interval is the timestamp difference to the previous sample; while the buffer is
                // still short the nominal samplePeriod is used instead.
                if (steps.Count > EmbeddedResources.ReadInt(8124)) {
                    step.Interval = step.Timestamp - steps[steps.Count - EmbeddedResources.ReadInt(8128)].Timestamp;
                } else {
                    step.Interval = samplePeriod;
                }
                // The sample must be in the buffer before the static result is written, because
                // with a zero delay the target index is this new sample.
                steps.Add(step);
                // The static decision goes to the sample a filter delay back, once that index
                // exists.
                if (indx - filters[EmbeddedResources.ReadInt(8132)].Delay >= EmbeddedResources.ReadInt(8136)) {
                    steps[indx - filters[EmbeddedResources.ReadInt(8140)].Delay].IsValidX = isStatic;
                }
            } catch (Exception ex) {
                // Any failure is rethrown with a stored message and the original exception as its
                // inner exception.
                throw new Exception(EmbeddedStrings.ReadString(526), ex);
            }
        }

        /// <summary>
        /// Updates a package with the latest orientation reading
        /// </summary>
        /// <param name="index">Internal array index of the package</param>
        /// <param name="reading">Most recent orientation reading</param>
        internal bool UpdateStep(int index, Polygon reading) {
            // Updating stops with an exception once the engine is disposed.
            if (engine.IsDisposed) {
                throw new Exception(EmbeddedStrings.ReadString(497));
            }
            try {
                SignalState myProc = steps[index];
                // Without a reading, the sample only gets stored flag values and a stored result
                // is returned; its orientation and position stay unchanged.
                if (reading != null) {
                    // The quaternion is kept together with the Euler angles and rotation matrix
                    // derived from it, which RefineStep needs for its residual and world-frame
                    // steps.
                    myProc.IsValidY = reading.isClosed;
                    myProc.Primary.Orientation = reading.vertexCoordinates;
                    myProc.Primary.EulerAngles = AttitudeMath.QuaternionToEuler(reading.vertexCoordinates);
                    myProc.Primary.RotationMatrix = AttitudeMath.QuaternionToMatrix(reading.vertexCoordinates);
                    myProc.IsFlagOne = EmbeddedResources.ReadInt(8144) != 0;
                    myProc.IsFlagTwo = EmbeddedResources.ReadInt(8148) != 0;
                    myProc.IsFlagThree = EmbeddedResources.ReadInt(8152) != 0;
                    myProc.IsFlagFour = EmbeddedResources.ReadInt(8156) != 0;
                    // A discontinuous sample gets no position and does not advance
                    // lastProcessedIndex, but its status is still written to the result.
                    if (!IsDiscontinuous(index)) {
                        // Only enabled samples past NotYet status are integrated; a moving sample
                        // goes through RefineStep, a stationary one copies the previous sample's
                        // position, and samples at low indices get a stored value.
                        if (myProc.IsEnabled && myProc.Status != StatusFlag.NotYet) {
                            if (!myProc.IsValidRoll) {
                                RefineStep(index);
                            } else if (index > EmbeddedResources.ReadInt(8160)) {
                                for (int k = EmbeddedResources.ReadInt(8164); k < EmbeddedResources.ReadInt(8176); k += EmbeddedResources.ReadInt(8172)) {
                                    myProc.Primary.Position[k] = steps[index - EmbeddedResources.ReadInt(8168)].Primary.Position[k];
                                }
                            } else {
                                for (int k = EmbeddedResources.ReadInt(8180); k < EmbeddedResources.ReadInt(8196); k += EmbeddedResources.ReadInt(8192)) {
                                    myProc.Primary.Position[k] = EmbeddedResources.ReadDouble(8184);
                                }
                            }
                        }
                        lastProcessedIndex = index;
                    }
                    // The result takes this sample's status and stationarity, which
                    // IsMeasurementComplete watches for changes.
                    engine.Result.MeasurementStatus = CurrentStatus;
                    engine.Result.Stationary = myProc.IsValidRoll;
                    return EmbeddedResources.ReadInt(8200) != 0;
                } else {
                    myProc.IsFlagOne = EmbeddedResources.ReadInt(8204) != 0;
                    myProc.IsFlagTwo = EmbeddedResources.ReadInt(8208) != 0;
                    myProc.IsFlagThree = EmbeddedResources.ReadInt(8212) != 0;
                    myProc.IsFlagFour = EmbeddedResources.ReadInt(8216) != 0;
                    return EmbeddedResources.ReadInt(8220) != 0;
                }
            } catch (Exception ex) {
                // The rethrown message ends with the failing index, and the original exception is
                // kept as the inner exception.
                throw new Exception(EmbeddedStrings.ReadString(557) + index.ToString(CultureInfo.InvariantCulture), ex);
            }
        }

        /// <summary>
        /// Processes a completed step between the first and second locations
        /// </summary>
        internal void ProcessMeasurement() {
            // The second call runs after the first, so its stored value wins from
            // secondLocationIndex on and initialDiscontinuityFound ends with that value.
            SetStationaryFrom(firstLocationIndex, EmbeddedResources.ReadInt(8616) != 0);
            SetStationaryFrom(secondLocationIndex, EmbeddedResources.ReadInt(8620) != 0);
            // Every sample from the first location to the buffer end takes on the current status.
            for (int i = firstLocationIndex; i < steps.Count; i += EmbeddedResources.ReadInt(8624)) {
                steps[i].Status = CurrentStatus;
            }
            // The secondary processor gets the same enable changes, keyed by the two locations'
            // timestamps.
            engine.SecondaryProcessor.SetStationaryFrom(steps[firstLocationIndex].Timestamp, EmbeddedResources.ReadInt(8628) != 0);
            engine.SecondaryProcessor.SetStationaryFrom(steps[secondLocationIndex].Timestamp, EmbeddedResources.ReadInt(8632) != 0);
            // The reference magnitude becomes the norm of the mean estimate over the first to
            // second location range, inclusive.
            referenceMagnitude = GetTotalNorm(firstLocationIndex, secondLocationIndex);
            // The secondary processor receives that same mean estimate as a bias for the time
            // range between the two locations.
            engine.SecondaryProcessor.RegisterBias(steps[firstLocationIndex].Timestamp,
                    steps[secondLocationIndex].Timestamp, SumRange(firstLocationIndex,
                            secondLocationIndex));
            // The correction combines the first location's position with the orientations at a
            // stored offset from secondWaitEnd and at the first location.
            lastCorrection = BravodexResult.CorrectPosition(steps[firstLocationIndex].Primary.Position, engine.Options.DevModel.ImuBFCorrectQ,
                    steps[secondWaitEnd + EmbeddedResources.ReadInt(8636)].Primary.Orientation, steps[firstLocationIndex].Primary.Orientation,
                    engine.Options.DevModel.ImuToMeasPoint, UseGyroCorrection);
            // Order matters: IntegrateVelocity fills the Secondary and Tertiary fields that
            // FinalizeResult and AddFlightPoints read.
            IntegrateVelocity();
            FinalizeResult();
            AddFlightPoints(stepStartIndex, firstLocationIndex);
        }

        /// <summary>
        /// Integrates acceleration, velocity and position for a single package
        /// </summary>
        /// <param name="index">Index of package to be corrected</param>
        internal void RefineStep(int index) {
            // Refinement stops with an exception once the engine is disposed.
            if (engine.IsDisposed) {
                throw new Exception(EmbeddedStrings.ReadString(497));
            }
            // Only a sample whose IsFlagOne is clear and IsFlagTwo set, past a stored minimum
            // index, is integrated; it builds on the previous sample's velocity and position, so
            // samples must be refined in order.
            if (!steps[index].IsFlagOne) {
                if (steps[index].IsFlagTwo && index > EmbeddedResources.ReadInt(8640)) {
                    // Acceleration residual from the estimate, the rotation matrix and local
                    // gravity, which is then rotated into the world frame.
                    steps[index].Primary.Acceleration
                        = AttitudeMath.ComputeResidual(
                            steps[index].Estimate,
                            steps[index].Primary.RotationMatrix,
                            gravity);
                    steps[index].Primary.WorldAcceleration
                        = AttitudeMath.MultiplyRowByMatrix(
                            steps[index].Primary.Acceleration,
                            steps[index].Primary.RotationMatrix);
                    // Velocity is built from world acceleration, this sample's Interval and the
                    // previous sample's velocity; position then follows from it, the previous
                    // position and ImuToMeasPoint.
                    steps[index].Primary.Velocity
                        = AttitudeMath.AddScaledVector(
                            steps[index].Primary.WorldAcceleration,
                            steps[index].Interval,
                            steps[index - EmbeddedResources.ReadInt(8644)].Primary.Velocity);
                    steps[index].Primary.Position
                        = AttitudeMath.IntegrateVector(
                            steps[index].Primary.Velocity,
                            steps[index].Interval,
                            steps[index - EmbeddedResources.ReadInt(8648)].Primary.Position,
                            engine.Options.DevModel.ImuToMeasPoint);
                    // Once integration is done the three flags are set to stored values.
                    steps[index].IsFlagTwo = EmbeddedResources.ReadInt(8652) != 0;
                    steps[index].IsFlagThree = EmbeddedResources.ReadInt(8656) != 0;
                    steps[index].IsFlagFour = EmbeddedResources.ReadInt(8660) != 0;
                }
            }
        }

        /// <summary>
        /// Integrates the step between its start and the second location, removing velocity drift
        /// </summary>
        internal void IntegrateVelocity() {
            // Integration stops with an exception once the engine is disposed.
            if (engine.IsDisposed) {
                throw new Exception(EmbeddedStrings.ReadString(497));
            }
            // countSize counts the span from first to second location and countStat the span from
            // stepStartIndex to the first location, each adjusted by a stored amount; they divide
            // and scale the drift terms below.
            int countSize = secondLocationIndex - firstLocationIndex + EmbeddedResources.ReadInt(8664);
            int countStat = firstLocationIndex - stepStartIndex - EmbeddedResources.ReadInt(8668);
            // Orientation from the secondary processor replaces the Secondary frame at each
            // timestamp; samples without an orientation keep their earlier Secondary values.
            for (int i = stepStartIndex + EmbeddedResources.ReadInt(8672); i <= secondLocationIndex; i += EmbeddedResources.ReadInt(8676)) {
                double[] ef = engine.SecondaryProcessor.GetOrientationAt(steps[i].Timestamp);
                if (ef != null) {
                    steps[i].Secondary.Orientation = ef;
                    steps[i].Secondary.EulerAngles = AttitudeMath.QuaternionToEuler(ef);
                    steps[i].Secondary.RotationMatrix = AttitudeMath.QuaternionToMatrix(ef);
                    steps[i].Secondary.Acceleration = AttitudeMath.ComputeResidual(steps[i].Estimate, steps[i].Secondary.RotationMatrix, gravity);
                }
            }
            // ee is minus the sum of Secondary acceleration over the location span divided by
            // countSize, the bias subtracted from that span.
            double[] sums = new double[EmbeddedResources.ReadInt(8680)];
            for (int i = firstLocationIndex; i <= secondLocationIndex; i += EmbeddedResources.ReadInt(8696)) {
                for (int j = EmbeddedResources.ReadInt(8684); j < EmbeddedResources.ReadInt(8692); j += EmbeddedResources.ReadInt(8688)) {
                    sums[j] += steps[i].Secondary.Acceleration[j];
                }
            }
            double[] ee = new double[EmbeddedResources.ReadInt(8700)];
            for (int j = EmbeddedResources.ReadInt(8704); j < EmbeddedResources.ReadInt(8712); j += EmbeddedResources.ReadInt(8708)) {
                ee[j] = -sums[j] / countSize;
            }
            // Before the first location the correction grows linearly: ng is ee scaled by
            // countStat, eg is seeded from ng and grows by ng after every sample.
            double[] ng = AttitudeMath.ScaleVector(ee, countStat);
            double[] eg = new double[EmbeddedResources.ReadInt(8716)];
            eg[EmbeddedResources.ReadInt(8720)] = ng[EmbeddedResources.ReadInt(8724)];
            eg[EmbeddedResources.ReadInt(8728)] = ng[EmbeddedResources.ReadInt(8732)];
            eg[EmbeddedResources.ReadInt(8736)] = ng[EmbeddedResources.ReadInt(8740)];
            // Crash impact is only checked from this index on, which is MinDurationFL converted to
            // samples and truncated past stepStartIndex, so the start of movement is ignored.
            int indx = stepStartIndex + (int)(engine.Options.MinDurationFL / samplePeriod);
            for (int i = stepStartIndex + EmbeddedResources.ReadInt(8744); i < firstLocationIndex; i += EmbeddedResources.ReadInt(8764)) {
                for (int j = EmbeddedResources.ReadInt(8748); j < EmbeddedResources.ReadInt(8756); j += EmbeddedResources.ReadInt(8752)) {
                    steps[i].Tertiary.Acceleration[j]
                        = steps[i].Secondary.Acceleration[j] + eg[j];
                    eg[j] += ng[j];
                }
                if (AttitudeMath.Norm(steps[i].Tertiary.Acceleration)
                        > engine.Options.CrashImpactThreshold && i >= indx) {
                    FlagCrashImpact = EmbeddedResources.ReadInt(8760) != 0;
                }
            }
            // The location span gets the constant bias correction ee.
            for (int i = firstLocationIndex; i <= secondLocationIndex; i += EmbeddedResources.ReadInt(8780)) {
                for (int j = EmbeddedResources.ReadInt(8768); j < EmbeddedResources.ReadInt(8776); j += EmbeddedResources.ReadInt(8772)) {
                    steps[i].Tertiary.Acceleration[j]
                        = steps[i].Secondary.Acceleration[j] + ee[j];
                }
            }
            // Corrected accelerations are rotated into the world frame with the Secondary rotation
            // matrix.
            for (int i = stepStartIndex + EmbeddedResources.ReadInt(8784); i <= secondLocationIndex; i += EmbeddedResources.ReadInt(8788)) {
                steps[i].Secondary.WorldAcceleration
                    = AttitudeMath.MultiplyRowByMatrix(steps[i].Tertiary.Acceleration,
                            steps[i].Secondary.RotationMatrix);
            }
            // sums is reused, so it is reset to stored values before collecting world acceleration
            // over the location span.
            sums[EmbeddedResources.ReadInt(8792)] = EmbeddedResources.ReadDouble(8796);
            sums[EmbeddedResources.ReadInt(8804)] = EmbeddedResources.ReadDouble(8808);
            sums[EmbeddedResources.ReadInt(8816)] = EmbeddedResources.ReadDouble(8820);
            for (int i = firstLocationIndex; i <= secondLocationIndex; i += EmbeddedResources.ReadInt(8840)) {
                for (int j = EmbeddedResources.ReadInt(8828); j < EmbeddedResources.ReadInt(8836); j += EmbeddedResources.ReadInt(8832)) {
                    sums[j] += steps[i].Secondary.WorldAcceleration[j];
                }
            }
            // veloPkg is minus that world-acceleration sum divided by countSize, applied below in
            // the same growing manner as ee.
            double[] veloPkg = new double[EmbeddedResources.ReadInt(8844)];
            for (int j = EmbeddedResources.ReadInt(8848); j < EmbeddedResources.ReadInt(8856); j += EmbeddedResources.ReadInt(8852)) {
                veloPkg[j] = -sums[j] / countSize;
            }
            bool isJerk = EmbeddedResources.ReadInt(8860) != 0;
            double[] speedSq = new double[EmbeddedResources.ReadInt(8864)];
            double[] velocityStat = AttitudeMath.ScaleVector(veloPkg, countStat);
            double[] veloZ = new double[EmbeddedResources.ReadInt(8868)];
            veloZ[EmbeddedResources.ReadInt(8872)] = velocityStat[EmbeddedResources.ReadInt(8876)];
            veloZ[EmbeddedResources.ReadInt(8880)] = velocityStat[EmbeddedResources.ReadInt(8884)];
            veloZ[EmbeddedResources.ReadInt(8888)] = velocityStat[EmbeddedResources.ReadInt(8892)];
            // Each moving sample gets its ramped world acceleration, then its velocity from that,
            // its Interval and the previous sample's velocity.
            for (int i = stepStartIndex + EmbeddedResources.ReadInt(8896); i < firstLocationIndex; i += EmbeddedResources.ReadInt(8936)) {
                for (int j = EmbeddedResources.ReadInt(8900); j < EmbeddedResources.ReadInt(8908); j += EmbeddedResources.ReadInt(8904)) {
                    steps[i].Tertiary.WorldAcceleration[j]
                        = steps[i].Secondary.WorldAcceleration[j] + veloZ[j];
                    veloZ[j] += velocityStat[j];
                }
                steps[i].Secondary.Velocity
                    = AttitudeMath.AddScaledVector(steps[i].Tertiary.WorldAcceleration,
                            steps[i].Interval, steps[i - EmbeddedResources.ReadInt(8912)].Secondary.Velocity);
                // Jerk is only checked after noJerkSamples past stepStartIndex: per axis, the
                // squared difference of consecutive corrected world accelerations is stored and
                // summed into speedSq.
                if (i > stepStartIndex + noJerkSamples) {
                    double[] speedPkg = AttitudeMath.SubtractVectors(steps[i].Tertiary.WorldAcceleration, steps[i - EmbeddedResources.ReadInt(8916)].Tertiary.WorldAcceleration);
                    for (int j = EmbeddedResources.ReadInt(8920); j < EmbeddedResources.ReadInt(8928); j += EmbeddedResources.ReadInt(8924)) {
                        steps[i].Secondary.JerkSquared[j] = Math.Abs(speedPkg[j] * speedPkg[j]);
                        speedSq[j] += steps[i].Secondary.JerkSquared[j];
                    }
                    // Any sample whose squared-jerk norm reaches JerkThreshold marks the step as
                    // jerky, which decides whether Mk2 stays in use.
                    if (AttitudeMath.Norm(steps[i].Secondary.JerkSquared) >=
                           engine.Options.JerkThreshold) {
                        isJerk = EmbeddedResources.ReadInt(8932) != 0;
                    }
                }
            }
            // The location span takes the final ramp value of veloZ as a constant and keeps
            // integrating velocity.
            for (int i = firstLocationIndex; i <= secondLocationIndex; i += EmbeddedResources.ReadInt(8956)) {
                for (int j = EmbeddedResources.ReadInt(8940); j < EmbeddedResources.ReadInt(8948); j += EmbeddedResources.ReadInt(8944)) {
                    steps[i].Tertiary.WorldAcceleration[j]
                        = steps[i].Secondary.WorldAcceleration[j] + veloZ[j];
                }
                steps[i].Secondary.Velocity
                    = AttitudeMath.AddScaledVector(steps[i].Tertiary.WorldAcceleration,
                            steps[i].Interval, steps[i - EmbeddedResources.ReadInt(8952)].Secondary.Velocity);
            }
            if (isJerk) {
                JerkDetected = EmbeddedResources.ReadInt(8960) != 0;
            }
            // Zero jerk sums are replaced by a stored value before serving as divisors in Mk3
            // mode.
            for (int i = EmbeddedResources.ReadInt(8964); i < EmbeddedResources.ReadInt(8988); i += EmbeddedResources.ReadInt(8984)) {
                if (speedSq[i] == EmbeddedResources.ReadDouble(8968)) {
                    speedSq[i] = EmbeddedResources.ReadDouble(8976);
                }
            }
            double[] denom = new double[EmbeddedResources.ReadInt(8992)];
            // denom is the velocity drift to remove: Mk1 uses minus the mean velocity over the
            // dead band just ahead of the first location, DeadBandTime in samples rounded down;
            // other modes use minus the sum over the location span divided by countSize.
            if (engine.Options.VErrMode == BravodexEngineOptions.VErrModeEnum.Mk1) {
                int deadSize = (int)Math.Floor(engine.Options.DeadBandTime / samplePeriod);
                sums[EmbeddedResources.ReadInt(8996)] = EmbeddedResources.ReadDouble(9000);
                sums[EmbeddedResources.ReadInt(9008)] = EmbeddedResources.ReadDouble(9012);
                sums[EmbeddedResources.ReadInt(9020)] = EmbeddedResources.ReadDouble(9024);
                for (int i = firstLocationIndex - deadSize; i < firstLocationIndex; i += EmbeddedResources.ReadInt(9044)) {
                    for (int j = EmbeddedResources.ReadInt(9032); j < EmbeddedResources.ReadInt(9040); j += EmbeddedResources.ReadInt(9036)) {
                        sums[j] += steps[i].Secondary.Velocity[j];
                    }
                }
                for (int j = EmbeddedResources.ReadInt(9048); j < EmbeddedResources.ReadInt(9056); j += EmbeddedResources.ReadInt(9052)) {
                    denom[j] = -sums[j] / deadSize;
                }
            } else {
                sums[EmbeddedResources.ReadInt(9060)] = EmbeddedResources.ReadDouble(9064);
                sums[EmbeddedResources.ReadInt(9072)] = EmbeddedResources.ReadDouble(9076);
                sums[EmbeddedResources.ReadInt(9084)] = EmbeddedResources.ReadDouble(9088);
                for (int i = firstLocationIndex; i <= secondLocationIndex; i += EmbeddedResources.ReadInt(9108)) {
                    for (int j = EmbeddedResources.ReadInt(9096); j < EmbeddedResources.ReadInt(9104); j += EmbeddedResources.ReadInt(9100)) {
                        sums[j] += steps[i].Secondary.Velocity[j];
                    }
                }
                for (int j = EmbeddedResources.ReadInt(9112); j < EmbeddedResources.ReadInt(9120); j += EmbeddedResources.ReadInt(9116)) {
                    denom[j] = -sums[j] / countSize;
                }
            }
            BravodexEngineOptions.VHS2ModeEnum VHS2Mode = engine.Options.VHS2Mode;
            // Mk2 needs a detected jerk; without one it falls back to Mk1.
            if (VHS2Mode == BravodexEngineOptions.VHS2ModeEnum.Mk2 && !isJerk) {
                VHS2Mode = BravodexEngineOptions.VHS2ModeEnum.Mk1;
            }
            if (VHS2Mode == BravodexEngineOptions.VHS2ModeEnum.Mk3) {
                // Mk3 spreads denom over moving samples in proportion to each sample's share of
                // the squared jerk, so velocity is corrected most where acceleration changed most;
                // the total reached carries into the location span.
                double[] velocHldMk3 = new double[EmbeddedResources.ReadInt(9136)];
                for (int i = stepStartIndex + EmbeddedResources.ReadInt(9140); i < firstLocationIndex; i += EmbeddedResources.ReadInt(9156)) {
                    for (int j = EmbeddedResources.ReadInt(9144); j < EmbeddedResources.ReadInt(9152); j += EmbeddedResources.ReadInt(9148)) {
                        double velocMk3 = denom[j] * steps[i].Secondary.JerkSquared[j]
                            / speedSq[j];
                        velocHldMk3[j] += velocMk3;
                        steps[i].Tertiary.Velocity[j]
                            = steps[i].Secondary.Velocity[j] + velocHldMk3[j];
                    }
                }
                for (int i = firstLocationIndex; i <= secondLocationIndex; i += EmbeddedResources.ReadInt(9172)) {
                    for (int j = EmbeddedResources.ReadInt(9160); j < EmbeddedResources.ReadInt(9168); j += EmbeddedResources.ReadInt(9164)) {
                        steps[i].Tertiary.Velocity[j]
                            = steps[i].Secondary.Velocity[j] + velocHldMk3[j];
                    }
                }
            } else if (VHS2Mode == BravodexEngineOptions.VHS2ModeEnum.Mk1) {
                // Mk1 adds a linearly growing correction: denom scaled by countStat, increased by
                // the same amount after each sample, then held constant over the location span.
                double[] velMk1eij = AttitudeMath.ScaleVector(denom, countStat);
                double[] velovt = new double[EmbeddedResources.ReadInt(9176)];
                velovt[EmbeddedResources.ReadInt(9180)] = velMk1eij[EmbeddedResources.ReadInt(9184)];
                velovt[EmbeddedResources.ReadInt(9188)] = velMk1eij[EmbeddedResources.ReadInt(9192)];
                velovt[EmbeddedResources.ReadInt(9196)] = velMk1eij[EmbeddedResources.ReadInt(9200)];
                for (int i = stepStartIndex + EmbeddedResources.ReadInt(9204); i < firstLocationIndex; i += EmbeddedResources.ReadInt(9220)) {
                    for (int j = EmbeddedResources.ReadInt(9208); j < EmbeddedResources.ReadInt(9216); j += EmbeddedResources.ReadInt(9212)) {
                        steps[i].Tertiary.Velocity[j]
                            = steps[i].Secondary.Velocity[j] + velovt[j];
                        velovt[j] += velMk1eij[j];
                    }
                }
                for (int i = firstLocationIndex; i <= secondLocationIndex; i += EmbeddedResources.ReadInt(9236)) {
                    for (int j = EmbeddedResources.ReadInt(9224); j < EmbeddedResources.ReadInt(9232); j += EmbeddedResources.ReadInt(9228)) {
                        steps[i].Tertiary.Velocity[j]
                            = steps[i].Secondary.Velocity[j] + velovt[j];
                    }
                }
            } else if (VHS2Mode == BravodexEngineOptions.VHS2ModeEnum.Mk2) {
                // Mk2 first sums absolute world acceleration per axis, then spreads denom in
                // proportion to each sample's share of it; any mode other than these three leaves
                // Tertiary velocity unchanged.
                double[] veloMk2tk = new double[EmbeddedResources.ReadInt(9244)];
                for (int i = stepStartIndex + EmbeddedResources.ReadInt(9248); i < firstLocationIndex; i += EmbeddedResources.ReadInt(9264)) {
                    for (int j = EmbeddedResources.ReadInt(9252); j < EmbeddedResources.ReadInt(9260); j += EmbeddedResources.ReadInt(9256)) {
                        veloMk2tk[j] += Math.Abs(steps[i].Tertiary.WorldAcceleration[j]);
                    }
                }
                double[] velovt = new double[EmbeddedResources.ReadInt(9268)];
                for (int i = stepStartIndex + EmbeddedResources.ReadInt(9272); i < firstLocationIndex; i += EmbeddedResources.ReadInt(9288)) {
                    for (int j = EmbeddedResources.ReadInt(9276); j < EmbeddedResources.ReadInt(9284); j += EmbeddedResources.ReadInt(9280)) {
                        double velMk2dt = denom[j] * Math.Abs(steps[i].Tertiary.WorldAcceleration[j])
                            / veloMk2tk[j];
                        velovt[j] += velMk2dt;
                        steps[i].Tertiary.Velocity[j]
                            = steps[i].Secondary.Velocity[j] + velovt[j];
                    }
                }
                for (int i = firstLocationIndex; i <= secondLocationIndex; i += EmbeddedResources.ReadInt(9304)) {
                    for (int j = EmbeddedResources.ReadInt(9292); j < EmbeddedResources.ReadInt(9300); j += EmbeddedResources.ReadInt(9296)) {
                        steps[i].Tertiary.Velocity[j]
                            = steps[i].Secondary.Velocity[j] + velovt[j];
                    }
                }
            }
            // When enabled, each axis with a detected acceleration jump gets its velocity rebuilt
            // from that point by ApplyDiscontinuityOffset, replacing the mode correction there.
            if (engine.Options.VHS2DiscontinuityOverride) {
                for (int i = EmbeddedResources.ReadInt(9308); i < EmbeddedResources.ReadInt(9320); i += EmbeddedResources.ReadInt(9316)) {
                    int newStart = FindDiscontinuity(i);
                    if (newStart > EmbeddedResources.ReadInt(9312)) {
                        ApplyDiscontinuityOffset(i, newStart);
                    }
                }
            }
            // Positions are integrated from corrected velocity and the previous Secondary
            // position, so they must be computed in index order.
            for (int i = stepStartIndex + EmbeddedResources.ReadInt(9324); i < firstLocationIndex; i += EmbeddedResources.ReadInt(9332)) {
                steps[i].Secondary.Position
                    = AttitudeMath.IntegrateVector(steps[i].Tertiary.Velocity,
                            steps[i].Interval, steps[i - EmbeddedResources.ReadInt(9328)].Secondary.Position,
                            engine.Options.DevModel.ImuToMeasPoint);
            }
            // reference has one stored component set and is the last operand of the chained
            // relative quaternion operations.
            double[] reference = new double[EmbeddedResources.ReadInt(9336)];
            reference[EmbeddedResources.ReadInt(9340)] = EmbeddedResources.ReadDouble(9344);
            for (int i = stepStartIndex + EmbeddedResources.ReadInt(9352); i < firstLocationIndex; i += EmbeddedResources.ReadInt(9392)) {
                // Each moving position is corrected with the orientation at a stored offset from
                // secondWaitEnd, then put through relative quaternion operations with
                // ImuBFCorrectQ, that orientation and reference.
                double[] totalDisplacement = AttitudeMath.QuaternionRelative(
                                                 AttitudeMath.QuaternionRelative(
                                                     AttitudeMath.QuaternionRelative(
                                                         BravodexResult.CorrectPosition(steps[i].Secondary.Position, engine.Options.DevModel.ImuBFCorrectQ,
                                                             steps[secondWaitEnd + EmbeddedResources.ReadInt(9356)].Secondary.Orientation, steps[i].Secondary.Orientation,
                                                             engine.Options.DevModel.ImuToMeasPoint, UseGyroCorrection),
                                                         engine.Options.DevModel.ImuBFCorrectQ, EmbeddedResources.ReadInt(9360) != 0),
                                                     steps[secondWaitEnd + EmbeddedResources.ReadInt(9364)].Secondary.Orientation, EmbeddedResources.ReadInt(9368) != 0),
                                                 reference, EmbeddedResources.ReadInt(9372) != 0);
                for (int j = EmbeddedResources.ReadInt(9376); j < EmbeddedResources.ReadInt(9384); j += EmbeddedResources.ReadInt(9380)) {
                    steps[i].Tertiary.Position[j]
                        = totalDisplacement[j];
                }
                // A further stored slot holds the norm of the total displacement, which
                // AddFlightPoints and GetSampleAt data rely on.
                steps[i].Tertiary.Position[EmbeddedResources.ReadInt(9388)] = AttitudeMath.Norm(totalDisplacement);
            }
            // The location span holds the positions of a sample at a stored offset before the
            // first location; secondLocationIndex itself is not overwritten because the bound is
            // exclusive.
            for (int i = firstLocationIndex; i < secondLocationIndex; i += EmbeddedResources.ReadInt(9416)) {
                for (int j = EmbeddedResources.ReadInt(9396); j < EmbeddedResources.ReadInt(9412); j += EmbeddedResources.ReadInt(9408)) {
                    steps[i].Secondary.Position[j]
                        = steps[firstLocationIndex - EmbeddedResources.ReadInt(9400)].Secondary.Position[j];
                    steps[i].Tertiary.Position[j]
                        = steps[firstLocationIndex - EmbeddedResources.ReadInt(9404)].Tertiary.Position[j];
                }
            }
        }

        /// <summary>
        /// Runs only when the axis velocity at the first location is at least
        /// VHS2DiscontinuityMinVOffset; it searches backwards toward stepStartIndex, exclusive, for
        /// the latest jump in corrected world acceleration of at least VHS2DiscontinuityMinAStep,
        /// and returns an index derived from it or a stored default.
        /// </summary>
        internal int FindDiscontinuity(int axis) {
            int newStart = EmbeddedResources.ReadInt(9420);
            if (Math.Abs(steps[firstLocationIndex].Secondary.Velocity[axis])
                    >= engine.Options.VHS2DiscontinuityMinVOffset) {
                for (int i = firstLocationIndex - EmbeddedResources.ReadInt(9424); i > stepStartIndex; i -= EmbeddedResources.ReadInt(9436)) {
                    if (Math.Abs(steps[i].Tertiary.WorldAcceleration[axis]
                                 - steps[i + EmbeddedResources.ReadInt(9428)].Tertiary.WorldAcceleration[axis])
                            >= engine.Options.VHS2DiscontinuityMinAStep) {
                        newStart = i + EmbeddedResources.ReadInt(9432);
                        break;
                    }
                }
            }
            return newStart;
        }

        /// <summary>
        /// Before newStart the axis keeps its uncorrected Secondary velocity; from newStart up to
        /// the second location, exclusive, the Secondary velocity at the first location is
        /// subtracted, so the velocity there becomes zero.
        /// </summary>
        internal void ApplyDiscontinuityOffset(int axis, int newStart) {
            for (int i = stepStartIndex; i < newStart; i += EmbeddedResources.ReadInt(9440)) {
                steps[i].Tertiary.Velocity[axis]
                    = steps[i].Secondary.Velocity[axis];
            }
            double end = steps[firstLocationIndex].Secondary.Velocity[axis];
            for (int i = newStart; i < secondLocationIndex; i += EmbeddedResources.ReadInt(9444)) {
                steps[i].Tertiary.Velocity[axis]
                    = steps[i].Secondary.Velocity[axis] - end;
            }
        }

        /// <summary>
        /// Writes the step's results into the measurement result
        /// </summary>
        internal void FinalizeResult() {
            BravodexResult result = engine.Result;
            // The result takes the current status before the step figures are added.
            result.MeasurementStatus = CurrentStatus;
            // Step time runs from a stored offset past stepStartIndex to the first location; it
            // updates the maximum, the total movement time and the step count.
            double stepTime = steps[firstLocationIndex].Timestamp
                              - steps[stepStartIndex + EmbeddedResources.ReadInt(9448)].Timestamp;
            if (result.MaxStepTime < stepTime) {
                result.MaxStepTime = stepTime;
            }
            result.MovementTime += stepTime;
            result.NumSteps += EmbeddedResources.ReadInt(9452);
            // The loop end, step start, first location and second location timestamps go into the
            // two time pairs.
            result.TimesFL[EmbeddedResources.ReadInt(9456)] = steps[loopEndIndex].Timestamp;
            result.TimesFL[EmbeddedResources.ReadInt(9460)] = steps[stepStartIndex].Timestamp;
            result.TimesPL[EmbeddedResources.ReadInt(9464)] = steps[firstLocationIndex].Timestamp;
            result.TimesPL[EmbeddedResources.ReadInt(9468)] = steps[secondLocationIndex].Timestamp;
            // The interpolation counts cover gaps filled here, locked samples within the step and
            // the secondary processor's interpolated and dropped counts.
            result.InterpCnt[EmbeddedResources.ReadInt(9472)] = interpolatedCount;
            result.InterpCnt[EmbeddedResources.ReadInt(9476)] = EmbeddedResources.ReadInt(9480);
            for (int i = stepStartIndex + EmbeddedResources.ReadInt(9484); i < firstLocationIndex; i += EmbeddedResources.ReadInt(9496)) {
                if (steps[i].IsLocked) {
                    result.InterpCnt[EmbeddedResources.ReadInt(9488)] += EmbeddedResources.ReadInt(9492);
                }
            }
            result.InterpCnt[EmbeddedResources.ReadInt(9500)] = engine.SecondaryProcessor.GetInterpolatedCount();
            result.InterpCnt[EmbeddedResources.ReadInt(9504)] = engine.SecondaryProcessor.GetDroppedCount();
            // d1 is the orientation at the first location, d2 the one at a stored offset from
            // secondWaitEnd, d3 a position just ahead of the first location, and d4 that position
            // after CorrectPosition.
            double[] d1 = steps[firstLocationIndex].Secondary.Orientation;
            double[] d2 = steps[secondWaitEnd + EmbeddedResources.ReadInt(9508)].Secondary.Orientation;
            double[] d3 = steps[firstLocationIndex - EmbeddedResources.ReadInt(9512)].Secondary.Position;
            double[] d4 = BravodexResult.CorrectPosition(d3, engine.Options.DevModel.ImuBFCorrectQ,
                                                        d2, d1, engine.Options.DevModel.ImuToMeasPoint, UseGyroCorrection);
            if (UseGyroCorrection) {
                // With gyro correction both orientations are multiplied by a fixed quaternion with
                // two components set to minus headAdj, a stored value divided by the root of
                // another.
                double headAdj = EmbeddedResources.ReadDouble(9516) / Math.Sqrt(EmbeddedResources.ReadDouble(9524));
                double[] invArr = new double[EmbeddedResources.ReadInt(9532)];
                invArr[EmbeddedResources.ReadInt(9536)] = -headAdj;
                invArr[EmbeddedResources.ReadInt(9540)] = -headAdj;
                d2 = AttitudeMath.QuaternionMultiply(d2, invArr);
                d1 = AttitudeMath.QuaternionMultiply(d1, invArr);
            }
            // GetLastMeasurementSummary reads the newest GyroTraces entry, so it depends on this
            // append having run at least once.
            result.AccelTraces.Add(d3);
            result.GyroTraces.Add(d4);
            result.MagTraces.Add(d1);
            result.Baseline = d2;
            result.Device2 = engine.Options.DevModel;
            result.SmoothCheck = CountSmoothnessWarnings();
            result.Timestamp = steps[firstLocationIndex].Timestamp;
            // The envelope covers the moving samples between stored offsets inside stepStartIndex
            // and the first location.
            result.UpdateEnvelope(ComputeEnvelope(stepStartIndex + EmbeddedResources.ReadInt(9544), firstLocationIndex - EmbeddedResources.ReadInt(9548)));
            result.TestMovement(engine.Options.MaxMoveTime);
            // Gyro, crash and accel errors are marked separately; a crash impact is reported
            // through MarkJerkError.
            if (engine.SecondaryProcessor.FlagGyroError) {
                result.MarkGyroError();
            }
            if (FlagCrashImpact) {
                result.MarkJerkError();
            }
            if (FlagAccelError) {
                result.MarkAccelError();
            }
        }

        /// <summary>
        /// Starts from a stored array and walks first to last inclusive, replacing a slot whenever
        /// an Euler angle is smaller or larger than it, which yields per-angle minimum and maximum
        /// values.
        /// </summary>
        private double[] ComputeEnvelope(int first, int last) {
            double[] initial = new double[EmbeddedResources.ReadInt(9552)];
            EmbeddedResources.CopyBlock(initial, 9556);
            double[] e = initial;
            for (int i = first; i <= last; i += EmbeddedResources.ReadInt(9701)) {
                double[] ladg = steps[i].Secondary.EulerAngles;
                if (e[EmbeddedResources.ReadInt(9605)] > ladg[EmbeddedResources.ReadInt(9609)]) {
                    e[EmbeddedResources.ReadInt(9613)] = ladg[EmbeddedResources.ReadInt(9617)];
                }
                if (e[EmbeddedResources.ReadInt(9621)] < ladg[EmbeddedResources.ReadInt(9625)]) {
                    e[EmbeddedResources.ReadInt(9629)] = ladg[EmbeddedResources.ReadInt(9633)];
                }
                if (e[EmbeddedResources.ReadInt(9637)] > ladg[EmbeddedResources.ReadInt(9641)]) {
                    e[EmbeddedResources.ReadInt(9645)] = ladg[EmbeddedResources.ReadInt(9649)];
                }
                if (e[EmbeddedResources.ReadInt(9653)] < ladg[EmbeddedResources.ReadInt(9657)]) {
                    e[EmbeddedResources.ReadInt(9661)] = ladg[EmbeddedResources.ReadInt(9665)];
                }
                if (e[EmbeddedResources.ReadInt(9669)] > ladg[EmbeddedResources.ReadInt(9673)]) {
                    e[EmbeddedResources.ReadInt(9677)] = ladg[EmbeddedResources.ReadInt(9681)];
                }
                if (e[EmbeddedResources.ReadInt(9685)] < ladg[EmbeddedResources.ReadInt(9689)]) {
                    e[EmbeddedResources.ReadInt(9693)] = ladg[EmbeddedResources.ReadInt(9697)];
                }
            }
            return e;
        }

        /// <summary>
        /// Tracks, for each sample from a stored offset past secondWaitEnd up to the first
        /// location, the largest absolute component of the normalized product of the reference
        /// orientation with the sample's; each component whose maximum stays below
        /// SmoothnessThreshold adds a warning.
        /// </summary>
        private int CountSmoothnessWarnings() {
            double[] sum = new double[EmbeddedResources.ReadInt(9705)];
            double[] reference = steps[secondWaitEnd + EmbeddedResources.ReadInt(9709)].Secondary.Orientation;
            int warns = EmbeddedResources.ReadInt(9713);
            for (int i = secondWaitEnd + EmbeddedResources.ReadInt(9717); i < firstLocationIndex; i += EmbeddedResources.ReadInt(9733)) {
                double[] ans = AttitudeMath.QuaternionProductNormalized(
                                   reference, steps[i].Secondary.Orientation);
                for (int j = EmbeddedResources.ReadInt(9721); j < EmbeddedResources.ReadInt(9729); j += EmbeddedResources.ReadInt(9725)) {
                    double curr = Math.Abs(ans[j]);
                    if (curr > sum[j]) {
                        sum[j] = curr;
                    }
                }
            }
            for (int i = EmbeddedResources.ReadInt(9737); i < EmbeddedResources.ReadInt(9749); i += EmbeddedResources.ReadInt(9745)) {
                if (sum[i] < engine.Options.SmoothnessThreshold) {
                    warns += EmbeddedResources.ReadInt(9741);
                }
            }
            return warns;
        }

        /// <summary>
        /// Rotates a vector relative to the orientation at the end of the second wait
        /// </summary>
        /// <param name="vector">Vector to rotate</param>
        internal double[] ApplyCalibration(double[] vector) {
            // Uses the Primary orientation at secondWaitEnd, so that index must be set and its
            // orientation filled by UpdateStep first.
            int indx = secondWaitEnd;
            double[] orientation = steps[indx].Primary.Orientation;
            return AttitudeMath.QuaternionRelative(vector, orientation, EmbeddedResources.ReadInt(9753) != 0);
        }

        /// <summary>
        /// SumRange returns the mean estimate over start to end inclusive, so this is the norm of
        /// that mean.
        /// </summary>
        internal double GetTotalNorm(int start, int end) {
            return AttitudeMath.Norm(SumRange(start, end));
        }

        /// <summary>
        /// Averages estimates between the packages at two times.
        /// </summary>
        /// <param name="startTime">Start time.</param>
        /// <param name="endTime">End time.</param>
        internal double[] SumRangeByTime(double startTime, double endTime) {
            // The end index is moved back by a stored amount; either index below a stored minimum
            // throws with both indices in the message.
            int indx1 = FindIndexAtTime(startTime);
            int indx2 = FindIndexAtTime(endTime) - EmbeddedResources.ReadInt(9757);
            if (indx1 < EmbeddedResources.ReadInt(9761) || indx2 < EmbeddedResources.ReadInt(9765)) {
                throw new Exception(EmbeddedStrings.ReadString(632) + indx1.ToString(CultureInfo.InvariantCulture) +
                                    EmbeddedStrings.ReadString(665) + indx2.ToString(CultureInfo.InvariantCulture));
            }
            return SumRange(indx1, indx2);
        }

        /// <summary>
        /// Averages estimates from a specific range
        /// </summary>
        /// <param name="start">Starting index.</param>
        /// <param name="end">Ending index. (inclusive)</param>
        internal double[] SumRange(int start, int end) {
            // Adds each Estimate from start to end inclusive, then divides by end minus start plus
            // a stored amount to give the mean.
            double[] average = new double[EmbeddedResources.ReadInt(9769)];
            for (int i = start; i <= end; i += EmbeddedResources.ReadInt(9785)) {
                for (int j = EmbeddedResources.ReadInt(9773); j < EmbeddedResources.ReadInt(9781); j += EmbeddedResources.ReadInt(9777)) {
                    average[j] += steps[i].Estimate[j];
                }
            }
            int freq = end - start + EmbeddedResources.ReadInt(9789);
            for (int i = EmbeddedResources.ReadInt(9793); i < EmbeddedResources.ReadInt(9801); i += EmbeddedResources.ReadInt(9797)) {
                average[i] /= freq;
            }
            return average;
        }

        /// <summary>
        /// Interpolate between two measurements
        /// </summary>
        /// <param name="earlier">Earlier measurement.</param>
        /// <param name="later">Later measurement.</param>
        /// <param name="time">Time at which to interpolate; clamped to the range of the two measurements.</param>
        internal SignalState InterpolateStep(SignalState earlier, SignalState later, double time) {
            // Only the Estimate vector is blended; the new sample carries no orientation or
            // position from either neighbour.
            double[] resultVect = new double[EmbeddedResources.ReadInt(9805)];
            double p1, p2;
            // Times outside the two timestamps use stored weights and are clamped to the nearer
            // timestamp.
            if (time <= earlier.Timestamp) {
                p1 = EmbeddedResources.ReadDouble(9809);
                p2 = EmbeddedResources.ReadDouble(9817);
                time = earlier.Timestamp;
            } else if (time >= later.Timestamp) {
                p1 = EmbeddedResources.ReadDouble(9825);
                p2 = EmbeddedResources.ReadDouble(9833);
                time = later.Timestamp;
            } else {
                // Example: earlier at 1.00, later at 1.20 and time 1.05 give r 0.25, so later gets
                // weight 0.25 and earlier a stored constant minus 0.25.
                double r = (time - earlier.Timestamp) / (later.Timestamp - earlier.Timestamp);
                p1 = EmbeddedResources.ReadDouble(9841) - r;
                p2 = r;
            }
            for (int i = EmbeddedResources.ReadInt(9849); i < EmbeddedResources.ReadInt(9857); i += EmbeddedResources.ReadInt(9853)) {
                resultVect[i] = p1 * earlier.Estimate[i] + p2 * later.Estimate[i];
            }
            SignalState rv = new SignalState();
            // The result is loaded with stored flags and takes the clamped time.
            rv.Load(resultVect, EmbeddedResources.ReadInt(9861) != 0, EmbeddedResources.ReadInt(9865) != 0);
            rv.Timestamp = time;
            return rv;
        }

        /// <summary>
        /// Sets the enabled state of all packages from a given index.
        /// </summary>
        /// <param name="start">Index of package to start from.</param>
        /// <param name="value">Value to change to.</param>
        internal void SetStationaryFrom(int start, bool value) {
            // The field is set too, so samples appended later by AppendStep take the same enabled
            // state.
            initialDiscontinuityFound = value;
            // Every sample from start to the buffer end gets the value and has IsFlagOne set from
            // a stored value.
            for (int i = start; i < steps.Count; i += EmbeddedResources.ReadInt(9873)) {
                steps[i].IsEnabled = value;
                steps[i].IsFlagOne = EmbeddedResources.ReadInt(9869) != 0;
            }
        }

        /// <summary>
        /// Gets the index of the first package at or after the given time
        /// </summary>
        /// <param name="time">Time to search for.</param>
        internal int FindIndexAtTime(double time) {
            // Guesses the index as if timestamps grew evenly from zero to the last one; for
            // example a time of 2.5 with a last timestamp of 10.0 gives 0.25, a quarter of the way
            // through.
            if (steps.Count > EmbeddedResources.ReadInt(9877)) {
                double at = time / steps[steps.Count - EmbeddedResources.ReadInt(9881)].Timestamp;
                int indx = (int)Math.Round((steps.Count - EmbeddedResources.ReadInt(9885)) * at);
                // The guess is held inside the buffer before stepping.
                if (indx < EmbeddedResources.ReadInt(9889)) {
                    indx = EmbeddedResources.ReadInt(9893);
                } else if (indx >= steps.Count) {
                    indx = steps.Count - EmbeddedResources.ReadInt(9897);
                }
                // Steps forward while earlier than time, returning the last index if time lies
                // past every sample.
                while (steps[indx].Timestamp < time) {
                    indx += EmbeddedResources.ReadInt(9901);
                    if (indx >= steps.Count) {
                        return steps.Count - EmbeddedResources.ReadInt(9905);
                    }
                }
                // Steps back while later than time, then moves forward once if it stopped earlier,
                // ending on the first sample at or after time.
                while (steps[indx].Timestamp > time && indx > EmbeddedResources.ReadInt(9913)) {
                    indx -= EmbeddedResources.ReadInt(9909);
                }
                if (steps[indx].Timestamp < time) {
                    indx += EmbeddedResources.ReadInt(9917);
                }
                return indx;
            }
            // Short buffers give a stored index.
            return EmbeddedResources.ReadInt(9921);
        }

        /// <summary>
        /// Gets the minimum duration of a wait for the given status
        /// </summary>
        /// <param name="status">Current measurement status.</param>
        internal double GetMinDuration(StatusFlag status) {
            // The base is a stored multiple of DeadBandTime; calibration mode adds MinDurationCal
            // whatever the status, and statuses not listed add nothing.
            double tw = EmbeddedResources.ReadDouble(9925) * engine.Options.DeadBandTime;
            if (engine.Options.MeasurementType == BravodexModes.Calibration) {
                tw += engine.Options.MinDurationCal;
            } else {
                switch (status) {
                    case StatusFlag.Waiting_for_valid_first_location:
                        tw += engine.Options.MinDurationFL;
                        break;
                    case StatusFlag.Waiting_for_valid_pause_location:
                        tw += engine.Options.MinDurationPL;
                        break;
                    case StatusFlag.Waiting_to_restart_moving:
                    case StatusFlag.Waiting_for_valid_second_location:
                        tw += engine.Options.MinDurationSL;
                        break;
                }
            }
            return tw;
        }

        /// <summary>
        /// Identifies whether the vector is tilted away from the vertical by at least the threshold.
        /// </summary>
        /// <param name="vector">Vector reporting acceleration values.</param>
        /// <param name="threshold">Minimum horizontal component of the normalized vector.</param>
        internal bool IsNearlyStationary(double[] vector, double threshold = 0.1) {
            // The vector is normalized, and the root of a stored value minus the product of two of
            // its components is compared with the threshold; below it, a stored result is
            // returned.
            bool rv = EmbeddedResources.ReadInt(9933) != 0;
            double[] hv = AttitudeMath.Normalize(vector);
            if (Math.Sqrt(EmbeddedResources.ReadDouble(9937) - hv[EmbeddedResources.ReadInt(9945)] * hv[EmbeddedResources.ReadInt(9949)]) < threshold) {
                rv = EmbeddedResources.ReadInt(9953) != 0;
            }
            return rv;
        }

        /// <summary>
        /// Appends all processed packages to a single string.
        /// </summary>
        internal string BuildLog() {
            // Every buffered sample is described in buffer order, interpolated ones included.
            StringBuilder rv = new StringBuilder();
            foreach (SignalState x in steps) {
                rv.Append(x.Describe());
            }
            return rv.ToString();
        }

        /// <summary>
        /// Returns the delay of the first filter stage.
        /// </summary>
        internal double GetSegmentDuration() {
            // Delay serves elsewhere as an index offset, so this value is a sample count.
            return filters[EmbeddedResources.ReadInt(9957)].Delay;
        }

        /// <summary>
        /// Returns the size of the processed package queue.
        /// </summary>
        internal int GetStepCount() {
            return steps.Count;
        }

        /// <summary>
        /// Calculates the offset at a certain time, with its length
        /// </summary>
        /// <param name="time">Time of the package</param>
        internal double[] GetSampleAt(double time) {
            // Takes the first sample at or after time and rotates its position relative to the
            // orientation at secondWaitEnd.
            int indx = FindIndexAtTime(time);
            double[] ans = ApplyCalibration(steps[indx].Primary.Position);
            // Noise offsets push each component away from zero, and the norm is taken after they
            // are added.
            for (int i = EmbeddedResources.ReadInt(9961); i < EmbeddedResources.ReadInt(9969); i += EmbeddedResources.ReadInt(9965)) {
                ans[i] += AttitudeMath.SignOrOne(ans[i]) * noiseOffsets[i];
            }
            // The result holds three components followed by the norm in stored slots.
            double ansg = AttitudeMath.Norm(ans);
            double[] retrn = new double[EmbeddedResources.ReadInt(9973)];
            retrn[EmbeddedResources.ReadInt(9977)] = ans[EmbeddedResources.ReadInt(9981)];
            retrn[EmbeddedResources.ReadInt(9985)] = ans[EmbeddedResources.ReadInt(9989)];
            retrn[EmbeddedResources.ReadInt(9993)] = ans[EmbeddedResources.ReadInt(9997)];
            retrn[EmbeddedResources.ReadInt(10001)] = ansg;
            return retrn;
        }

        /// <summary>
        /// Gets the four step boundary indices as a string.
        /// </summary>
        internal string BuildSummary() {
            // Prints loop end, step start, first location and second location, each followed by
            // the same stored separator.
            return loopEndIndex.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295) +
                           stepStartIndex.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295) +
                           firstLocationIndex.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295) +
                           secondLocationIndex.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
        }

        /// <summary>
        /// Gets a string with the last correction and the last gyro trace, each followed by its length.
        /// </summary>
        internal string GetLastMeasurementSummary() {
            // Only after the first location passes a stored index; otherwise a stored string is
            // returned.
            if (firstLocationIndex > EmbeddedResources.ReadInt(10041)) {
                string rv = "";
                rv += ArrayText.JoinNumbers(lastCorrection, "");
                double dist = AttitudeMath.Norm(lastCorrection);
                rv += dist.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
                // Reads the newest GyroTraces entry, so at least one FinalizeResult must have run.
                rv += ArrayText.JoinNumbers(engine.Result.GyroTraces[engine.Result.GyroTraces.Count - EmbeddedResources.ReadInt(10045)], "");
                dist = AttitudeMath.Norm(engine.Result.GyroTraces[engine.Result.GyroTraces.Count - EmbeddedResources.ReadInt(10049)]);
                return rv + dist.ToString(CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295);
            }
            return EmbeddedStrings.ReadString(674);
        }

        /// <summary>
        /// Whether all calibration slots have been filled
        /// </summary>
        internal bool HasUnassignedPoint() {
            // Starts from a stored result and switches to another stored result at the first empty
            // slot.
            bool rv = EmbeddedResources.ReadInt(10053) != 0;
            for (int i = EmbeddedResources.ReadInt(10057); i < EmbeddedResources.ReadInt(10069); i += EmbeddedResources.ReadInt(10065)) {
                if (!calibrationSlots[i]) {
                    rv = EmbeddedResources.ReadInt(10061) != 0;
                    break;
                }
            }
            return rv;
        }

        /// <summary>
        /// Merges an incoming calibration point into the collected points, keeping the better one per slot
        /// </summary>
        /// <param name="points">Collected calibration points</param>
        /// <param name="point">Incoming point to check</param>
        internal void InsertCalibrationPoint(List<ChannelState> points, ChannelState point) {
            // Only states within a stored range count; the slot is the state minus a stored base.
            if ((point.State >= EmbeddedResources.ReadInt(10073)) && (point.State <= EmbeddedResources.ReadInt(10077))) {
                int indx = point.State - EmbeddedResources.ReadInt(10081);
                if (calibrationSlots[indx]) {
                    // A filled slot already has a point with this State, found by linear search,
                    // since slots are only marked when a point is added.
                    int index = EmbeddedResources.ReadInt(10085);
                    while (points[index].State != point.State) {
                        index += EmbeddedResources.ReadInt(10089);
                    }
                    // The point with the smaller component sum is kept; the replacement goes to
                    // the end, so list order does not follow slot order.
                    if (points[index].SumComponents() > point.SumComponents()) {
                        points.RemoveAt(index);
                        points.Add(point);
                    }
                } else {
                    points.Add(point);
                    calibrationSlots[indx] = EmbeddedResources.ReadInt(10093) != 0;
                }
            }
        }

        /// <summary>
        /// Averages the estimates over a calibration point's range.
        /// </summary>
        internal void ComputeCalibrationPoint(ref ChannelState point) {
            // Length serves as the inclusive end index, so count is the range size plus a stored
            // amount and divides the summed Estimates into a mean.
            int count = point.Length - point.Index + EmbeddedResources.ReadInt(10097);
            double[] sumHold = new double[EmbeddedResources.ReadInt(10101)];
            for (int j = point.Index; j <= point.Length; j += EmbeddedResources.ReadInt(10117)) {
                for (int k = EmbeddedResources.ReadInt(10105); k < EmbeddedResources.ReadInt(10113); k += EmbeddedResources.ReadInt(10109)) {
                    sumHold[k] += steps[j].Estimate[k];
                }
            }
            for (int i = EmbeddedResources.ReadInt(10121); i < EmbeddedResources.ReadInt(10129); i += EmbeddedResources.ReadInt(10125)) {
                sumHold[i] /= count;
            }
            // Samples gets the mean, Readings its normalized direction and Components a fresh
            // array.
            point.Samples = sumHold;
            point.Readings = AttitudeMath.Normalize(sumHold);
            point.Components = new double[EmbeddedResources.ReadInt(10133)];
            bool statusFixAccel = point.IsBoundaryState(engine.Options.CalThresh1G, engine.Options.CalThresh0G);
        }

        /// <summary>
        /// Computes the residuals of the calibration model for the curve fit.
        /// </summary>
        /// <param name="parameters">Array of parameters</param>
        /// <param name="residuals">Outgoing array for results</param>
        /// <param name="derivatives">Derivative arrays (unused)</param>
        /// <param name="state">Object for extra arguments</param>
        internal static int EvaluateFitModel(double[] parameters, double[] residuals, IList<double>[] derivatives, object state) {
            // For each point, builds a direction from its two fitted angles scaled by the gravity
            // magnitude, applies diagonal scale and offset parameters, and stores measured sample
            // minus model as that point's residuals.
            double azim, colat;
            double[] rot = new double[EmbeddedResources.ReadInt(10137)];
            // Only the diagonal of bufferCurve is set, so its other entries stay zero and the
            // scale acts per axis.
            double[,] bufferCurve = new double[EmbeddedResources.ReadInt(10141), EmbeddedResources.ReadInt(10145)];
            double[] offset = new double[EmbeddedResources.ReadInt(10149)];
            double[] delta = new double[EmbeddedResources.ReadInt(10153)];
            double[] calibMotion = new double[EmbeddedResources.ReadInt(10157)];
            double[] currVect = new double[EmbeddedResources.ReadInt(10161)];
            MovementAnalyzer.CalibrationFitState currData = (MovementAnalyzer.CalibrationFitState)state;
            // inc is the local gravity magnitude that BuildCalibration puts into InitialGuess.
            double inc = currData.InitialGuess[EmbeddedResources.ReadInt(10165)];
            for (int i = EmbeddedResources.ReadInt(10169); i < EmbeddedResources.ReadInt(10289); i += EmbeddedResources.ReadInt(10285)) {
                azim = parameters[EmbeddedResources.ReadInt(10173) * i];
                colat = parameters[EmbeddedResources.ReadInt(10177) * i + EmbeddedResources.ReadInt(10181)];
                double[] direction = new double[EmbeddedResources.ReadInt(10185)];
                // Direction components are sine and cosine terms of colat and azim, each scaled by
                // inc.
                direction[EmbeddedResources.ReadInt(10189)] = -Math.Sin(colat) * inc;
                direction[EmbeddedResources.ReadInt(10193)] = Math.Cos(colat) * Math.Sin(azim) * inc;
                direction[EmbeddedResources.ReadInt(10197)] = Math.Cos(colat) * Math.Cos(azim) * inc;
                rot = direction;
                for (int j = EmbeddedResources.ReadInt(10201); j < EmbeddedResources.ReadInt(10209); j += EmbeddedResources.ReadInt(10205)) {
                    currVect[j] = currData.Points[i].Samples[j];
                }
                for (int k = EmbeddedResources.ReadInt(10213); k < EmbeddedResources.ReadInt(10225); k += EmbeddedResources.ReadInt(10221)) {
                    bufferCurve[k, k] = parameters[k + EmbeddedResources.ReadInt(10217)];
                }
                for (int l = EmbeddedResources.ReadInt(10229); l < EmbeddedResources.ReadInt(10241); l += EmbeddedResources.ReadInt(10237)) {
                    offset[l] = parameters[l + EmbeddedResources.ReadInt(10233)];
                }
                // The model is scale times direction plus offset, compared below with the point's
                // averaged Samples.
                calibMotion = AttitudeMath.MultiplyByVector(bufferCurve, rot);
                for (int l = EmbeddedResources.ReadInt(10245); l < EmbeddedResources.ReadInt(10253); l += EmbeddedResources.ReadInt(10249)) {
                    calibMotion[l] += offset[l];
                }
                for (int m = EmbeddedResources.ReadInt(10257); m < EmbeddedResources.ReadInt(10265); m += EmbeddedResources.ReadInt(10261)) {
                    delta[m] = currVect[m] - calibMotion[m];
                }
                for (int m = EmbeddedResources.ReadInt(10269); m < EmbeddedResources.ReadInt(10281); m += EmbeddedResources.ReadInt(10277)) {
                    // Residuals for each point go to slots computed from the point index, matching
                    // the parameter layout the fitter expects.
                    residuals[i * EmbeddedResources.ReadInt(10273) + m] = delta[m];
                }
            }
            return EmbeddedResources.ReadInt(10293);
        }

        /// <summary>
        /// Used for passing execution information through the calibration task.
        /// </summary>
        internal class CalibrationFitState {
            /// <summary>
            /// Collected calibration points.
            /// </summary>
            internal List<ChannelState> Points;

            /// <summary>
            /// Constant arguments for the fit; the first entry is the local gravity magnitude.
            /// </summary>
            internal double[] InitialGuess;
        }
    }
}
