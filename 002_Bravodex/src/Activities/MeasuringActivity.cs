/*
 * Runs one motion measurement on screen. It starts a sensor handler through SensorHandlerLink,
 * turns each status event from that handler into a numeric action code, and applies the code on
 * the UI thread. The code drives the instruction text, the red and green figure images, the
 * clipped progress bar, sounds and optional LED requests. _sh_MotionMeasureUpdate maps engine
 * updates through HandleEngineUpdate, and maps other statuses straight to codes, before passing
 * them to UpdateUI. A 50 ms ticker started on each move fills the bar and raises warnings at the
 * yellow and red tick counts, while a 200 ms flash timer watches for missing sensor data. A
 * measurement ends either when the engine reports MeasurementFinished or when the finish button is
 * pressed; each path builds a Measurement, updates the counters in GlobalItems.S, puts it first in
 * GlobalItems.Measurements and saves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Animation;
using Android.Graphics;
using Android.Graphics.Drawables;
using SyraVel;
using Bravodex.Classes;
using Android.Widget;
using Android.Support.Design.Widget;

namespace Bravodex.Activities
{
    /// <summary>
    /// NoHistory removes the activity from the back stack once the user leaves it, so each
    /// measurement begins with a new instance going through OnCreate.
    /// </summary>
    [Activity(Label = "MeasuringActivity", NoHistory = true)]
    public class MeasuringActivity : AppCompatActivity
    {
        private Views.LogoBannerView _logoBanner;
        private Views.RoundedButton _buttonFinish;

        private TextView _textResult;
        private TextView _textInstruction;
        private ImageView _iv_RedMan;
        private ImageView _iv_GreenMan;
        private FrameLayout _fl_Timer;

        /// <summary>
        /// Foreground image of the timer bar; its drawable is cast to a ClipDrawable in OnCreate,
        /// and the clip level, from 0 (empty) to 10000 (full), is the visible fill.
        /// </summary>
        private ImageView _iv_TB_Foreground;
        private ClipDrawable _TB_Clip;

        /// <summary>
        /// Idle pair is RedMan1 with GreenMan2, moving pair is RedMan2 with GreenMan1; all four are
        /// loaded in OnStart and disposed in OnStop.
        /// </summary>
        private Drawable m_D_RedMan1;
        private Drawable m_D_RedMan2;
        private Drawable m_D_GreenMan1;
        private Drawable m_D_GreenMan2;

        /// <summary>
        /// Animated figure that replaces the green image once a move reaches the yellow tick count;
        /// it is started and stopped explicitly.
        /// </summary>
        private AnimationDrawable m_D_GreenManFlashy;

        /// <summary>
        /// Created anew on every move start (action 4) with a 50 ms interval; each tick advances
        /// _barStep. It stays null until the first move, so every use checks or guards it.
        /// </summary>
        private System.Timers.Timer _ticker;
        /// <summary>
        /// Fires every 200 ms from OnResume on and only watches for missing sensor data.
        /// </summary>
        private System.Timers.Timer _flashTimer;

        /// <summary>
        /// Owns starting and stopping the sensor handler; Start hands back the handler and exposes
        /// the tick thresholds.
        /// </summary>
        private Classes.SensorHandlerLink _link = new Classes.SensorHandlerLink();

        /// <summary>
        /// Ticks since the current move began. Many actions reset it to 0, and the ticker compares
        /// it against mTicksYellow and mTicksRed.
        /// </summary>
        private int _barStep;

        /// <summary>
        /// Copied from _link after Start. Bar level is _barStep * mTickMultiplier, capped at 10000;
        /// for example, a multiplier of 50 fills the bar at tick 200, which is 10 s at 50 ms per
        /// tick.
        /// </summary>
        int mTicksYellow;
        int mTicksRed;
        int mTickMultiplier;


        /// <summary>
        /// Set by PrepareMotionMeasure and set back to null by StopMotionMeasure.
        /// </summary>
        private Classes.SensorHandler _sh;
        /// <summary>
        /// Written only from StationaryChange events during RecordingMove or WaitMoveCompletion.
        /// While true, the ticker still counts _barStep but leaves the bar level alone, so the bar
        /// jumps ahead when movement resumes.
        /// </summary>
        private bool _stationary; //in the middle of a stationary measurement
        /// <summary>
        /// Becomes true when the yellow warning fires. Actions 1 and 10 clear it, which lets the
        /// ticker fire the warning again on the first tick past yellow.
        /// </summary>
        private bool _flagLongMovement;
        /// <summary>
        /// Label prefix picked in OnResume from the mode and, in circling mode, from the circle
        /// result mode.
        /// </summary>
        private string _resultTemplate;

        /// <summary>
        /// True from PrepareMotionMeasure until the engine finishes or the finish button ends the
        /// run; it gates engine updates, the finish button and the cancel on focus loss.
        /// </summary>
        private bool _flagMeasuring;

        /// <summary>
        /// Positional list built by PrepStrings with indexes 0 to 9; it is null between OnStop and
        /// the next OnStart.
        /// </summary>
        private List<string> InstructionList = new List<string>();

        /// <summary>
        /// Infinite color pulse on the finish button, built once by the delayed timer in action 10.
        /// </summary>
        private ObjectAnimator flashyButtonAni = null;

        /// <summary>
        /// Keeps a second delayed timer from being started while the first is still pending.
        /// </summary>
        private bool flagAniTimerStarted = false;

        /// <summary>
        /// Makes the cancel sound play once, whether the cancel comes from the banner button or
        /// from focus loss.
        /// </summary>
        private bool flagCancelled = false;

        /// <summary>
        /// Set true by EngineUpdate, StationaryChange and FirstData events, and never set back to
        /// false here, so the flash timer switches to its cleanup branch for good.
        /// </summary>
        private bool flagSensorDataReceived = false;

        /// <summary>
        /// Countdown in flash-timer ticks. PrepareMotionMeasure sets 25 (5 s at 200 ms) before the
        /// first no-data handling, the timer resets it to 30 (6 s) after each attempt, and it is
        /// pinned at -100 once data arrives.
        /// </summary>
        private int noDataCount = 5;

        /// <summary>
        /// Counts HoldStill events that carry EngineReset in phone mode; a toast is shown on counts
        /// 3, 5, 7 and so on.
        /// </summary>
        private int FLNotStationaryCtr = 0;

        private Dialog mWarningDialog = null;

        /// <summary>
        /// Toast shown while no sensor data has arrived; the flash timer cancels it as soon as data
        /// does arrive.
        /// </summary>
        private Toast toastNoData = null;

        /// <summary>
        /// True after WaitForStationary or DataOverrun and false once a move records; while true, a
        /// stationary tick sends no LED request.
        /// </summary>
        private bool WaitingForMovement = false;


        /// <summary>
        /// True from the end of OnResume until OnPause. Timer and sensor callbacks can still post
        /// work after a pause, and that work checks this flag before touching views.
        /// </summary>
        bool FlagAllowUpdateUI;

        /// <summary>
        /// Chooses the layout from the current rotation and handedness, locks the orientation to
        /// match, finds the views and resets the measurement flags.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            flashyButtonAni = null;

            // The rotation is read before any layout is set; 90 and 270 degrees select the
            // landscape layouts.
            SurfaceOrientation rotation = WindowManager.DefaultDisplay.Rotation;

            // Hardware volume keys adjust the music stream, which is the stream the ticker's
            // volume check reads.
            VolumeControlStream = Stream.Music;
            Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);

            if (rotation == SurfaceOrientation.Rotation90 || rotation == SurfaceOrientation.Rotation270)
            {
                // Locking to landscape keeps a turn of the device from recreating the activity
                // during a measurement.
                RequestedOrientation = ScreenOrientation.UserLandscape;

                if (GlobalItems.S.FlagRightHanded)
                    SetContentView(Resource.Layout.MeasuringRightLandscape);
                else
                    SetContentView(Resource.Layout.MeasuringLeftLandscape);

                // Every layout must contain these same ids, because the fields are filled the same
                // way whichever layout was chosen.
                _textInstruction = FindViewById<TextView>(Resource.Id.textInstruction);
                _textResult = FindViewById<TextView>(Resource.Id.textResult);

                _logoBanner = FindViewById<Views.LogoBannerView>(Resource.Id.logoBanner);
                _buttonFinish = FindViewById<Views.RoundedButton>(Resource.Id.finishButton);
                _iv_GreenMan = FindViewById<ImageView>(Resource.Id.iv_GreenMan);
                _iv_RedMan = FindViewById<ImageView>(Resource.Id.iv_RedMan);
                _iv_TB_Foreground = FindViewById<ImageView>(Resource.Id.iv_TB_Foreground);
                _fl_Timer = FindViewById<FrameLayout>(Resource.Id.fl_Timer);
                SetupForLandscape();
            }
            else
            {
                RequestedOrientation = ScreenOrientation.Portrait;

                // Portrait uses one layout for both hands.
                SetContentView(Resource.Layout.MeasuringGreyman);

                _textInstruction = FindViewById<TextView>(Resource.Id.textInstruction);
                _textResult = FindViewById<TextView>(Resource.Id.textResult);

                _logoBanner = FindViewById<Views.LogoBannerView>(Resource.Id.logoBanner);
                _buttonFinish = FindViewById<Views.RoundedButton>(Resource.Id.finishButton);
                _iv_GreenMan = FindViewById<ImageView>(Resource.Id.iv_GreenMan);
                _iv_RedMan = FindViewById<ImageView>(Resource.Id.iv_RedMan);
                _iv_TB_Foreground = FindViewById<ImageView>(Resource.Id.iv_TB_Foreground);
                _fl_Timer = FindViewById<FrameLayout>(Resource.Id.fl_Timer);
                SetupForPortrait();
            }

            // The foreground image must hold a ClipDrawable or this cast throws; level 0 starts
            // the bar empty.
            _TB_Clip = (ClipDrawable)_iv_TB_Foreground.Drawable;
            _TB_Clip.SetLevel(0);

            _logoBanner.ClearButtonRight();
            _logoBanner.SetButtonLeftCancel();
            // The left banner button cancels the measurement; Finish leads on to OnPause, which
            // stops the link.
            _logoBanner.LogoBannerButtonLeft += (s, e) =>
            {
                if (!flagCancelled)
                {
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                    flagCancelled = true;
                }
                Finish();
            };

            _buttonFinish.Click += _buttonFinish_Click;
            // Hidden until action 10 shows an intermediate result.
            _buttonFinish.Visibility = ViewStates.Invisible;

            _stationary = false;
            _flagLongMovement = false;
            _flagMeasuring = false;
            _barStep = 0;
            _ticker = null;

            _textInstruction.SetTypeface(GlobalItems.tfAvenirMedium, Android.Graphics.TypefaceStyle.Normal);
            _textResult.SetTypeface(GlobalItems.tfAvenirMedium, Android.Graphics.TypefaceStyle.Normal);
            _buttonFinish.SetTypeface(GlobalItems.tfAvenirMedium, Android.Graphics.TypefaceStyle.Normal);

            // Auto-sizes the result text between 12 and 34 sp in 1 sp steps.
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(_textResult, 12, 34, 1, (int)Android.Util.ComplexUnitType.Sp);
        }

        /// <summary>
        /// Rebuilds the strings and drawables on every start, because OnStop clears and disposes
        /// them.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            PrepStrings();

            m_D_RedMan1 = GetDrawable(Resource.Drawable.ic_RedManLeadSR);
            m_D_RedMan2 = GetDrawable(Resource.Drawable.ic_RedManLeadLR);
            m_D_GreenMan1 = GetDrawable(Resource.Drawable.ic_GreenManHoldNMX);
            m_D_GreenMan2 = GetDrawable(Resource.Drawable.ic_GreenManHoldDX);

            // The resource must be an animation list, or this cast throws.
            m_D_GreenManFlashy = (AnimationDrawable)GetDrawable(Resource.Drawable.GDS_AnimSR);

            _buttonFinish.OnStart();
        }

        /// <summary>
        /// Sets the first instruction and result label, resets the manual-dimension state, starts
        /// the sensor link and the flash timer, and only then allows UI updates.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            // Index 9 asks the user to wait for the Bluetooth connection; index 0 is the normal
            // first prompt.
            if (GlobalItems.S.FlagUseBLE)
                _textInstruction.Text = InstructionList[9];
            else
                _textInstruction.Text = InstructionList[0];
            _textResult.Visibility = ViewStates.Invisible;

            // Multispan modes use the total label, circling uses a unit label chosen by the result
            // mode (FT for anything unlisted), and all other modes use the FL label.
            if (GlobalItems.BravodexMode == BravodexModes.M_MULTISPAN_LINEAR ||
                GlobalItems.BravodexMode == BravodexModes.M_MULTISPAN_VERTICAL)
                _resultTemplate = GetString(Resource.String.HL_Tot) + " ";
            else if (GlobalItems.BravodexMode == BravodexModes.M_CIRCLING)
            {
                switch (GlobalItems.S.CircleResultMode)
                {
                    case Model.CircleResultModes.G:
                        _resultTemplate = GetString(Resource.String.HL_G) + ":  ";
                        break;
                    case Model.CircleResultModes.FTIN:
                        _resultTemplate = GetString(Resource.String.HL_FTIN) + ":  ";
                        break;
                    case Model.CircleResultModes.IN:
                        _resultTemplate = GetString(Resource.String.hl_IN) + ":  ";
                        break;
                    case Model.CircleResultModes.MM:
                        _resultTemplate = GetString(Resource.String.HL_MM) + ":  ";
                        break;
                    case Model.CircleResultModes.TOT:
                        _resultTemplate = GetString(Resource.String.HL_Tot) + ":  ";
                        break;
                    case Model.CircleResultModes.FT:
                    default:
                        _resultTemplate = GetString(Resource.String.hl_FT) + ":  ";
                        break;
                }
            }
            else
                _resultTemplate = GetString(Resource.String.HL_FL) + " ";

            // Points of interest and the manual-dimension flags are shared through GlobalItems,
            // and the finish button and the Measurement code read them.
            GlobalItems.listPoI.Clear();
            GlobalItems.flagManualDimensions = false;
            GlobalItems.flagManualDimensionsFinished = false;
            // Manual dimensions apply to 2D area without auto 2D and to 3D volume without auto 3D.
            // The user then presses the gold button to close each dimension.
            if ((GlobalItems.BravodexMode == BravodexModes.M_AREA_2D && !GlobalItems.S.FlagAuto2DA) || (GlobalItems.BravodexMode == BravodexModes.M_VOLUME_3D && !GlobalItems.S.FlagAuto3DV))
            {
                _buttonFinish.SetBackgroundColor(new Color(GetColor(Resource.Color.dr_gold)));
                _buttonFinish.Text = GetString(Resource.String.AA_btnUp);
                GlobalItems.flagManualDimensions = true;

                // Two dimensions for area and three for volume; the counters start from zero for
                // each run.
                GlobalItems.numDimensions = GlobalItems.BravodexMode == BravodexModes.M_AREA_2D ? 2 : 3;
                GlobalItems.cntDimensions = 0;
                GlobalItems.cntPoints = 0;
            }

            // Must come before the flash timer starts, so that noDataCount already holds 25 on the
            // first tick.
            PrepareMotionMeasure();

            _flashTimer = new System.Timers.Timer();
            _flashTimer.Interval = 200;
            _flashTimer.Elapsed += _flashTimer_Elapsed;
            _flashTimer.Start();

            // Shows the idle pair until the engine reports something.
            _iv_RedMan.SetImageDrawable(m_D_RedMan1);
            _iv_GreenMan.SetImageDrawable(m_D_GreenMan2);

            // Set last, so UI work posted by early callbacks only runs once every view and
            // drawable is ready.
            FlagAllowUpdateUI = true;
        }

        /// <summary>
        /// Losing focus in mid-measurement counts as a cancel; once _flagMeasuring is false, losing
        /// focus leaves the activity alone.
        /// </summary>
        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
            if (!hasFocus && _flagMeasuring)
            {
                if (!flagCancelled)
                {
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                    flagCancelled = true;
                }
                Finish();
            }
        }

        /// <summary>
        /// Blocks UI updates first, so work posted while stopping is skipped, then stops the link
        /// and clears the images.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            FlagAllowUpdateUI = false;
            StopMotionMeasure();
            _iv_GreenMan.SetImageDrawable(null);
            _iv_RedMan.SetImageDrawable(null);
            try
            {
                // Errors while stopping the animation or dismissing the dialog are logged, so the
                // rest of the pause still runs.
                m_D_GreenManFlashy.Stop();

                mWarningDialog?.Dismiss();
                mWarningDialog = null;
            }
            catch (Exception ex)
            {
                Classes.BravodexAnalytics.HandleException(nameof(MeasuringActivity), nameof(OnPause), ex);
            }

            // Cancels the finish-button pulse without clearing the field.
            if (flashyButtonAni != null)
                flashyButtonAni.Cancel();
            // _ticker is null until the first move starts, so Stop can throw here; the empty catch
            // absorbs that along with any other error.
            try
            {
                _flashTimer.Stop();
                _ticker.Stop();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Frees what OnStart and OnResume built: strings, timers and drawables.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            // OnStart rebuilds the list through PrepStrings before the next use.
            InstructionList.Clear();
            InstructionList = null;

            _buttonFinish.OnStop();

            // The handler is detached before Dispose, and finally nulls the field even when an
            // earlier step throws.
            try
            {
                _flashTimer.Stop();
                _flashTimer.Elapsed -= _flashTimer_Elapsed;
                _flashTimer.Dispose();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                _flashTimer = null;
            }

            // Same teardown for the ticker, which may still be null if no move began.
            try
            {
                _ticker.Stop();
                _ticker.Elapsed -= _ticker_Elapsed;
                _ticker.Dispose();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                _ticker = null;
            }

            // The drawables are disposed here and reloaded in OnStart.
            m_D_RedMan1.Dispose();
            m_D_RedMan2.Dispose();
            m_D_GreenMan1.Dispose();
            m_D_GreenMan2.Dispose();

            m_D_GreenManFlashy.Dispose();

        }

        /// <summary>
        /// Runs on a timer thread and posts its work to the UI thread. Until data arrives it counts
        /// noDataCount down; at zero it either asks the system to enable Bluetooth or shows a toast
        /// and asks the device again, then waits 30 more ticks. For example, 25 ticks at 200 ms
        /// give 5 s before the first attempt, then one attempt every 6 s.
        /// </summary>
        private void _flashTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                if (FlagAllowUpdateUI)
                {
                    if (!flagSensorDataReceived)
                    {
                        noDataCount--;
                        if (noDataCount <= 0)
                        {
                            // Without a Bluetooth handler, only the countdown is reset.
                            if (GlobalItems.mBLE != null)
                            {
                                bool? enabled = GlobalItems.mBLE.IsBluetoothEnabled();
                                // A null answer from IsBluetoothEnabled leads to no action this
                                // round.
                                if (enabled != null)
                                {
                                    if (enabled == false)
                                    {
                                        // Opens the system request to turn the Bluetooth adapter
                                        // on.
                                        Intent enableBtIntent = new Intent(Android.Bluetooth.BluetoothAdapter.ActionRequestEnable);
                                        StartActivity(enableBtIntent);
                                    }
                                    else
                                    {
                                        try
                                        {
                                            toastNoData = Toast.MakeText(this, GetString(Resource.String.HL_NoBLESignal), ToastLength.Long);
                                            toastNoData.Show();
                                            // Asks for battery voltage and measuring again in case
                                            // the first requests were lost.
                                            GlobalItems.mBLE.RequestBatteryVoltage();
                                            GlobalItems.mBLE.RequestMeasuring();
                                        }
                                        catch (Exception ex)
                                        {
                                            Classes.BravodexAnalytics.HandleException(nameof(MeasuringActivity), nameof(_flashTimer_Elapsed), ex);
                                        }
                                    }
                                }
                            }

                            // Reset on every branch, so attempts repeat every 30 ticks.
                            noDataCount = 30;
                        }
                    }
                    else
                    {
                        // Once data has arrived the countdown is no longer used; it is pinned
                        // negative.
                        if (noDataCount > -100)
                            noDataCount = -100;

                        // Removes any no-data toast still on screen as soon as data is flowing.
                        if (toastNoData != null)
                        {
                            try
                            {
                                toastNoData.Cancel();
                                toastNoData.Dispose();
                                toastNoData = null;
                            }
                            catch (Exception ex)
                            {
                                Classes.BravodexAnalytics.HandleException(nameof(MeasuringActivity), nameof(_flashTimer_Elapsed), ex);
                                toastNoData = null;
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Sizes the landscape timer frame and finish button in pixels. For example, ButtonSize 40
        /// dp at density 2 gives 80 px plus twice 24 px of padding, so 128 px; WidthDP 720 gives a
        /// 160 px timer frame. Both parents must be RelativeLayouts, since the as-cast yields null
        /// otherwise.
        /// </summary>
        private void SetupForLandscape()
        {
            float density = Resources.DisplayMetrics.Density;
            int buttonDimension = Classes.UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize, density);
            int padding5 = Classes.UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize * 0.3f, density);

            ((_fl_Timer.LayoutParameters as RelativeLayout.LayoutParams)).Height = (int)((GlobalItems.WidthDP * density) / 9);
            ((_buttonFinish.LayoutParameters as RelativeLayout.LayoutParams)).Height = buttonDimension + 2 * padding5;
        }

        /// <summary>
        /// Portrait uses a 28 sp instruction and a timer frame one thirteenth of the screen height;
        /// for example, HeightDP 640 at density 2 gives 98 px.
        /// </summary>
        private void SetupForPortrait()
        {
            float density = Resources.DisplayMetrics.Density;

            _textInstruction.SetTextSize(Android.Util.ComplexUnitType.Sp, 28);

            ((_fl_Timer.LayoutParameters as RelativeLayout.LayoutParams)).Height = (int)((GlobalItems.HeightDP * density) / 13);
        }

        /// <summary>
        /// The order is fixed, because UpdateUI, the ticker and OnResume read entries by index.
        /// Indexes 2 and 5 hold the same string, as do 1 and 6.
        /// </summary>
        private void PrepStrings(bool tutMode = false)
        {
            InstructionList = new List<string>();

            InstructionList.Add(GetString(Resource.String.MA_L1));    //MS_M_0 = 0;
            InstructionList.Add(GetString(Resource.String.MA_L2));    //MS_M_1 = 1;
            InstructionList.Add(GetString(Resource.String.MS_M_2));    //MS_M_2 = 2;
            InstructionList.Add(GetString(Resource.String.MS_M_3));    //MS_M_3 = 3;
            InstructionList.Add(GetString(Resource.String.MS_MOVE).ToUpper());    //MS_M_4 = 4;
            InstructionList.Add(GetString(Resource.String.MS_M_2));    //MS_M_5 = 5;
            InstructionList.Add(GetString(Resource.String.MA_L2));    //MS_M_6 = 6;
            InstructionList.Add(GetString(Resource.String.MS_STOP));    //MS_M_7 = 7;
            InstructionList.Add(GetString(Resource.String.MS_RESULT));    //MS_M_8 = 8;

            // Shown while searching for or connecting to the device, and at start when the
            // Bluetooth option is on.
            InstructionList.Add(GetString(Resource.String.MA_LBLE));    //MS_M_BLE = 9;

        }

        /// <summary>
        /// Every 50 ms during a move: _barStep always advances. While stationary it shows the idle
        /// red figure and stops the timer sound; otherwise it fills the bar, fires the
        /// long-movement warning at the yellow count, sends LED requests and checks the volume now
        /// and then.
        /// </summary>
        private void _ticker_Elapsed(object sender, ElapsedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    // increment the step
                    _barStep++;

                    // did you momentarily stop while raising?
                    if (_stationary)
                    {
                        // Pausing mid-move shows the idle red figure and instruction 6; the LED
                        // request is skipped while still waiting for movement.
                        _iv_RedMan.SetImageDrawable(m_D_RedMan1);
                        if (GlobalItems.S.FlagUseBLE && !WaitingForMovement)
                            _sh.RequestLED(0, false);
                        GlobalItems.SFX.StopTimerSFX();
                        _textInstruction.Text = InstructionList[6];
                    }

                    // otherwise...
                    else
                    {
                        // Worked example: with a multiplier of 25, tick 400 gives 10000 and tick
                        // 500 gives 12500, which is capped at 10000.
                        int progress = _barStep * mTickMultiplier;
                        _TB_Clip.SetLevel(progress <= 10000 ? progress : 10000);

                        // Fires at exactly the yellow tick even if the flag is already set, or on
                        // any later tick while the flag is clear, for example after action 1 or 10
                        // reset it while the count was already past yellow.
                        if (_barStep == mTicksYellow || (!_flagLongMovement && _barStep > mTicksYellow))
                        {
                            GlobalItems.SFX.PlayTimerRed();
                            _iv_GreenMan.SetImageDrawable(m_D_GreenManFlashy);
                            m_D_GreenManFlashy.Start();
                            _textInstruction.Text = InstructionList[7];
                            _flagLongMovement = true;

                            // LED code 2 is requested before the red count is reached, and code 0
                            // at or after it.
                            if (GlobalItems.S.FlagUseBLE)
                            {
                                if (_barStep >= mTicksRed)
                                    _sh.RequestLED(0, true);
                                else
                                    _sh.RequestLED(2, true);
                            }
                        }
                        else if (GlobalItems.S.FlagUseBLE && _barStep == mTicksRed)
                        {
                            // When yellow fired earlier, this sends code 0 once, at the exact red
                            // tick.
                            _sh.RequestLED(0, true);
                        }

                        // In C#, -100 % 100 is 0, so tick 25 also matches; checks land on ticks
                        // 25, 125, 225 and so on, that is at 1.25 s and then every 5 s.
                        if (GlobalItems.S.FlagUsePhone && (_barStep - 125) % 100 == 0)
                        {
                            double pct = -1;
                            try
                            {
                                AudioManager audio = (AudioManager)GetSystemService(AudioService);
                                int volLevel = audio.GetStreamVolume(Stream.Music);
                                int maxVol = audio.GetStreamMaxVolume(Stream.Music);
                                // Volume as a percentage of the stream maximum; for example, 11 of
                                // 15 gives about 73.3, which is at least 70, so the warning shows
                                // and the global flag is set.
                                pct = (volLevel * 100d) / maxVol;
                                if (pct >= 70)
                                {
                                    Toast toast = Toast.MakeText(this, Resource.String.HL_VolumeWarning, ToastLength.Long);
                                    toast.Show();
                                    GlobalItems.FlagSoundVolumeWarning = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                // pct stays -1 if the failure came before it was computed; it is
                                // logged with three decimals in invariant culture.
                                List<string> sl = new List<string>();
                                sl.Add(pct.ToString("N3", CultureInfo.InvariantCulture));
                                Classes.BravodexAnalytics.HandleException(nameof(MeasuringActivity), "CheckUserVolumeSetting", ex, sl);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure inside a tick is logged rather than thrown from the posted work.
                    Classes.BravodexAnalytics.HandleException(nameof(MeasuringActivity), nameof(_ticker_Elapsed), ex);
                }
            });
        }
    

        /// <summary>
        /// Works only while measuring. In manual-dimension mode each press closes the current
        /// dimension, and the last one turns the button green; otherwise the press, or the last
        /// dimension, finishes the run. For a 3D volume: press 1 gives count 1 and the button stays
        /// gold, press 2 gives 2 and turns it green, press 3 gives 3 and finishes.
        /// </summary>
        private void _buttonFinish_Click(object sender, EventArgs e)
        {
            if (_flagMeasuring)
            {
                if(GlobalItems.flagManualDimensions)
                {
                    // cntPoints rises on each DataOverrun, so after the first overrun this is step
                    // 0.
                    int StepNumber = GlobalItems.cntPoints - 1;
                    try
                    {
                        // One EndOfMove per step: pressing again before another overrun adds
                        // nothing and counts nothing.
                        if (Classes.UtilityClass.Find(GlobalItems.listPoI, PoIType.EndOfMove, StepNumber) == null)
                        {
                            GlobalItems.listPoI.Add(new PointOfInterest() { StepNumber = StepNumber, Type = PoIType.EndOfMove });
                            GlobalItems.cntDimensions++;
                            // Stays hidden until action 10 shows the next intermediate result.
                            _buttonFinish.Visibility = ViewStates.Invisible;
                            // True when one dimension remains to be closed; for area, the first
                            // press (0 to 1, and 1 + 1 = 2) turns the button green.
                            if (GlobalItems.cntDimensions + 1 == GlobalItems.numDimensions)
                            {
                                if (flashyButtonAni != null)
                                {
                                    flashyButtonAni.Cancel();
                                    flashyButtonAni = null;
                                    flagAniTimerStarted = false;
                                }
                                _buttonFinish.SetBackgroundColor(new Color(GetColor(Resource.Color.dr_green)));
                                _buttonFinish.Text = GetString(Resource.String.MA_btnEnd);
                                GlobalItems.flagManualDimensionsFinished = true;


                            }
                            GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxMovePrompt);
                        }
                    }
                    catch (Exception ex)
                    {
                        Classes.BravodexAnalytics.HandleException(nameof(MeasuringActivity), "FinishButtonClicked() - ManDim", ex);
                    }
                }
                // Reached on the same press that closed the final dimension, because cntDimensions
                // has just been incremented.
                if (GlobalItems.flagManualDimensions == false || GlobalItems.cntDimensions >= GlobalItems.numDimensions)
                {
                    // Counts the steps completed, so the logged value shows where an exception
                    // happened: 0 means during _sh.Finish, 3 means while building or scoring the
                    // Measurement.
                    int intTrap = 0;
                    try
                    {
                        // Cleared first, so engine updates still in flight are ignored and a later
                        // focus loss is not treated as a cancel.
                        _flagMeasuring = false;
                        // The result is taken before the handler is stopped.
                        SyraVel.BravodexResult results = _sh.Finish();
                        intTrap++;
                        GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxEndConfirm);
                        intTrap++;
                        _sh.Stop();
                        intTrap++;
                        Model.Measurement m = new Model.Measurement(this, results, GlobalItems.BravodexMode, GlobalItems.FlagTutorialMode, true);
                        m.FlagManualFinish = true;
                        // Same bookkeeping as action 20 in UpdateUI, plus FlagManualFinish.
                        if (m.Status == Model.MeasurementStatus.OK)
                        {
                            if (GlobalItems.FlagTutorialMode)
                            {
                                GlobalItems.S.TutorialsCompleted.MarkMode(GlobalItems.BravodexMode);
                            }
                            GlobalItems.S.NumMeasurementsGood++;
                            if (!m.IsAngular())
                            {
                                GlobalItems.S.DistanceMeasuredAvgGood += m.Distance;
                            }
                        }
                        else
                        {
                            GlobalItems.S.NumMeasurementsPoor++;
                        }
                        intTrap++;
                        GlobalItems.DateTimeOfLastMeasurement = DateTime.Now;
                        // When the list holds five, the fifth is dropped before the new one is put
                        // first.
                        if (GlobalItems.Measurements.Count == 5)
                        {
                            GlobalItems.Measurements.RemoveAt(4);
                        }
                        intTrap++;
                        GlobalItems.Measurements.Insert(0, m);
                        GlobalItems.S.NumSingleMeasurements++;

                        Classes.BravodexAnalytics.TrackMeasurement(m);


                        GlobalItems.FlagFlashResult = true;
                        // Critique is shown only for a measurement that is not good, and only when
                        // the option is on.
                        GlobalItems.FlagShowCritique = !m.IsGood() && GlobalItems.S.FlagMeasuringCritique;
                        intTrap++;

                        GlobalItems.S.MeasurementDataForDebug.Add(m.GetMDFD());

                        // Persists the counters and debug data before the screen closes.
                        GlobalItems.S.Save();
                    }
                    catch (Exception ex)
                    {
                        var sl = new List<string>();
                        sl.Add(intTrap.ToString());
                        Classes.BravodexAnalytics.HandleException(nameof(MeasuringActivity), "FinishButtonClicked() - Fin", ex, sl);
                    }
                    // Runs even after an exception, so a failed save still closes the screen.
                    Finish();
                }
            }
        }

        /// <summary>
        /// Motion Measure
        /// </summary>

        private void PrepareMotionMeasure()
        {
            // Measuring starts here, so engine updates from the new handler are not dropped.
            _flagMeasuring = true;

            // 25 flash ticks of 200 ms give 5 s before the first no-data handling.
            noDataCount = 25;

            // The handler is also published in GlobalItems.SH, and a keep-alive is sent to it
            // every 14 s while measuring.
            _sh = _link.Start(_sh_MotionMeasureUpdate, _sh_BatteryVoltageUpdate, _sh_ModuleValid);

            // Copied after Start returns; the ticker and action 101 compare against these copies.
            mTicksYellow = _link.TicksYellow;
            mTicksRed = _link.TicksRed;
            mTickMultiplier = _link.TickMultiplier;
        }

        /// <summary>
        /// When the module is reported not valid, it records where to return to and opens
        /// ActivityMeasureUsing.
        /// </summary>
        private void _sh_ModuleValid(object sender, bool e)
        {
            if (!e)
            {
                GlobalItems.eMeasureUsingReturnTo = GlobalItems.MeasureUsingReturnTo.Universal;
                StartActivity(typeof(ActivityMeasureUsing));
            }
        }

        /// <summary>
        /// Silences the timer sound and stops the link. The ticker is stopped but not disposed,
        /// which OnStop does, and the bar is emptied on the UI thread.
        /// </summary>
        private void StopMotionMeasure()
        {
            GlobalItems.SFX.StopTimerSFX();

            _link.Stop(this);
            // Anything using _sh after this point must expect null.
            _sh = null;
            if (_ticker != null)
                _ticker.Stop();
            RunOnUiThread(() =>
            {
                _TB_Clip.SetLevel(0);
            });

        }

        /// <summary>
        /// Voltage at or below the global threshold shows an indefinite snackbar on the UI thread;
        /// its OK action dismisses it.
        /// </summary>
        private void _sh_BatteryVoltageUpdate(object sender, double e)
        {
            if (e <= GlobalItems.BatteryVoltageThreshold)
            {
                RunOnUiThread(() =>
                {
                    var snack = Snackbar.Make(_textInstruction, GetString(Resource.String.HL_VoltageLow_2), Snackbar.LengthIndefinite);
                    snack.SetAction(Resource.String.HL_OkButton, OnBattVoltAccept);
                    snack.View.SetBackgroundColor(Color.DarkOrange);
                    snack.SetActionTextColor(Color.Yellow);
                    snack.Show();
                });
            }
        }

        private void OnBattVoltAccept(View ea)
        {

        }

        /// <summary>
        /// Runs on the handler's thread. It only sets flags and picks an action code, and leaves
        /// view work to UpdateUI; code 0 means there is nothing to show.
        /// </summary>
        private void _sh_MotionMeasureUpdate(object sender, MotionMeasureEventArgs e)
        {
            BravodexResult result = e.EngineResult;

            int ui = -1;


            switch (e.Status)
            {
                case Classes.MotionMeasure.Status.EngineUpdate:

                    flagSensorDataReceived = true;

                    // Once measuring has ended, engine updates pick no action. EngineReset also
                    // returns 0, so it only sends its LED request.
                    if(_flagMeasuring)
                        ui = HandleEngineUpdate(e);
                    break;
                case Classes.MotionMeasure.Status.HoldStill:
                    ui = 200;
                    break;
                case Classes.MotionMeasure.Status.StationaryChange:

                    flagSensorDataReceived = true;

                    // Stationary changes matter only while a move is being recorded; in other
                    // states no action is picked.
                    if (e.EngineStatus == StatusFlag.WaitMoveCompletion || e.EngineStatus == StatusFlag.RecordingMove)
                    {
                        if (e.EngineResult.Stationary)
                        {
                            ui = 100;
                            _stationary = true;
                        }
                        else
                        {
                            ui = 101;
                            _stationary = false;
                        }
                    }

                    break;
                case Classes.MotionMeasure.Status.Error:
                    ui = 9000;
                    break;
                case Classes.MotionMeasure.Status.Searching:
                    ui = 500;
                    break;
                case Classes.MotionMeasure.Status.Connecting:
                    ui = 510;
                    break;
                case Classes.MotionMeasure.Status.FirstData:

                    flagSensorDataReceived = true;

                    ui = 520;
                    break;
            }

            // With no action to show, the result reference is dropped right away; otherwise
            // UpdateUI drops it after use.
            if (ui > 0)
                UpdateUI(ui, e);
            else
            {
                e.EngineResult = null;
                e = null;
            }
        }


        /// <summary>
        /// Applies an action code on the UI thread, and skips the work when updates are blocked by
        /// OnPause. The event's result is cleared after the switch whether or not it ran, so any
        /// code that needs e.EngineResult must read it inside this lambda, as action 20 does.
        /// </summary>
        private void UpdateUI(int action, Classes.MotionMeasureEventArgs e)
        {
            RunOnUiThread(() =>
            {

                if(FlagAllowUpdateUI)
                {
                    try
                    {
                        switch (action)
                        {
                            //EngineReset
                            case 0:
                                // Resets to the idle figures and the first prompt.
                                _iv_RedMan.SetImageDrawable(m_D_RedMan1);
                                _iv_GreenMan.SetImageDrawable(m_D_GreenMan2);
                                _barStep = 0;
                                _textInstruction.Text = InstructionList[0];
                                break;
                            //WaitForStationary or DataOverrun
                            case 1:
                                // The engine waits for the device to be still: prompt to move,
                                // show the moving figures, and clear the step count and the
                                // long-movement flag.
                                _textInstruction.Text = InstructionList[2];
                                _iv_RedMan.SetImageDrawable(m_D_RedMan2);
                                _iv_GreenMan.SetImageDrawable(m_D_GreenMan1);
                                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxMovePrompt);
                                _barStep = 0;
                                _flagLongMovement = false;

                                break;

                            //RecordingMove or WaitMoveCompletion
                            case 4:
                                _textInstruction.Text = InstructionList[3];
                                // A new timer is made on each move start. The one it replaces is
                                // stopped, detached and disposed first, so only one timer runs.
                                if (_ticker != null)
                                {
                                    _ticker.Stop();
                                    _ticker.Elapsed -= _ticker_Elapsed;
                                    _ticker.Dispose();
                                }
                                // Auto-reset at 50 ms, so ticks repeat until stopped.
                                _ticker = new System.Timers.Timer();
                                _ticker.AutoReset = true;
                                _ticker.Interval = 50;
                                _ticker.Elapsed += _ticker_Elapsed;
                                _barStep = 0;
                                _ticker.Start();
                                GlobalItems.SFX.PlayTimerGreen();

                                _iv_RedMan.SetImageDrawable(m_D_RedMan2);
                                _iv_GreenMan.SetImageDrawable(m_D_GreenMan1);

                                break;


                            //MeasurementCaptured
                            case 7:
                                // A capture stops the ticker without disposing it, empties the bar
                                // and returns to the idle figures with the upper-case move prompt.
                                if (_ticker != null)
                                {
                                    _ticker.Stop();
                                }
                                _TB_Clip.SetLevel(0);
                                _barStep = 0;

                                GlobalItems.SFX.StopTimerSFX();

                                _iv_RedMan.SetImageDrawable(m_D_RedMan1);
                                _iv_GreenMan.SetImageDrawable(m_D_GreenMan2);
                                m_D_GreenManFlashy.Stop();
                                _textInstruction.Text = InstructionList[4];

                                break;

                            case 10:

                                // An intermediate step result, coming from DataOverrun.
                                _textInstruction.Text = InstructionList[5];

                                // Only angular multispan also resets the timer visuals at this
                                // point, as capture does.
                                if (GlobalItems.BravodexMode == BravodexModes.M_MULTISPAN_ANGULAR)
                                {
                                    if (_ticker != null)
                                    {
                                        _ticker.Stop();
                                    }
                                    _TB_Clip.SetLevel(0);
                                    _barStep = 0;
                                    GlobalItems.SFX.StopTimerSFX();
                                    _iv_RedMan.SetImageDrawable(m_D_RedMan1);
                                    _iv_GreenMan.SetImageDrawable(m_D_GreenMan2);
                                    m_D_GreenManFlashy.Stop();
                                }

                                // Built from the handler's last result with the flag false, to
                                // show a preview in the result text; _sh must still be set.
                                Model.Measurement m = new Model.Measurement(this, _sh.LastResult, GlobalItems.BravodexMode, GlobalItems.FlagTutorialMode, false);
                                _textResult.TextFormatted = m.GetText(true);
                                _textResult.Visibility = ViewStates.Visible;
                                // Shows the finish button so the user can close a dimension or end
                                // the run.
                                _buttonFinish.Visibility = ViewStates.Visible;
                                _iv_RedMan.SetImageDrawable(m_D_RedMan2);
                                _iv_GreenMan.SetImageDrawable(m_D_GreenMan1);

                                _barStep = 0;
                                _flagLongMovement = false;
                                _stationary = false;

                                // The pulse is built once, after a 240 ms one-shot delay. Its
                                // color depends on the manual-dimension state when the timer
                                // fires: gold while dimensions remain, green otherwise. The finish
                                // button clears it at the last dimension, so the next step result
                                // builds a green one.
                                if (flashyButtonAni == null && flagAniTimerStarted == false)
                                {
                                    flagAniTimerStarted = true;
                                    System.Timers.Timer _tim = new System.Timers.Timer() { Interval = 240, AutoReset = false };
                                    _tim.Elapsed += (object ss, ElapsedEventArgs ee) =>
                                    {
                                        RunOnUiThread(() =>
                                        {
                                            if (GlobalItems.flagManualDimensions == false || GlobalItems.flagManualDimensionsFinished == true)
                                                flashyButtonAni = ObjectAnimator.OfObject(_buttonFinish, "backgroundColor", new ArgbEvaluator(), GetColor(Resource.Color.dr_green), GetColor(Resource.Color.dr_greenflash), GetColor(Resource.Color.dr_green));
                                            else
                                                flashyButtonAni = ObjectAnimator.OfObject(_buttonFinish, "backgroundColor", new ArgbEvaluator(), GetColor(Resource.Color.dr_gold), GetColor(Resource.Color.dr_goldflash), GetColor(Resource.Color.dr_gold));
                                            // One 900 ms green to flash to green cycle, repeated
                                            // without end.
                                            flashyButtonAni.SetDuration(900);
                                            flashyButtonAni.RepeatCount = ValueAnimator.Infinite;
                                            flashyButtonAni.RepeatMode = ValueAnimatorRepeatMode.Restart;
                                            flashyButtonAni.Start();
                                            // The one-shot timer stops and disposes itself after
                                            // building the pulse.
                                            _tim.Stop();
                                            _tim.Dispose();
                                            _tim = null;
                                        });
                                    };
                                    _tim.Start();
                                }
                                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxMovePrompt);
                                break;


                            //MeasurementFinished
                            case 20:
                                // Engine-finished path, with the same bookkeeping as the finish
                                // button. e.EngineResult is still set here because it is cleared
                                // only after the switch.
                                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxEndConfirm);

                                Model.Measurement m1 = new Model.Measurement(this, e.EngineResult, GlobalItems.BravodexMode, GlobalItems.FlagTutorialMode, true);
                                if (m1.Status == Model.MeasurementStatus.OK)
                                {
                                    if (GlobalItems.FlagTutorialMode)
                                    {
                                        GlobalItems.S.TutorialsCompleted.MarkMode(GlobalItems.BravodexMode);
                                    }
                                    GlobalItems.S.NumMeasurementsGood++;
                                    if(!m1.IsAngular())
                                    {
                                        GlobalItems.S.DistanceMeasuredAvgGood += m1.Distance;
                                    }
                                }
                                else
                                {
                                    GlobalItems.S.NumMeasurementsPoor++;
                                }
                                GlobalItems.DateTimeOfLastMeasurement = DateTime.Now;
                                if(GlobalItems.Measurements.Count == 5)
                                {
                                    GlobalItems.Measurements.RemoveAt(4);
                                }
                                GlobalItems.Measurements.Insert(0, m1);
                                GlobalItems.S.NumSingleMeasurements++;

                                Classes.BravodexAnalytics.TrackMeasurement(m1);

                                GlobalItems.FlagFlashResult = true;

                                GlobalItems.FlagShowCritique = !m1.IsGood() && GlobalItems.S.FlagMeasuringCritique;

                                GlobalItems.S.MeasurementDataForDebug.Add(m1.GetMDFD());
                                GlobalItems.S.Save();
                                // Closes the screen; OnPause then stops the link.
                                Finish();
                                break;





                            //Stationary
                            case 100:
                                // Pausing during a move shows instruction 6.
                                _textInstruction.Text = InstructionList[6];
                                break;
                            //Moving
                            case 101:
                                // Movement resumed: past the yellow count it shows the warning
                                // again, asking for LED code 0 only strictly past the red count
                                // (the ticker uses at or past); below yellow it shows the moving
                                // figures and LED code 1.
                                GlobalItems.SFX.PlayTimerGreen();
                                if (_barStep >= mTicksYellow)
                                {
                                    _iv_GreenMan.SetImageDrawable(m_D_GreenManFlashy);
                                    m_D_GreenManFlashy.Start();
                                    GlobalItems.SFX.PlayTimerRed();
                                    _textInstruction.Text = InstructionList[7];

                                    if (GlobalItems.S.FlagUseBLE)
                                    {
                                        if (_barStep > mTicksRed)
                                            _sh.RequestLED(0, true);
                                        else
                                            _sh.RequestLED(2, true);
                                    }
                                }
                                else
                                {
                                    _iv_RedMan.SetImageDrawable(m_D_RedMan2);
                                    _iv_GreenMan.SetImageDrawable(m_D_GreenMan1);
                                    _textInstruction.Text = InstructionList[3];

                                    if (GlobalItems.S.FlagUseBLE)
                                    {
                                        _sh.RequestLED(1, true);
                                    }

                                }
                                break;
                            case 200:
                                // HoldStill always plays the step prompt. In phone mode the
                                // counter only rises when the result's status is EngineReset, and
                                // the toast shows on odd counts from 3.
                                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxStepPrompt);

                                if (e != null && e.EngineResult != null && e.EngineResult.MeasurementStatus == StatusFlag.EngineReset)
                                {
                                    if (GlobalItems.S.FlagUsePhone)
                                    {
                                        FLNotStationaryCtr++;
                                        if (FLNotStationaryCtr >= 3)
                                        {
                                            if(FLNotStationaryCtr % 2 != 0)
                                            {
                                                Toast toast = Toast.MakeText(this, Resource.String.HL_PlaceStill, ToastLength.Long);
                                                toast.Show();
                                            }
                                        }
                                    }
                                }
                               
                                break;
                            case 500:
                                // Searching and connecting both show the waiting-for-connection
                                // text.
                                _textInstruction.Text = InstructionList[9];
                                break;
                            case 510:
                                _textInstruction.Text = InstructionList[9];
                                break;
                            case 520:
                                // First data arrived, so the normal first prompt replaces the
                                // waiting text.
                                _textInstruction.Text = InstructionList[0];
                                break;
                            case 9000:
                                // Engine error: stops sounds and the ticker, detaches the tick
                                // handler and shows the fault text with an empty result. The step
                                // is reset only when a ticker exists.
                                GlobalItems.SFX.StopTimerSFX();
                                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                                if (_ticker != null)
                                {
                                    _ticker.Stop();
                                    _ticker.Elapsed -= _ticker_Elapsed;
                                    _barStep = 0;
                                }
                                _iv_RedMan.SetImageDrawable(m_D_RedMan1);
                                _iv_GreenMan.SetImageDrawable(m_D_GreenMan2);
                                m_D_GreenManFlashy.Stop();
                                _textInstruction.Text = GetString(Resource.String.MA_fault);
                                _textResult.Text = "";

                                break;
                            case 9100:
                                // Same as action 9000, plus an indefinite snackbar when the
                                // Bluetooth option is on; its empty OK action dismisses it.
                                GlobalItems.SFX.StopTimerSFX();
                                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                                if (_ticker != null)
                                {
                                    _ticker.Stop();
                                    _ticker.Elapsed -= _ticker_Elapsed;
                                    _barStep = 0;
                                }
                                _iv_RedMan.SetImageDrawable(m_D_RedMan1);
                                _iv_GreenMan.SetImageDrawable(m_D_GreenMan2);
                                m_D_GreenManFlashy.Stop();
                                _textInstruction.Text = GetString(Resource.String.MA_fault);
                                _textResult.Text = "";
                                if (GlobalItems.S.FlagUseBLE)
                                {
                                    var snack = Snackbar.Make(_textInstruction, Resource.String.HL_LostMovementSignal, Snackbar.LengthIndefinite);
                                    snack.SetAction(Resource.String.HL_OkButton, (View v) =>
                                    {

                                    });
                                    snack.View.SetBackgroundColor(Color.DarkOrange);
                                    snack.SetActionTextColor(Color.Yellow);
                                    snack.Show();
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        var sl = new List<string>();
                        sl.Add("action=" + action.ToString());
                        // The action code is logged with the exception so the failing case can be
                        // identified.
                        Classes.BravodexAnalytics.HandleException(nameof(MeasuringActivity), nameof(UpdateUI), ex, sl);
                    }
                }

                // Drops the result reference once the action has been handled.
                e.EngineResult = null;
                e = null;
            });
        }

        /// <summary>
        /// Maps an engine status to an action code and sends the matching LED request; it runs on
        /// the handler's thread. Statuses not listed, and EngineReset, give 0, which means no UI
        /// update.
        /// </summary>
        private int HandleEngineUpdate(MotionMeasureEventArgs e)
        {
            int rval = 0;
            switch (e.EngineStatus)
            {
                //EngineReset
                case StatusFlag.EngineReset:
                    if(GlobalItems.S.FlagUseBLE)
                        _sh.RequestLED(0, false);
                    break;

                //WaitForStationary or DataOverrun
                case StatusFlag.WaitForStationary:

                    // Waiting for stillness before the next move; LED code 1 with false.
                    rval = 1;
                    WaitingForMovement = true;
                    if (GlobalItems.S.FlagUseBLE)
                        _sh.RequestLED(1, false);
                    break;

                case StatusFlag.DataOverrun:

                    rval = 10;
                    // Each overrun marks a new step; the finish button closes dimension cntPoints
                    // - 1.
                    GlobalItems.cntPoints++;
                    WaitingForMovement = true;
                    if (GlobalItems.S.FlagUseBLE)
                        _sh.RequestLED(1, false);
                    break;

                //RecordingMove or WaitMoveCompletion
                case StatusFlag.RecordingMove:
                case StatusFlag.WaitMoveCompletion:
                    // Both recording states start the move timer through action 4.
                    rval = 4;
                    WaitingForMovement = false;
                    if (GlobalItems.S.FlagUseBLE)
                        _sh.RequestLED(1, true);
                    break;

                //MeasurementCaptured or WaitForBiasReading
                case StatusFlag.MeasurementCaptured:
                case StatusFlag.WaitForBiasReading:
                    // Capture and bias reading both stop the move visuals through action 7.
                    rval = 7;
                    if (GlobalItems.S.FlagUseBLE)
                        _sh.RequestLED(0, false);
                    break;

                //MeasurementFinished
                case StatusFlag.MeasurementFinished:
                    // Cleared here on the handler's thread, before action 20 runs, so later engine
                    // updates are ignored.
                    _flagMeasuring = false;
                    rval = 20;
                    _sh.Stop();
                    break;

                case StatusFlag.CausalTransitionMoveToStill:
                    // Ends the run as a fault: measuring stops and the handler is stopped before
                    // action 9100 shows the message.
                    rval = 9100;
                    _flagMeasuring = false;
                    _sh.Stop();
                    break;
            }
            return rval;
        }
    }
}
