/*
 * Collects inertial samples either from the phone's accelerometer and gyroscope or from a
 * Bluetooth module, timestamps them and feeds them through a concurrent queue to a worker that
 * runs them through a BravodexEngine. The worker turns the engine's results into
 * MotionMeasureUpdate events. Start picks the source, sizes the stationary thresholds and
 * intervals, starts the worker, builds the engine in PrepBravodexLib, and only then hooks up the
 * sensor listeners or module events. Stop undoes that and wakes the worker so it can exit.
 * Producers (OnSensorChanged, MBLE_DataEvent, OnSensorDataObject) share only _queue and the
 * _dataReady signal with the worker. Static helpers rate the phone's sensors, check a module
 * against a web service and map modes to integer codes.
 */
using Android.Content;
using Android.Hardware;
using Android.OS;
using Microsoft.AppCenter.Analytics;
using SyraVel;
using Bravodex.Model;
using Newtonsoft.Json.Linq;
using PhoneAppWebService;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Android.Util;
using IxMilia.Dxf;
using IxMilia.Dxf.Sections;
using IxMilia.Dxf.Entities;
using Android.App;
using System.Threading.Tasks;
using SensorType = Android.Hardware.SensorType;

namespace Bravodex.Classes
{
    /// <summary>
    /// Bridges the phone sensors or the Bluetooth module to one BravodexEngine. Samples from either
    /// source go through _queue to a single worker thread (EngineProcessFunction), which is the
    /// only caller of Engine.AddSensorSample.
    /// </summary>
    public class SensorHandler : Java.Lang.Object, ISensorEventListener
    {
        /// <summary>
        /// Raised for BLE search and connect progress, the first dequeued sample, engine status
        /// changes, stationary changes, hold-still prompts and errors. The BLE status events fire
        /// on whichever thread calls OnBleStatus; all the others fire on the worker thread.
        /// </summary>
        public event EventHandler<MotionMeasureEventArgs> MotionMeasureUpdate;
        /// <summary>
        /// Raised from the module's battery event with the same value just stored in
        /// BatteryVoltage.
        /// </summary>
        public event EventHandler<double> BatteryVoltageUpdate;
        /// <summary>
        /// Raised by MBLE_SerialNumber with the result of the local check, and possibly again with
        /// false when its background validation rejects the module.
        /// </summary>
        public event EventHandler<Boolean> ModuleValid;

        /// <summary>
        /// Filled by the producers and drained only by EngineProcessFunction; cleared by Start and
        /// by the phone branch of Stop.
        /// </summary>
        private ConcurrentQueue<SensorDataObject> _queue = new ConcurrentQueue<SensorDataObject>();
        /// <summary>
        /// Several Set calls made before the worker waits collapse into one wake-up, which is why
        /// the worker drains the queue until it is empty rather than taking one sample per signal.
        /// </summary>
        private AutoResetEvent _dataReady = new AutoResetEvent(false);
        private Context _context;
        private Handler _handler;
        private SensorManager _sensorManager;
        /// <summary>
        /// Built by PrepBravodexLib during Start and set to null by SaveDebugDataAndDisposeEngine
        /// and DisposeEngine; the public methods that call into it need a Start first.
        /// </summary>
        private BravodexEngine Engine;
        /// <summary>
        /// Saved by Start so that Stop picks the same branch, module or phone, that Start chose.
        /// </summary>
        private BravodexModes Mode;

        /// <summary>
        /// Volatile because Stop sets it from other threads while the worker polls it; Start clears
        /// it before queuing a new worker.
        /// </summary>
        private volatile bool FlagStopEngineThread = false;
        /// <summary>
        /// Set by the worker itself on an engine ERROR status or an exception, and cleared only by
        /// Start.
        /// </summary>
        private bool StopFlag = false;
        /// <summary>
        /// Stays true until the module's second data packet of a run arrives; see MBLE_DataEvent.
        /// </summary>
        private bool FlagFirstData = true;
        /// <summary>
        /// Nanosecond timestamp of the first phone sensor event after Start; -1 means none yet, so
        /// the next event becomes time zero.
        /// </summary>
        private long TimeZero = -1;

        /// <summary>
        /// Counted in samples, not time: Start scales it with the sample rate, giving 15 at 100 Hz
        /// and 30 at 200 Hz.
        /// </summary>
        private int _stationaryThreshold = 15; //0.15 sec
        /// <summary>
        /// Negative sample count the stationary counter must fall to before a change to moving is
        /// reported; -2 at 100 Hz, -4 at 200 Hz.
        /// </summary>
        private int _movingThreshold = -2;

        /// <summary>
        /// First module packet of a run, held back until the second packet shows whether it arrived
        /// without a gap.
        /// </summary>
        BravodexDataPacket lastData;

        /// <summary>
        /// Sample spacing handed to module packets when they are queued; Start sets it to one over
        /// the sample rate.
        /// </summary>
        private double UpdateInterval = 0.01; //sec
        /// <summary>
        /// Largest allowed spacing between the first two module packets. Start sets it to 5 or 10
        /// sample intervals (0.05 or 0.1 s at 100 Hz), depending on the module's data format.
        /// </summary>
        private double ModuleUpdateInterval = 0.1; //sec

        public SensorHandler(Context context)
        {
            _context = context;
            // The engine stays null until Start builds it through PrepBravodexLib.
            Engine = null;
        }

        /// <summary>
        /// Needs an engine, so it is valid only between Start and disposal; Manual runs build the
        /// engine with the calibration setup in PrepBravodexLib.
        /// </summary>
        public CalibrationParameterModel DoCalibrationCalc()
        {
            return Engine.CalibrationCalculation();
        }

        /// <summary>
        /// Hands the engine to UtilityClass for saving and then drops the reference, so another
        /// Start is needed before any engine call.
        /// </summary>
        public void SaveDebugDataAndDisposeEngine(string filename, Context appContext)
        {
            UtilityClass.SaveDataAndDispose(Engine, filename, appContext);
            Engine = null;
        }

        /// <summary>
        /// Like DoCalibrationCalc, this requires an engine built by Start.
        /// </summary>
        public string GetDebugData()
        {
            return Engine.GetDebugData();
        }

        /// <summary>
        /// Written by the worker after every sample; readers on other threads get the latest
        /// reference without locking.
        /// </summary>
        public BravodexResult LastResult;
        /// <summary>
        /// Volatile copy of the latest result's Stationary flag, for polling from other threads.
        /// </summary>
        public volatile Boolean Stationary = false;
        public double BatteryVoltage = 0;
        /// <summary>
        /// Filled in place by MBLE_SensorTemperatureEvent, which copies 48 values each time.
        /// </summary>
        public double[] SensorTemperatures = new double[48];

        /// <summary>
        /// Created in the module branch of Start to poll pending Bluetooth tasks; disposed of and
        /// set to null by Stop.
        /// </summary>
        public System.Timers.Timer m_BleTaskTimer;

        /// <summary>
        /// Serializes OnSensorChanged, so the TimeZero setup and the enqueuing happen one event at
        /// a time.
        /// </summary>
        private object _syncLock = new object();

        /// <summary>
        /// Maps module status codes 0 and 1 to Searching and Connecting events; any other code
        /// raises nothing.
        /// </summary>
        internal void OnBleStatus(int status)
        {
            if (status == 0) //Searching
            {
                var e = new MotionMeasureEventArgs();
                e.Status = MotionMeasure.Status.Searching;
                MotionMeasureUpdate?.Invoke(this, e);
            }
            else if (status == 1) //Connecting
            {
                var e = new MotionMeasureEventArgs();
                e.Status = MotionMeasure.Status.Connecting;
                MotionMeasureUpdate?.Invoke(this, e);
            }
        }

        /// <summary>
        /// Entry point for samples built elsewhere. It skips the time-zero and warm-up handling of
        /// OnSensorChanged and wakes the worker directly.
        /// </summary>
        internal void OnSensorDataObject(SensorDataObject sdo)
        {
            _queue.Enqueue(sdo);
            _dataReady.Set();
        }

        /// <summary>
        /// Called on the HandlerThread looper that Start registers the listeners with.
        /// </summary>
        public void OnSensorChanged(SensorEvent se)
        {
            lock (_syncLock)
            {
                SensorDataObject s = new SensorDataObject();

                // android timestamp is in nano seconds
                if (TimeZero < 0)
                {
                    // The first event after Start fixes TimeZero, so that event's sample lands at
                    // exactly 0 s.
                    TimeZero = se.Timestamp;
                }
                // Example: an event at 5 000 000 000 ns with TimeZero 4 990 000 000 gives 0.01 s.
                s.timestamp = (se.Timestamp - TimeZero) / 1e9;

                // An event stamped before TimeZero gives a negative time, so it returns here
                // without being queued.
                if (s.timestamp < 0)
                {
                    //still in warm up period so drop it
                    return;
                }

                // The calibrated and uncalibrated Android types map to the same engine type; any
                // other sensor type leaves s.type unset.
                switch (se.Sensor.Type)
                {
                    case SensorType.Accelerometer:
                    case SensorType.AccelerometerUncalibrated:
                        s.type = SyraVel.SensorType.Accelerometer;
                        break;
                    case SensorType.Gyroscope:
                    case SensorType.GyroscopeUncalibrated:
                        s.type = SyraVel.SensorType.Gyroscope;
                        break;
                }

                // Only the first three values are copied; any further values an uncalibrated
                // sensor reports are not used.
                s.data = new double[3];
                for (int i = 0; i < 3; i++)
                {
                    s.data[i] = se.Values[i];
                }

                // Enqueue and Set stay inside the lock, so samples enter the queue in callback
                // order.
                _queue.Enqueue(s);
                _dataReady.Set();
            }
        }

        public void OnAccuracyChanged(Sensor sensor, SensorStatus status)
        {
            //nothing to do here
        }

        /// <summary>
        /// Returns the first accelerometer that meets all of these: a range above 19.6 m/s^2, a
        /// minimum delay of at most 10 000 µs (100 Hz or faster), a resolution under 0.01 m/s^2 and
        /// continuous reporting. Uncalibrated sensors are tried before calibrated ones, and null
        /// means none qualifies.
        /// </summary>
        public static Sensor GetAccel(SensorManager sm)
        {
            Sensor acc = null;

            var accs = sm.GetSensorList(SensorType.AccelerometerUncalibrated);
            foreach (Sensor item in accs)
            {
                if (item.MaximumRange > 19.6f && item.MinDelay <= 10000 && item.Resolution < 0.01 && item.ReportingMode == ReportingMode.Continuous)
                {
                    acc = item;
                    break;
                }
            }

            // Consulted only when no uncalibrated accelerometer passed the same test.
            if (acc == null)
            {
                var accs2 = sm.GetSensorList(SensorType.Accelerometer);
                foreach (Sensor item in accs2)
                {
                    if (item.MaximumRange > 19.6f && item.MinDelay <= 10000 && item.Resolution < 0.01 && item.ReportingMode == ReportingMode.Continuous)
                    {
                        acc = item;
                        break;
                    }
                }
            }

            return acc;
        }

        /// <summary>
        /// Applies the same selection as GetAccel to gyroscopes, but compares range and resolution
        /// in degrees per second: at least 500 deg/s and finer than 0.25 deg/s.
        /// </summary>
        public static Sensor GetGyro(SensorManager sm)
        {
            Sensor gyr = null;

            var gyrs = sm.GetSensorList(SensorType.GyroscopeUncalibrated);
            foreach (Sensor item in gyrs)
            {
                // Android reports rad/s. Example: a MaximumRange of 34.9 rad/s is about 2000 deg/s
                // and passes; 8.7 rad/s is about 498 deg/s and fails.
                var max = item.MaximumRange * 180f / Math.PI;
                var res = item.Resolution * 180f / Math.PI;
                if (max >= 500 && item.MinDelay <= 10000 && res < 0.25 && item.ReportingMode == ReportingMode.Continuous)
                {
                    gyr = item;
                    break;
                }
            }

            if (gyr == null)
            {
                var gyrs2 = sm.GetSensorList(SensorType.Gyroscope);
                foreach (Sensor item in gyrs2)
                {
                    var max = item.MaximumRange * 180f / Math.PI;
                    var res = item.Resolution * 180f / Math.PI;
                    if (max >= 500 && item.MinDelay <= 10000 && res < 0.25 && item.ReportingMode == ReportingMode.Continuous)
                    {
                        gyr = item;
                        break;
                    }
                }
            }

            return gyr;
        }

        /// <summary>
        /// Returns four flags: [0] any accelerometer exists, [1] one meets GetAccel's requirements,
        /// [2] any gyroscope exists, [3] one meets GetGyro's requirements.
        /// </summary>
        public static bool[] CheckSensors(Context _context)
        {
            bool[] ok = new bool[]{ false, false, false, false };
            SensorManager sm = (SensorManager)_context.GetSystemService(Context.SensorService);

            IList<Sensor> sensorList = sm.GetSensorList(SensorType.All);
            ok[0] = sensorList.Any(item => item.Type == SensorType.Accelerometer || item.Type == SensorType.AccelerometerUncalibrated);

            Sensor acc = GetAccel(sm);
            ok[1] = acc != null;

            ok[2] = sensorList.Any(item => item.Type == SensorType.Gyroscope || item.Type == SensorType.GyroscopeUncalibrated);

            Sensor gyr = GetGyro(sm);
            ok[3] = gyr != null;

            return ok;
        }

        /// <summary>
        /// Builds a readable report of every accelerometer and gyroscope, calibrated and
        /// uncalibrated, and marks with [OK] those that pass the same tests as GetAccel and
        /// GetGyro; each line is also written to the console.
        /// </summary>
        public static string CheckSensorsToString(Context _context)
        {
            string data = "##### CheckSensors:  #####\r\n";

            bool ok_acc = false;
            bool ok_gyr = false;

            SensorManager sm = (SensorManager)_context.GetSystemService(Context.SensorService);

            #region ACC

            var accs = sm.GetSensorList(SensorType.AccelerometerUncalibrated);
            foreach (Sensor item in accs)
            {
                // MinDelay is in microseconds, so a MinDelay of 5000 gives 200.0 Hz.
                var freq = 1e+6/(double)item.MinDelay;
                var max = item.MaximumRange;
                var res = item.Resolution;
                var s = "ACC-UNC: ["+item.Name + "] F: "+freq.ToString("F1") + "Hz  Max: "+max.ToString("F1") + "m/s^2  Res: "+res.ToString("F4")+ "m/s^2  RM:"+item.ReportingMode.ToString();
                // Same test as GetAccel, but every passing sensor is marked instead of stopping at
                // the first one.
                if (item.MaximumRange > 19.6f && item.MinDelay <= 10000 && item.Resolution < 0.01 && item.ReportingMode == ReportingMode.Continuous)
                {
                    ok_acc = true;
                    s += "  [OK]";
                }
                Console.WriteLine(s);
                data += s + "\r\n";
            }

            var accs2 = sm.GetSensorList(SensorType.Accelerometer);
            foreach (Sensor item in accs2)
            {
                var freq = 1e+6 / (double)item.MinDelay;
                var max = item.MaximumRange;
                var res = item.Resolution;
                var s = "ACC: [" + item.Name + "] F: " + freq.ToString("F1") + "Hz  Max: " + max.ToString("F1") + "m/s^2  Res: " + res.ToString("F4") + "m/s^2  RM:" + item.ReportingMode.ToString();
                if (item.MaximumRange > 19.6f && item.MinDelay <= 10000 && item.Resolution < 0.01 && item.ReportingMode == ReportingMode.Continuous)
                {
                    ok_acc = true;
                    s += "  [OK]";
                }
                Console.WriteLine(s);
                data += s + "\r\n";
            }

            #endregion

            #region GYR

            var gyrs = sm.GetSensorList(SensorType.Gyroscope);
            foreach (Sensor item in gyrs)
            {
                var freq = 1e+6 / (double)item.MinDelay;
                // Converted to deg/s both for printing and for the test, matching GetGyro.
                var max = item.MaximumRange * 180f / Math.PI;
                var res = item.Resolution * 180f / Math.PI;
                var s = "GYR: [" + item.Name + "] F: " + freq.ToString("F1") + "Hz  Max: " + max.ToString("F1") + "deg/s  Res: " + res.ToString("F4") + "deg/s  RM:" + item.ReportingMode.ToString();
                if (max >= 500 && item.MinDelay <= 10000 && res < 0.25 && item.ReportingMode == ReportingMode.Continuous)
                {
                    ok_gyr = true;
                    s += "  [OK]";
                }
                Console.WriteLine(s);
                data += s + "\r\n";
            }

            var gyrs2 = sm.GetSensorList(SensorType.GyroscopeUncalibrated);
            foreach (Sensor item in gyrs2)
            {
                var freq = 1e+6 / (double)item.MinDelay;
                var max = item.MaximumRange * 180f / Math.PI;
                var res = item.Resolution * 180f / Math.PI;
                var s = "GYR-UNC: [" + item.Name + "] F: " + freq.ToString("F1") + "Hz  Max: " + max.ToString("F1") + "deg/s  Res: " + res.ToString("F4") + "deg/s  RM:" + item.ReportingMode.ToString();
                if (max >= 500 && item.MinDelay <= 10000 && res < 0.25 && item.ReportingMode == ReportingMode.Continuous)
                {
                    ok_gyr = true;
                    s += "  [OK]";
                }
                Console.WriteLine(s);
                data += s + "\r\n";
            } 

            #endregion

            // Summary lines are added only for passing sensor types; a failing type adds nothing.
            if (ok_acc)
            {
                data += "\r\nACC is OK";
            }
            if (ok_gyr)
            {
                data += "\r\nGYR is OK";
            }

            return data;
        }

        /// <summary>
        /// Each call starts a new worker and builds a new engine. Depending on the source, it also
        /// subscribes to module events and starts a timer, or registers phone listeners on a new
        /// looper thread. Stop releases these.
        /// </summary>
        public void Start(BravodexModes mode = BravodexModes.Manual)
        {
            Mode = mode;
            StopFlag = false;

            // The module is used only outside Manual mode. A Manual run, which builds the engine
            // for calibration, uses the phone sensors whenever FlagUsePhone is set.
            if (GlobalItems.S.FlagUseBLE && mode != BravodexModes.Manual)
            {
                //ble
                double freq = 100;
                double freq2 = 100;

                // The fixed 100 Hz module rate gives thresholds of 15 and -2 samples and an
                // UpdateInterval of 0.01 s.
                _stationaryThreshold = (int)(15 * freq / 100.0);
                _movingThreshold = -(int)(2 * freq / 100.0);

                UpdateInterval = 1.0 / freq;
                _queue.Clear();
                TimeZero = -1;

                var m = GlobalItems.GetSelectedModule();
                if (m != null)
                {
                    // Float-format modules allow a packet gap of 5 sample intervals (0.05 s) and
                    // others 10 (0.1 s); with no selected module the gap is also 10 intervals.
                    ModuleUpdateInterval = ((m.UseFloatFormat) ? 5 : 10) * UpdateInterval; //sec
                }
                else
                {
                    ModuleUpdateInterval = 10 * UpdateInterval; //sec
                }

                // The worker is queued before the engine exists. It calls the engine only after a
                // sample is queued, and the module events are subscribed only after
                // PrepBravodexLib below.
                FlagStopEngineThread = false;
                ThreadPool.QueueUserWorkItem(o => EngineProcessFunction());

                PrepBravodexLib((Mode == BravodexModes.Manual), freq, freq2);
                // Reset so that the first packet of this run goes through the gap check in
                // MBLE_DataEvent.
                FlagFirstData = true;
                lastData = null;

                // The module object is created once and kept in GlobalItems. Later runs only
                // resubscribe to it, and Stop unsubscribes but leaves the object in place.
                if (GlobalItems.mBLE == null)
                {
                    GlobalItems.mBLE = new BravodexBluetooth();
                    GlobalItems.mBLE.BatteryVoltageEvent += MBLE_BatteryVoltageEvent;
                    GlobalItems.mBLE.SensorTemperatureEvent += MBLE_SensorTemperatureEvent;
                    GlobalItems.mBLE.Connected += MBLE_Connected;
                    GlobalItems.mBLE.DeviceFound += MBLE_DeviceFound;
                    GlobalItems.mBLE.DataEvent += MBLE_DataEvent;
                    GlobalItems.mBLE.SerialNumber += MBLE_SerialNumber;
                    GlobalItems.mBLE.StartBLE();

                    OnBleStatus(0);
                }
                else
                {
                    GlobalItems.mBLE.BatteryVoltageEvent += MBLE_BatteryVoltageEvent;
                    GlobalItems.mBLE.SensorTemperatureEvent += MBLE_SensorTemperatureEvent;
                    GlobalItems.mBLE.Connected += MBLE_Connected;
                    GlobalItems.mBLE.DeviceFound += MBLE_DeviceFound;
                    GlobalItems.mBLE.DataEvent += MBLE_DataEvent;
                    GlobalItems.mBLE.SerialNumber += MBLE_SerialNumber;

                    // If a link from an earlier run is still up, the search and connect statuses
                    // are reported at once and measuring is requested without waiting for
                    // MBLE_Connected.
                    if (GlobalItems.mBLE.IsConnected())
                    {
                        OnBleStatus(0);
                        OnBleStatus(1);
                        GlobalItems.mBLE.RequestBatteryVoltage();
                        GlobalItems.mBLE.RequestSensorTemperatures();
                        GlobalItems.mBLE.RequestMeasuring();
                    }
                    else
                    {
                        GlobalItems.mBLE.StartBLE();
                        OnBleStatus(0);
                    }
                }

                // Polls the module's pending tasks on a timer thread; see M_BleTaskTimer_Elapsed.
                m_BleTaskTimer = new System.Timers.Timer();
                m_BleTaskTimer.Elapsed += M_BleTaskTimer_Elapsed;
                m_BleTaskTimer.Interval = 200; //0.2 sec
                m_BleTaskTimer.AutoReset = true;
                m_BleTaskTimer.Start();
            }
            else if (GlobalItems.S.FlagUsePhone)
            {
                //sensors
                _sensorManager = (SensorManager)_context.GetSystemService(Context.SensorService);
                // Takes the default sensors, not the ones GetAccel and GetGyro would choose, and
                // prefers the uncalibrated types.
                Sensor Acc = _sensorManager.GetDefaultSensor(SensorType.AccelerometerUncalibrated);
                if (Acc == null)
                {
                    Acc = _sensorManager.GetDefaultSensor(SensorType.Accelerometer);
                }
                Sensor Gyr = _sensorManager.GetDefaultSensor(SensorType.GyroscopeUncalibrated);
                if (Gyr == null)
                {
                    Gyr = _sensorManager.GetDefaultSensor(SensorType.Gyroscope);
                }

                // If the accelerometer's minimum delay is more than twice the gyroscope's, the
                // calibrated accelerometer is taken instead. Example: 20 000 µs against 5 000 µs
                // (50 Hz against 200 Hz) triggers the switch.
                if (Acc.MinDelay > (Gyr.MinDelay * 2))
                {
                    Acc = _sensorManager.GetDefaultSensor(SensorType.Accelerometer);
                }

                double freqAcc = 1e+6 / (double)Acc.MinDelay; //Hz
                double freqGyr = 1e+6 / (double)Gyr.MinDelay; //Hz

                if (mode == BravodexModes.Manual)
                {
                    // Only Manual mode derives SampleFreq from the hardware, using the slower of
                    // the two rates; other modes keep the stored value.
                    GlobalItems.S.SampleFreq = Math.Min(freqAcc, freqGyr);
                }

                // The thresholds are rescaled only above 100 Hz; at 100 Hz or less they keep
                // whatever values they already hold.
                if (GlobalItems.S.SampleFreq > 100)
                {
                    _stationaryThreshold = (int)(15 * GlobalItems.S.SampleFreq / 100.0);
                    _movingThreshold = -(int)(2 * GlobalItems.S.SampleFreq / 100.0);
                }
                // This runs before PrepBravodexLib raises SampleFreq to at least 100, so
                // UpdateInterval comes from the value before that clamp.
                UpdateInterval = 1.0 / GlobalItems.S.SampleFreq;
                _queue.Clear();
                TimeZero = -1;

                FlagStopEngineThread = false;
                // As in the module branch, the listeners below are registered only after
                // PrepBravodexLib has built Engine.
                ThreadPool.QueueUserWorkItem(o => EngineProcessFunction());

                PrepBravodexLib((Mode == BravodexModes.Manual), freqAcc, freqGyr);

                // Sensor callbacks are delivered on this dedicated looper thread instead of the
                // caller's thread.
                HandlerThread ht = new HandlerThread("BravodexSensorThread");
                ht.Start();

                _handler = new Handler(ht.Looper);
                if (Acc != null && Gyr != null)
                {
                    // The gyroscope is registered first. Both sensors use SensorDelay.Fastest, so
                    // the rate is whatever the hardware delivers.
                    _sensorManager.RegisterListener(this, Gyr, SensorDelay.Fastest, _handler);
                    _sensorManager.RegisterListener(this, Acc, SensorDelay.Fastest, _handler);
                    if (Mode == BravodexModes.Manual)
                    {
                        // Sensor identities are sent to analytics only for Manual runs.
                        BravodexAnalytics.TrackSensorID(Acc, Gyr);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread. Once the shared module object is gone, it stops its own timer.
        /// </summary>
        private void M_BleTaskTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (GlobalItems.mBLE != null)
            {
                if (GlobalItems.mBLE.IsTaskWaiting())
                {
                    GlobalItems.mBLE.PerformTaskIfNeeded();
                }
            }
            else
            {
                //stop this timer
                m_BleTaskTimer.Stop();
            }
        }

        /// <summary>
        /// Returns 1 when the service gives no warning and 2 when the warning says the module is
        /// connected to a user. Any other warning gives -1. If the call or the parsing throws, it
        /// returns -100 and sets warning to "Error".
        /// </summary>
        public static int ValidateModule(string serialNumber, out string warning)
        {
            PhoneAppWebService.PhoneAppWebService ws = new PhoneAppWebService.PhoneAppWebService();

            warning = "";
            int result = 0;

            try
            {
                // A null response leaves warning empty and so yields 1.
                JObject authRespInspector = ws.CheckModule(serialNumber, (int)GlobalItems.S.UserID_DB);
                if (authRespInspector != null)
                {
                    warning = authRespInspector["warning"].ToString();
                    // The block message is used only when the service sent no warning of its own
                    // and the result object is present and marked as blocked.
                    if (String.IsNullOrEmpty(warning) &&
                        authRespInspector["result"].HasValues &&
                        Boolean.Parse(authRespInspector["result"]["is_blocked"].ToString()))
                    {
                        warning = authRespInspector["result"]["blocked_message"].ToString();
                    }
                }
                if (String.IsNullOrEmpty(warning))
                {
                    result = 1; //pass
                }
                else if (warning.Contains("Module connected to a User"))
                {
                    result = 2; //borrow
                }
                else
                {
                    result = -1;
                }
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException("SensorHandler", "ValidateModule", ex);
                warning = "Error";
                result = -100;
            }

            return result;
        }

        /// <summary>
        /// Runs when the module reports its serial number. The module is accepted only if it is in
        /// GlobalItems.Bravodexs with a name equal to BleDeviceName; otherwise measuring stops.
        /// </summary>
        private void MBLE_SerialNumber(object sender, string e)
        {
            try
            {
                Boolean valid = true;
                BravodexModule m;

                //check against list of bravodexs
                m = BravodexModuleExtensions.FindModule(GlobalItems.Bravodexs, e);
                if (m == null)
                {
                    valid = false;
                }
                else if (String.IsNullOrEmpty(m.Name))
                {
                    valid = false;
                }
                else if (!m.Name.Equals(GlobalItems.S.BleDeviceName))
                {
                    valid = false;
                }

                if (!valid)
                {
                    Stop();
                }
                else if (m.Borrowed)
                {
                    // A borrowed module is authenticated online again once its last validation is
                    // more than three days old. The check runs in the background, so ModuleValid
                    // below is raised before it finishes.
                    if (DateTime.Now.Subtract(m.LastValidation).TotalDays > 3) //3 days
                    {
                        var task = new Task(() =>
                        {
                            Boolean FlagValid = true;

                            try
                            {
                                JObject authRespInspector = new PhoneAppWebService.PhoneAppWebService().AuthenticateModule(m.SerialNumber, m.Password, (int)GlobalItems.S.UserID_DB);

                                if (authRespInspector != null)
                                {
                                    // Status 1 refreshes LastValidation and any other status stops
                                    // measuring. A null response or an exception leaves FlagValid
                                    // true, so measuring carries on.
                                    if (authRespInspector["status"].ToObject<int>() == 1)
                                    {
                                        FlagValid = true;
                                        m.LastValidation = DateTime.Now;
                                    }
                                    else
                                    {
                                        FlagValid = false;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                var data = new List<string>();
                                data.Add(m.SerialNumber);
                                data.Add(m.Name);
                                BravodexAnalytics.HandleException("SensorHandler", "ValidateBorrowedModule", ex, data);
                            }

                            if (!FlagValid)
                            {
                                Stop();
                            }
                        });
                        task.Start();

                    }
                }
                else
                {
                    //not borrowed so only check every 3 days
                    if (DateTime.Now.Subtract(m.LastValidation).TotalDays > 3) //3 days
                    {
                        // For a module that is not borrowed, ValidateModule decides. A positive
                        // result refreshes LastValidation, -1 raises ModuleValid false after the
                        // earlier true, and -100 changes nothing.
                        var task = new Task(() =>
                        {
                            string warning;
                            int res = ValidateModule(e, out warning);
                            if (res > 0)
                            {
                                m.LastValidation = DateTime.Now;
                                return;
                            }
                            else
                            {
                                if (res == -1)
                                {
                                    ModuleValid?.Invoke(this, false);
                                }
                            }
                        });
                        task.Start();
                    }
                }

                // Reports the local check right away; the background checks above may follow later
                // with a stop or with false.
                ModuleValid?.Invoke(this, valid);
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException("SensorHandler", "MBLE_SerialNumber", ex);
            }
        }

        /// <summary>
        /// The first packet of a run is held in lastData. When the second packet arrives, the first
        /// is queued only if the two lie within ModuleUpdateInterval; otherwise it is dropped.
        /// Example with 0.1: a first packet at 2.00 and a second at 2.08 queues both, while a
        /// second at 2.25 drops the first.
        /// </summary>
        private void MBLE_DataEvent(object sender, BravodexDataPacket e)
        {
            if (FlagFirstData)
            {
                if (lastData != null)
                {
                    if ((lastData.Timestamp + ModuleUpdateInterval) < e.Timestamp) //data handler gap
                    {
                        lastData = null;
                    }
                    else
                    {
                        lastData.EnqueueSensorData(_queue, UpdateInterval);
                        lastData = null;
                    }

                    FlagFirstData = false;
                }
                else
                {
                    // For the very first packet nothing is queued and the worker is not woken.
                    lastData = e;
                }
            }
            // Checked again after the block above, so the second packet is queued in the same call
            // that cleared FlagFirstData.
            if (!FlagFirstData)
            {
                e.EnqueueSensorData(_queue, UpdateInterval);
                // One Set per packet is enough, because the worker drains every sample the packet
                // added.
                _dataReady.Set();
            }
        }

        private void MBLE_DeviceFound(object sender, BravodexDeviceInfo e)
        {
            OnBleStatus(1);
        }

        private void MBLE_Connected(object sender, bool e)
        {
            // Asks for battery voltage and starts measuring as soon as the link is up.
            GlobalItems.mBLE.RequestBatteryVoltage();
            GlobalItems.mBLE.RequestMeasuring();
        }

        private void MBLE_BatteryVoltageEvent(object sender, double e)
        {
            BatteryVoltage = e;
            BatteryVoltageUpdate?.Invoke(this, BatteryVoltage);
        }

        /// <summary>
        /// Expects at least 48 values and copies them into the existing array instead of replacing
        /// it, so readers keep the same array reference.
        /// </summary>
        private void MBLE_SensorTemperatureEvent(object sender, double[] e)
        {
            for (int i=0; i<48; i++)
            {
                SensorTemperatures[i] = e[i];
            }
            e = null;
        }

        public void RequestLED(int colour, Boolean flash)
        {
            // Forwarded only in module mode with a module object present; otherwise the call does
            // nothing.
            if (GlobalItems.S.FlagUseBLE && GlobalItems.mBLE != null)
            {
                GlobalItems.mBLE.RequestLED(colour, flash);
            }
        }

        public void RequestKeepAlive()
        {
            // Same guard as RequestLED: without module mode and a module object, nothing is sent.
            if (GlobalItems.S.FlagUseBLE && GlobalItems.mBLE != null)
            {
                GlobalItems.mBLE.RequestKeepAlive();
            }
        }

        /// <summary>
        /// Stops the module's data stream if it is connected, then asks the engine for its final
        /// result, so Engine must still exist.
        /// </summary>
        public BravodexResult Finish()
        {
            if (GlobalItems.S.FlagUseBLE && GlobalItems.mBLE != null)
            {
                if (GlobalItems.mBLE.IsConnected())
                {
                    GlobalItems.mBLE.StopData();
                }
            }
            return Engine.FinishMeasurement();
        }

        /// <summary>
        /// Any exception is swallowed, including the one from a null Engine; if Reset throws,
        /// Engine keeps its reference.
        /// </summary>
        public void DisposeEngine()
        {
            try
            {
                Engine.Reset();
                Engine = null;
            }
            catch (Exception ex)
            {
                //do nothing
            }
        }

        /// <summary>
        /// Uses Mode and the current GlobalItems.S flags to choose the same branch Start took. It
        /// is called from outside, from the module checks in MBLE_SerialNumber, and by the worker
        /// as it exits.
        /// </summary>
        public void Stop()
        {
            Log.Debug("SensorHandler", "Stop()");

            if (GlobalItems.S.FlagUseBLE && Mode != BravodexModes.Manual)
            {
                if (GlobalItems.mBLE != null)
                {
                    // A connected module only has its data stream stopped, so a later Start can
                    // find it still connected; otherwise its search is stopped.
                    if (GlobalItems.mBLE.IsConnected())
                    {
                        GlobalItems.mBLE.StopData();
                    }
                    else
                    {
                        GlobalItems.mBLE.Stop();
                    }
                    // Removing the handlers keeps this instance from receiving packets after Stop;
                    // removing a handler that is not subscribed has no effect.
                    GlobalItems.mBLE.BatteryVoltageEvent -= MBLE_BatteryVoltageEvent;
                    GlobalItems.mBLE.SensorTemperatureEvent -= MBLE_SensorTemperatureEvent;
                    GlobalItems.mBLE.Connected -= MBLE_Connected;
                    GlobalItems.mBLE.DeviceFound -= MBLE_DeviceFound;
                    GlobalItems.mBLE.DataEvent -= MBLE_DataEvent;
                    GlobalItems.mBLE.SerialNumber -= MBLE_SerialNumber;
                }

                if (m_BleTaskTimer != null)
                {
                    m_BleTaskTimer.Elapsed -= M_BleTaskTimer_Elapsed;
                    m_BleTaskTimer.Stop();
                    m_BleTaskTimer.Dispose();
                    m_BleTaskTimer = null;
                }
            }
            else if (GlobalItems.S.FlagUsePhone)
            {
                try
                {
                    if (_sensorManager != null)
                    {
                        _sensorManager.UnregisterListener(this);
                        _sensorManager.Dispose();
                        _sensorManager = null;
                    }
                    // Leftover samples are discarded; the worker stops taking samples once it sees
                    // the stop flag.
                    _queue.Clear();
                }
                catch (Exception ex)
                {
                    //do nothing
                }
            }

            // Set after the flag so that the worker wakes from WaitOne, sees the flag and leaves
            // its loop.
            FlagStopEngineThread = true;
            _dataReady.Set();
        }

        /// <summary>
        /// Worker started by Start on a thread-pool thread. It sleeps until signalled, feeds queued
        /// samples to Engine in order and turns result changes into events. It exits on Stop, an
        /// engine ERROR status or an exception, and then calls Stop itself.
        /// </summary>
        private void EngineProcessFunction()
        {
            // Seconds left before the next HoldStill prompt; nonzero only while the engine waits
            // for an event.
            double holdStillDelay = 0;
            double lastTimestamp = -1;
            bool running = true;
            // Moves between _movingThreshold and _stationaryThreshold: positive values count
            // stationary samples and negative values count moving ones.
            int countStationary = 0; //begins at zero
            bool firstData = false;

            // Starting from ERROR makes the first non-error result count as a status change and
            // raise EngineUpdate.
            StatusFlag lastStatus = StatusFlag.ERROR;
            bool lastStationary = false;

            while (running)
            {
                _dataReady.WaitOne();

                // count is not decremented after a successful dequeue. The loop therefore runs
                // until TryDequeue finds the queue empty, also taking samples added meanwhile;
                // count is set to 0 only to leave.
                int count = _queue.Count;
                while (!StopFlag && !FlagStopEngineThread && count > 0)
                {
                    if (_queue.TryDequeue(out SensorDataObject sample))
                    {
                        double dt = 0;
                        double t = sample.timestamp;

                        // The first sample gets dt 0. A phone run's first sample is at exactly 0
                        // s, which keeps lastTimestamp at 0, so the second sample also gets dt 0.
                        if (lastTimestamp > 0)
                        {
                            dt = t - lastTimestamp;
                        }
                        lastTimestamp = t;

                        // FirstData is raised once per worker run, on the first dequeued sample,
                        // before the engine sees it.
                        if (!firstData)
                        {
                            var e = new MotionMeasureEventArgs();
                            e.Status = MotionMeasure.Status.FirstData;
                            MotionMeasureUpdate?.Invoke(this, e);
                            firstData = true;
                        }


                        try
                        {
                            BravodexResult result = Engine.AddSensorSample(sample.type, sample.data, sample.timestamp);
                            LastResult = result;
                            Stationary = result.Stationary;

                            // Status changes take priority: on those samples the stationary
                            // counter and the hold-still countdown are not updated.
                            if (result.MeasurementStatus != lastStatus)
                            {
                                if (result.MeasurementStatus != StatusFlag.ERROR)
                                {
                                    var e = new MotionMeasureEventArgs();
                                    e.Status = MotionMeasure.Status.EngineUpdate;
                                    e.EngineStatus = result.MeasurementStatus;
                                    e.EngineResult = result.Copy();
                                    MotionMeasureUpdate?.Invoke(this, e);
                                }
                                else
                                {
                                    var e = new MotionMeasureEventArgs();
                                    e.Status = MotionMeasure.Status.Error;
                                    e.EngineStatus = StatusFlag.ERROR;
                                    e.EngineResult = null;
                                    MotionMeasureUpdate?.Invoke(this, e);
                                    // An ERROR status ends the worker: after the break the outer
                                    // loop ends and Stop runs.
                                    StopFlag = true;
                                    running = false;
                                    break;
                                }

                                // Only the two WAIT_EVENT states start a 5 s hold-still countdown;
                                // every other status clears it.
                                switch (result.MeasurementStatus)
                                {
                                    case StatusFlag.ERROR:
                                    case StatusFlag.COMPLETE:
                                        //do nothing
                                        break;
                                    case StatusFlag.WAIT_EVENT_INIT:
                                    case StatusFlag.WAIT_EVENT_FINAL:
                                        holdStillDelay = 5;
                                        break;
                                    case StatusFlag.WAIT_STILL_INIT:
                                    case StatusFlag.WAIT_STILL_FINAL:
                                        holdStillDelay = 0;
                                        break;
                                    case StatusFlag.DURATION_INIT:
                                    case StatusFlag.DURATION_FINAL:
                                        holdStillDelay = 0;
                                        break;
                                    case StatusFlag.INITIAL_STILL:
                                    case StatusFlag.MID_STILL:
                                    case StatusFlag.FINAL_STILL:
                                        holdStillDelay = 0;
                                        break;
                                    default:
                                        holdStillDelay = 0;
                                        break;
                                }
                            }
                            else if (lastStationary != result.Stationary)
                            {
                                // A flip of the stationary flag restarts the count at 0 without
                                // raising anything.
                                countStationary = 0;
                            }
                            else if (result.Stationary && countStationary < _stationaryThreshold)
                            {
                                // Example with threshold 15: after a flip, the 15th further
                                // stationary sample raises StationaryChange once. The count then
                                // stays at 15, so nothing more is raised until the flag flips
                                // again.
                                countStationary++;
                                if (countStationary >= _stationaryThreshold)
                                {
                                    var e = new MotionMeasureEventArgs();
                                    e.Status = MotionMeasure.Status.StationaryChange;
                                    e.EngineStatus = result.MeasurementStatus;
                                    e.EngineResult = result.Copy();
                                    MotionMeasureUpdate?.Invoke(this, e);
                                }
                            }
                            else if (!result.Stationary && countStationary > _movingThreshold)
                            {
                                // Moving samples count down. With -2, the second moving sample
                                // after the flip raises StationaryChange, and the count then stays
                                // at -2.
                                countStationary--;
                                if (countStationary <= _movingThreshold)
                                {
                                    var e = new MotionMeasureEventArgs();
                                    e.Status = MotionMeasure.Status.StationaryChange;
                                    e.EngineStatus = result.MeasurementStatus;
                                    e.EngineResult = result.Copy();
                                    MotionMeasureUpdate?.Invoke(this, e);
                                }

                            }
                            else if (holdStillDelay > 0 && !result.Stationary)
                            {
                                // Reached only when moving with the count already at
                                // _movingThreshold. Each sample subtracts its dt; once less than
                                // one dt remains, HoldStill is raised and the countdown restarts
                                // at 5 s. At 100 Hz that is about every 500 moving samples.
                                holdStillDelay = holdStillDelay - dt;
                                if (holdStillDelay < dt)
                                {
                                    holdStillDelay = 5;
                                    var e = new MotionMeasureEventArgs();
                                    e.Status = MotionMeasure.Status.HoldStill;
                                    e.EngineStatus = result.MeasurementStatus;
                                    e.EngineResult = result.Copy();
                                    MotionMeasureUpdate?.Invoke(this, e);
                                }
                            }
                            // Updated for every sample that did not end the worker, whichever
                            // branch ran.
                            lastStatus = result.MeasurementStatus;
                            lastStationary = result.Stationary;
                        }
                        catch (Exception ex)
                        {
                            // The sample and worker state are attached to the exception report;
                            // the Error event below matches the one on the ERROR status path.
                            List<String> myData = new List<string>();
                            myData.Add("Sample.Time: " + sample.timestamp.ToString("N4", CultureInfo.InvariantCulture));
                            myData.Add("Sample.Type: " + sample.type.ToString());
                            myData.Add("Sample.Data: " + sample.data[0].ToString("N4", CultureInfo.InvariantCulture) + ", " + sample.data[1].ToString("N4", CultureInfo.InvariantCulture) + ", " + sample.data[2].ToString("N4", CultureInfo.InvariantCulture));
                            myData.Add("_lastTimestamp: " + lastTimestamp.ToString("N4", CultureInfo.InvariantCulture));
                            myData.Add("Mode: " + Mode.ToString());
                            myData.Add("lastStatus: " + lastStatus.ToString());
                            myData.Add("lastStationary: " + lastStationary.ToString(CultureInfo.InvariantCulture));
                            try
                            {
                                myData.Add("Queue.Count: " + _queue.Count.ToString(CultureInfo.InvariantCulture));
                            }
                            catch (Exception exq)
                            {
                                myData.Add("Queue.Count: " + exq.ToString());
                            }

                            BravodexAnalytics.HandleException("SensorHandler", "EngineProcessFunction", ex, myData);
                            // Leaves the inner loop; StopFlag then ends the outer loop.
                            count = 0; //escape
                            StopFlag = true;

                            var e = new MotionMeasureEventArgs();
                            e.Status = MotionMeasure.Status.Error;
                            e.EngineStatus = StatusFlag.ERROR;
                            e.EngineResult = null;
                            MotionMeasureUpdate?.Invoke(this, e);
                        }
                    }
                    else
                    {
                        count = 0;
                    }
                }

                // A stop takes effect only after the current drain; with no flag set, the worker
                // goes back to WaitOne.
                if ((StopFlag || FlagStopEngineThread))
                {
                    running = false;
                }
            }
            // The worker stops the sources itself, so an engine error or an exception also ends
            // data capture.
            Stop();
        }


        /// <summary>
        /// Builds the engine options from GlobalItems.S values and a metadata string, then replaces
        /// Engine; calMode is true for Manual runs.
        /// </summary>
        private void PrepBravodexLib(bool calMode, double freqAcc, double freqGyr)
        {
            double init_lat = 52.282316;
            double init_lon = -1.584927;
            double init_alt = 60;


            try
            {
                // Uses mLH's Location when there is one; otherwise, or if reading it throws, the
                // fixed start values above stay.
                if (GlobalItems.mLH != null)
                {
                    if (GlobalItems.mLH.Location != null)
                    {
                        init_lat = GlobalItems.mLH.Location.Latitude;
                        init_lon = GlobalItems.mLH.Location.Longitude;
                        init_alt = GlobalItems.mLH.Location.Altitude;
                    }
                }
            }
            catch (Exception ex)
            {
                //do nothing
            }

            DeviceModel model;

            // Phone mode builds the model from the case dimensions divided by 1000 (150 becomes
            // 0.15); module mode uses the model from CreateBravodexONE.
            if (!GlobalItems.S.FlagUseBLE)
            {
                // Calibration passes fixed threshold inputs instead of SensitivityLevel and the
                // calibrated static thresholds.
                if (calMode)
                {
                    model = new DeviceModel(GlobalItems.S.CaseLength / 1000.0, GlobalItems.S.CaseWidth / 1000.0, GlobalItems.S.CaseDepth / 1000.0, GlobalItems.DI.ThresholdAccel(0, 0.1), GlobalItems.DI.ThresholdGyro(0, 2.0));
                }
                else
                {
                    model = new DeviceModel(GlobalItems.S.CaseLength / 1000.0, GlobalItems.S.CaseWidth / 1000.0, GlobalItems.S.CaseDepth / 1000.0, GlobalItems.DI.ThresholdAccel(GlobalItems.S.SensitivityLevel, GlobalItems.S.CalStaticThresholdAccel), GlobalItems.DI.ThresholdGyro(GlobalItems.S.SensitivityLevel, GlobalItems.S.CalStaticThresholdGyro));
                }
            }
            else
            {
                model = DeviceModel.CreateBravodexONE();
            }

            model.gyroDtTolerance = 0.5;
            model.accelDtTolerance = 0.5;

            // Only raises the value: rates above 100 are kept.
            if (GlobalItems.S.SampleFreq < 100)
            {
                GlobalItems.S.SampleFreq = 100;
            }

            BravodexEngineOptions App = new BravodexEngineOptions();
            App.DevModel = model;
            App.AutoFinish = GlobalItems.S.FlagAutoFinish;

            // In module mode the engine uses the module's own calibration and rates from
            // CreateBravodexONE, so these are only set in phone mode.
            if (!GlobalItems.S.FlagUseBLE) //only in phone mode other wise calibration values are from bravodex module
            {
                // Calibration swaps the stored calibration arrays for fixed twelve-entry arrays
                // whose first nine entries form a 3×3 identity. It also turns off AutoFinish and
                // sets the minimum calibration duration to 1.
                if (calMode) //do reset for cal calc
                {
                    App.DevModel.ImuCalData_Accel = new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0 };
                    App.DevModel.ImuCalData_Gyro = new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0 };
                    App.DevModel.ImuCalData_Mag = new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0 };
                    App.DeadBandTime = 0.15;
                    App.MinDurationCal = 1;
                    App.AutoFinish = false;
                }
                else
                {
                    App.DevModel.ImuCalData_Accel = GlobalItems.S.CalAccel;
                    App.DevModel.ImuCalData_Gyro = GlobalItems.S.CalGyro;
                    App.DevModel.ImuCalData_Mag = GlobalItems.S.CalMag;
                }

                // Phone mode passes the measured rates from Start, which can differ from
                // SampleFreq.
                App.DevModel.SampleFreq_Accel = freqAcc;
                App.DevModel.SampleFreq_Gyro = freqGyr;
            }
            App.MinDurationFL = 0.8;
            App.MinDurationPL = 0.8;

            if (calMode)
            {
                // Overrides the 0.15 set above, so a phone calibration run ends up with 0.2.
                App.DeadBandTime = 0.2;
            }
            App.Latitude = init_lat;
            App.Longitude = init_lon;
            App.Altitude = init_alt;

            App.MeasurementType = Mode;
            if (Mode == BravodexModes.Morphology || Mode == BravodexModes.FlightSprintVarFL || Mode == BravodexModes.Impact)
            {
                // Flight points are requested only for these three modes. FlightPointsMode 1 uses
                // FPTime steps; 0 or any other value uses FPDistance steps.
                switch (GlobalItems.S.FlightPointsMode)
                {
                    case 1: //time based
                        App.RequestFlightPoints_TimeSteps(GlobalItems.S.FPTime);
                        break;
                    case 0: //distance based
                    default:
                        App.RequestFlightPoints_DistanceSteps(GlobalItems.S.FPDistance);
                        break;
                }
            }
            App.JerkThreshold = 50;
            // Module runs allow a longer move time and use UseFIF1; phone runs keep the default
            // filter type.
            App.MaxMoveTime = (GlobalItems.S.FlagUseBLE) ? 8.5 : 4.2; // sec
            if (GlobalItems.S.FlagUseBLE)
            {
                App.FilterType = BravodexEngineOptions.FilterTypeEnum.UseFIF1;
            }
            // Metadata for the engine as a JSON-shaped string: the app's version name and code,
            // the current time in invariant format and, in module mode, the selected module's ID.
            string p = "{ \"Version\" : \"ANDROID ";
            p += Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, 0).VersionName;
            p += " (" + Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, 0).VersionCode.ToString() + ")";
            p += "\" , \"DateTime\" : \"" + DateTime.Now.ToString(CultureInfo.InvariantCulture) + "\"";
            if (GlobalItems.S.FlagUseBLE)
            {
                var module = GlobalItems.GetSelectedModule();
                if (module != null)
                {
                    p += ", \"ModuleID\" : \"" + module.ModuleID.ToString(CultureInfo.InvariantCulture) + "\"";
                }
            }
            p += " }";

            // Cleared each time a new engine is built.
            GlobalItems.FilenameExport3D = "";
            Engine = new BravodexEngine(App, p);
        }


        /// <summary>
        /// Maps each mode to an integer code from 2 to 25. Squat and Lift share 14, Bench and
        /// BenchPress share 15, and any other mode gives -1.
        /// </summary>
        public static int Mode2Int(BravodexModes mode)
        {
            switch (mode)
            {
                case BravodexModes.CMJ:
                    return 4;
                case BravodexModes.DMJ:
                    return 5;
                case BravodexModes.Drop:
                    return 2;
                case BravodexModes.RepCMJ:
                    return 3;
                case BravodexModes.SLDMJ:
                    return 6;
                case BravodexModes.BSDMJ:
                    return 7;
                case BravodexModes.BSPogo:
                    return 8;
                case BravodexModes.Manual:
                    return 9;
                case BravodexModes.HJ:
                    return 10;
                case BravodexModes.SJ:
                    return 11;
                case BravodexModes.LJ:
                    return 12;
                case BravodexModes.IJ:
                    return 13;
                case BravodexModes.Squat:
                case BravodexModes.Lift:
                    return 14;
                case BravodexModes.Bench:
                case BravodexModes.BenchPress:
                    return 15;
                case BravodexModes.Singular:
                    return 16;
                case BravodexModes.Multi:
                    return 17;
                case BravodexModes.Pogo:
                    return 18;
                case BravodexModes.Distance:
                    return 19;
                case BravodexModes.FlightCatchVarFL:
                    return 20;
                case BravodexModes.FlightCatchVarPL:
                    return 21;
                case BravodexModes.FlightSprintVarFL:
                    return 22;
                case BravodexModes.FlightSprintVarPL:
                    return 23;
                case BravodexModes.Impact:
                    return 24;
                case BravodexModes.Morphology:
                    return 25;
                default:
                    return -1;
            }
        }







    }
}
