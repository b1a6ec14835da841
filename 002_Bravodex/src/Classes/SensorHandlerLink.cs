using System;
using System.Timers;
using Android.App;
using Android.Content;

namespace Bravodex.Classes
{
    /// <summary>
    /// A motion measurement run through a SensorHandler, as the measuring screens start and stop
    /// it: the handler with the screen's event handlers, a keep-alive sent to it every 14 s, and the
    /// timer bar ticks for the phone or the module.
    /// </summary>
    public class SensorHandlerLink
    {
        private SensorHandler _sh;
        private Timer _keepAliveTimer;
        private EventHandler<MotionMeasureEventArgs> _motionMeasureUpdate;
        private EventHandler<double> _batteryVoltageUpdate;

        /// <summary>
        /// BLE ticks run half as fast on the bar, so yellow comes at 6 s and red at 8 s of a move.
        /// The phone values give 3 s and 4 s at the 50 ms tick.
        /// </summary>
        public int TicksYellow { get; private set; }
        public int TicksRed { get; private set; }
        public int TickMultiplier { get; private set; }

        public SensorHandler Start(EventHandler<MotionMeasureEventArgs> motionMeasureUpdate, EventHandler<double> batteryVoltageUpdate, EventHandler<bool> moduleValid)
        {
            _motionMeasureUpdate = motionMeasureUpdate;
            _batteryVoltageUpdate = batteryVoltageUpdate;

            _sh = new SensorHandler(Application.Context);
            _sh.MotionMeasureUpdate += motionMeasureUpdate;
            _sh.BatteryVoltageUpdate += batteryVoltageUpdate;
            _sh.ModuleValid += moduleValid;
            // Also published globally so other parts of the program can reach the current handler.
            // Stop nulls only the local field.
            GlobalItems.SH = _sh;
            _sh.Start(GlobalItems.BravodexMode);

            // The keep-alive timer runs on a pool thread.
            _keepAliveTimer = new Timer(14000);
            _keepAliveTimer.AutoReset = true;
            _keepAliveTimer.Elapsed += _keepAliveTimer_Elapsed;
            _keepAliveTimer.Start();

            if (GlobalItems.S.FlagUseBLE)
            {
                TicksYellow = 120;
                TicksRed = 160;
                TickMultiplier = 50;
            }
            else
            {
                TicksYellow = 60;
                TicksRed = 80;
                TickMultiplier = 100;
            }
            return _sh;
        }

        private void _keepAliveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_sh != null)
                _sh.RequestKeepAlive();
        }

        /// <summary>
        /// The handler is stopped and unsubscribed before its engine is disposed, so no update
        /// arrives for a disposed engine.
        /// </summary>
        public void Stop(Context context)
        {
            if (_keepAliveTimer != null)
            {
                _keepAliveTimer.Stop();
                _keepAliveTimer.Elapsed -= _keepAliveTimer_Elapsed;
                _keepAliveTimer = null;
            }
            if (_sh != null)
            {
                _sh.Stop();
                _sh.MotionMeasureUpdate -= _motionMeasureUpdate;
                _sh.BatteryVoltageUpdate -= _batteryVoltageUpdate;
                _sh.SaveDebugDataAndDisposeEngine(UtilityClass.MeasureDataFileName, context);
                _sh = null;
            }
        }
    }
}
