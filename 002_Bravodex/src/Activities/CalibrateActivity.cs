/*
 * Runs a six-position sensor calibration screen, saves the resulting calibration, and offers help
 * that includes emailing debug files. OnResume clears progress and arms a 2-second start timer
 * that creates a SensorHandler in calibrate mode, plus a 250 ms timer that polls its Stationary
 * flag for the status dots and for a moving-too-long prompt. Sensor events arrive in
 * BravodexUpdate, which maps the reported orientation to an app side number, ticks that side and
 * shows the next instruction. Once all six sides are ticked, a short timer runs the calibration
 * calculation, stores the results and the sensitivity level in GlobalItems.S, and shows the
 * continue button. OnPause and the email-support path both stop the timers and the handler, and
 * the handler writes its debug file as it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.IO;
using Bravodex.Classes;
using Bravodex.Views;
using SyraVel;
using IOPath = System.IO.Path;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Bravodex.Activities
{
    /// <summary>
    /// Portrait-only screen. Because System.Timers.Timer callbacks and sensor events run off the UI
    /// thread, every view change from them goes through RunOnUiThread, and the counters they share
    /// are volatile.
    /// </summary>
    [Activity(Label = "Calibration", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CalibrateActivity : AppCompatActivity
    {
        private LogoBannerView      _logoBanner;
        private TextView            _mainTitle;
        private TextView            _instruction;
        private TextView            _warning;
        private TextView            _dot1;
        private TextView            _dot2;
        private TextView            _MoveStat;
        /// <summary>
        /// Six check-mark images, one per calibration side. Index is the app side number minus one,
        /// so side 1 is _cs[0].
        /// </summary>
        private ImageView[]         _cs;
        private ImageView           _phoneImage;
        private Button              _butNext;
        private Button              _butLeft;
        private System.Timers.Timer _startTimer, _calcTimer, _moveStatTimer;
        private volatile bool       m_LastStationary;
        private SensorHandler       _sh;
        private int                 _sensitivity;
        /// <summary>
        /// Per-side completion flags, indexed like _cs. OnResume clears them, BravodexUpdate sets
        /// them, and the first four also choose the wording of warnings and the moving popup.
        /// </summary>
        private bool[]              CalSideCompleted = new bool[6];
        /// <summary>
        /// Drawables shown once a side is done, indexed by side minus one. OnResume puts back the
        /// matching unchecked variants that end in 0.
        /// </summary>
        private int[] cs_ids = {     Resource.Drawable.check_a, Resource.Drawable.check_b,
                                     Resource.Drawable.check_c, Resource.Drawable.check_d,
                                     Resource.Drawable.check_e, Resource.Drawable.check_f };

        /// <summary>
        /// Countdown of 250 ms move-status ticks on which the phone was seen moving. At 28 ticks
        /// that is about 7 seconds of motion without a completed reading before the moving popup
        /// appears.
        /// </summary>
        private volatile int m_MoveDetectCtr = 28;
        /// <summary>
        /// Value the countdown is reloaded with, both when it reaches zero and whenever the engine
        /// reports a reading ready.
        /// </summary>
        private volatile int m_MoveDetectTimeout = 28;

        /// <summary>
        /// Dialogs are kept so that button handlers can dismiss them. m_MovingDialog being non-null
        /// also stops the move timer from stacking a second moving popup.
        /// </summary>
        private AlertDialog m_HelpDialog = null;
        private AlertDialog m_MovingDialog = null;

        /// <summary>
        /// Builds the views and the help-dialog handler, and remembers the user's sensitivity level
        /// so OnPause can restore it. Calibration itself does not start here; OnResume starts it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without loaded settings the app is sent through its startup preparation, and this
            // method returns before any view is looked up.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }

            try
            {
                // If the layout cannot be inflated, the error is reported and the activity closes,
                // because every later step needs these views.
                SetContentView(Resource.Layout.calibrate);
            }
            catch (Exception e)
            {
                BravodexAnalytics.HandleException("CalibrateActivity", "OnCreate", e, null);
                this.Finish();
                return;
            }

            _logoBanner = FindViewById<LogoBannerView>(Resource.Id.LogoBanner);
            _logoBanner.ClearButtonRight();
            // The left banner button opens a help chooser. The radio buttons are cleared each time
            // the dialog is built, and any choice goes to DoCalHelp, which also closes the dialog.
            _logoBanner.LogoBannerButtonLeft += delegate
            {
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.calhelp, null);
                builder.SetView(view);

                RadioButton rb1 = view.FindViewById<RadioButton>(Resource.Id.RadioButtonVideo);
                rb1.Checked = false;
                rb1.Click += (s, e1) => { DoCalHelp(0); };
                RadioButton rb2 = view.FindViewById<RadioButton>(Resource.Id.RadioButtonEmail);
                rb2.Checked = false;
                rb2.Click += (s, e1) => { DoCalHelp(1); };
                RadioButton rb3 = view.FindViewById<RadioButton>(Resource.Id.RadioButtonFAQ);
                rb3.Checked = false;
                rb3.Click += (s, e1) => { DoCalHelp(2); };

                // The cancel button needs no work of its own, because an AlertDialog button
                // dismisses the dialog after its handler runs.
                builder.SetNegativeButton(Resource.String.cancel, new EventHandler<DialogClickEventArgs>(OnCalHelpCancel));
                m_HelpDialog = builder.Create();
                m_HelpDialog.Show();
            };

            //TextViews
            _mainTitle     = FindViewById<TextView>(Resource.Id.CalibrateTitle);
            _instruction   = FindViewById<TextView>(Resource.Id.instruction);
            _warning       = FindViewById<TextView>(Resource.Id.warning);
            _dot1          = FindViewById<TextView>(Resource.Id.statDot1);
            _dot2          = FindViewById<TextView>(Resource.Id.statDot2);
            _MoveStat      = FindViewById<TextView>(Resource.Id.MoveStat);
            _butNext       = FindViewById<Button>(Resource.Id.butNext);
            _butLeft       = FindViewById<Button>(Resource.Id.butLeft);
            _butLeft.Visibility = ViewStates.Invisible;
            _phoneImage    = FindViewById<ImageView>(Resource.Id.imgCalibrate);
            _cs    = new ImageView[6];
            _cs[0] = FindViewById<ImageView>(Resource.Id.imgCalibrateConf1);
            _cs[1] = FindViewById<ImageView>(Resource.Id.imgCalibrateConf2);
            _cs[2] = FindViewById<ImageView>(Resource.Id.imgCalibrateConf3);
            _cs[3] = FindViewById<ImageView>(Resource.Id.imgCalibrateConf4);
            _cs[4] = FindViewById<ImageView>(Resource.Id.imgCalibrateConf5);
            _cs[5] = FindViewById<ImageView>(Resource.Id.imgCalibrateConf6);

            // Each typeface is applied in its own try block. If a shared font is not loaded yet,
            // the failure is logged, the view keeps its default font, and setup carries on.
            try
            {
                _mainTitle.SetTypeface(GlobalItems.tfAvenirBlack, TypefaceStyle.Normal);
            }
            catch(Exception e1)
            {
                List<string> info = new List<string>();
                info.Add("tfAvenirBlack not ready?");
                BravodexAnalytics.HandleException("CalibrateActivity", "OnCreate", e1, info);
            }
            // Base text sizes. On short screens they are lowered again further down, for example
            // the title goes from 24 sp to 22 sp.
            _mainTitle.SetTextSize(ComplexUnitType.Sp, 24);

            try
            {
                _instruction.SetTypeface(GlobalItems.tfAvenirMedium, TypefaceStyle.Normal);
            }
            catch(Exception e)
            {
                List<string> info = new List<string>();
                info.Add("tfAvenirMedium not ready?");
                BravodexAnalytics.HandleException("CalibrateActivity", "OnCreate", e, info);
            }
            _instruction.SetTextSize(ComplexUnitType.Sp, 20);
            // Step 1 text is set up front; SetNextInstruction replaces it with the right step from
            // OnResume onward.
            _instruction.Text       = "1. " + GetString(Resource.String.instructionCal1);

            try
            {
                _warning.SetTypeface(GlobalItems.tfAvenirBlack, TypefaceStyle.Normal);
            }
            catch (Exception e)
            {
                List<string> info = new List<string>();
                info.Add("tfAvenirBlack not ready?");
                BravodexAnalytics.HandleException("CalibrateActivity", "OnCreate", e, info);
            }
            _warning.SetTextSize(ComplexUnitType.Sp, 22);
            _warning.Visibility = ViewStates.Invisible;

            try
            {
                _butNext.SetTypeface(GlobalItems.tfAvenirBook, TypefaceStyle.Normal);
            }
            catch(Exception e)
            {
                List<string> info = new List<string>();
                info.Add("tfAvenirBook not ready?");
                BravodexAnalytics.HandleException("CalibrateActivity", "OnCreate", e, info);
            }

            _butNext.SetTextSize(ComplexUnitType.Sp, 16);
            _butNext.Visibility     = ViewStates.Invisible;
            _butNext.Click         += _butNext_Click;
            // The continue button stays hidden until _calcTimer_Elapsed reveals it after a
            // successful calibration.
            _butNext.Text           = UtilityClass.GetArrowButtonText(GetString(Resource.String.continue_text), false);

            // Makes the hardware volume keys adjust the music stream while this screen is shown.
            VolumeControlStream     = Stream.Music;

            // Screens under 640 dp tall get each heading 2 sp smaller than the sizes set above.
            if(GlobalItems.HeightDP < 640)
            {
                _mainTitle.SetTextSize(ComplexUnitType.Sp, 22);
                _instruction.SetTextSize(ComplexUnitType.Sp, 18);
                _warning.SetTextSize(ComplexUnitType.Sp, 20);
            }

            // If the settings object throws, sensitivity falls back to 0, and OnPause will write
            // that value back.
            try
            {
                _sensitivity = GlobalItems.S.SensitivityLevel;
            }
            catch(Exception e)
            {
                _sensitivity = 0;
            }
        }

        /// <summary>
        /// Restarts calibration from scratch on every resume: screen kept on, banner animated, all
        /// six checks reset, and the timers armed again through PrepCalibration.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            try
            {
                Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);
            }
            catch(Exception e)
            {
                BravodexAnalytics.HandleException("CalibrateActivity", "OnResume 1", e, null);
            }

            try
            {
                _logoBanner.RunAnimation(true);
            }
            catch(Exception e)
            {
                BravodexAnalytics.HandleException("CalibrateActivity", "OnResume 2", e, null);
            }

            // Shows the unchecked image for each side and brings back the motion status row that a
            // completed calibration hides.
            try
            {
                _cs[0].SetImageResource(Resource.Drawable.check_a0);
                _cs[1].SetImageResource(Resource.Drawable.check_b0);
                _cs[2].SetImageResource(Resource.Drawable.check_c0);
                _cs[3].SetImageResource(Resource.Drawable.check_d0);
                _cs[4].SetImageResource(Resource.Drawable.check_e0);
                _cs[5].SetImageResource(Resource.Drawable.check_f0);

                _dot1.Visibility = ViewStates.Visible;
                _dot2.Visibility = ViewStates.Visible;
                _MoveStat.Visibility = ViewStates.Visible;
                _warning.Visibility = ViewStates.Invisible;

                SetNextInstruction();
                // Clearing the flags means a resumed activity never keeps sides from an earlier
                // visit.
                for(int i = 0; i < 6; i++)
                {
                    CalSideCompleted[i] = false;
                }

                PrepCalibration();
            }
            catch(Exception e)
            {
                BravodexAnalytics.HandleException("CalibrateActivity", "OnResume 3", e ,null);
                // Any failure in this reset recreates the activity, so the whole OnCreate and
                // OnResume sequence runs again.
                this.Recreate();
            }
        }

        /// <summary>
        /// Arms the two timers that drive calibration. The sensor handler is created 2 seconds
        /// later rather than at once, and the move-status timer does nothing until that handler
        /// exists.
        /// </summary>
        private void PrepCalibration()
        {
            // One-shot timer with AutoReset false. Its callback runs on a thread-pool thread.
            _startTimer = new System.Timers.Timer
            {
                AutoReset = false,
                Interval = 2000
            };

            _startTimer.Elapsed += delegate (object s, System.Timers.ElapsedEventArgs e)
            {
                // First-time users are switched to sensitivity level 2 before the handler starts.
                // OnPause later writes back the level saved in OnCreate.
                if(GlobalItems.S.FlagFirstTime)
                {
                    GlobalItems.S.SensitivityLevel = 2;     // Set first time to a high sensitivity (good for getting Bravodex working).
                }

                // Setup and start sensor handler.
                _sh = new SensorHandler(Android.App.Application.Context);
                // Events are subscribed before Start, so no early update is missed. OnPause and
                // DoEmailSupport undo the subscription.
                _sh.MotionMeasureUpdate += BravodexUpdate;
                _sh.Start(BravodexModes.Calibrate);
            };

            _startTimer.Start();

            // Set this timer off while he hasn't started moving yet, but checks for movement.
            _moveStatTimer = new System.Timers.Timer
            {
                AutoReset = true,
                Interval = 250
            };

            // Runs every 250 ms on a thread-pool thread. It updates the motion countdown and
            // repaints the status dots only when the stationary state changes.
            _moveStatTimer.Elapsed += delegate (object s, System.Timers.ElapsedEventArgs e)
            {
                // Reads _sh once into a local, because OnPause can set the field to null while
                // this callback is running.
                SensorHandler sh = _sh;
                if(sh == null)
                {
                    return;
                }

                // The countdown only goes down on ticks that report motion. Stationary ticks leave
                // it alone, so motion adds up until the engine reports a ready reading and
                // BravodexUpdate reloads it.
                bool stationary = sh.Stationary;
                if(!stationary)
                {
                    // When there's movement (and no pause in this case, that's only used for measure while moving), all we need to do is decrement the move timeout counter.
                    // The timeout is handled up in BravodexUpdate.
                    m_MoveDetectCtr--;
                    // At zero the countdown is reloaded to 28 and, unless a moving dialog is
                    // already up, the popup and prompt sound are posted to the UI thread.
                    if(m_MoveDetectCtr == 0)
                    {
                        m_MoveDetectTimeout = 28;
                        m_MoveDetectCtr = m_MoveDetectTimeout;

                        if(m_MovingDialog == null)
                        {
                            RunOnUiThread(() =>
                            {
                                ShowMovingPopup(0);
                                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxStepPrompt);
                            });
                        }
                    }

                }

                // m_LastStationary starts false, so the dots first change color on the first
                // stationary tick. After that they change only when the state flips.
                if(m_LastStationary != stationary)
                {
                    // Update the visual stuff.
                    m_LastStationary = stationary;
                    RunOnUiThread(() =>
                    {
                        if(m_LastStationary)
                        {
                            // He's not moving ...
                            _dot1.SetTextColor(Color.GreenYellow);
                            _dot2.SetTextColor(Color.Gray);
                            _MoveStat.Text = GetString(Resource.String.sensor_stat_good);
                        }
                        else
                        {
                            // He's moving!
                            _dot1.SetTextColor(Color.Gray);
                            _dot2.SetTextColor(Color.Red);
                            _MoveStat.Text = GetString(Resource.String.sensor_stat_move);
                        }
                    });
                }
            };
            // The countdown is reloaded here so that each resume begins with the full 28 ticks.
            m_MoveDetectTimeout = 28;
            m_MoveDetectCtr = m_MoveDetectTimeout;
            _moveStatTimer.Start();
        }

        // 0 - moving popup; 1 - would you like more help? popup; 2 - universal popup
        public void ShowMovingPopup(int content)
        {
            // Builds one of three dialogs. Content 0 asks whether the user wants help and leads to
            // content 1 on yes or content 2 on no. Content 1 offers to keep trying or to leave for
            // the measure-using screen. Any other value shows the sensitivity-override message
            // with a single continue button.
            AlertDialog.Builder msgBox = new AlertDialog.Builder(this);
            msgBox.SetTitle(Resource.String.sensor_stat_move);
            if(content == 0)
            {
                // The message depends on whether the first four sides are done. With all four
                // ticked the aligned message is shown, otherwise the desensitized one.
                if(CalSideCompleted[0] && CalSideCompleted[1] && CalSideCompleted[2] && CalSideCompleted[3])
                {
                    msgBox.SetMessage(Resource.String.aligned_msg);
                }
                else
                {
                    msgBox.SetMessage(Resource.String.desensitized_msg);
                }

                // Yes and No dismiss this dialog and open the follow-up dialog (content 1 or 2) in
                // its place.
                msgBox.SetPositiveButton(Resource.String.yes_capital, new EventHandler<DialogClickEventArgs>(OnCalMovingYes));
                msgBox.SetNegativeButton(Resource.String.no_capital, new EventHandler<DialogClickEventArgs>(OnCalMovingNo));
            }
            else if(content == 1)
            {
                // Here the negative slot carries Continue and the positive slot carries Cancel.
                // Cancel leaves the screen through OnCalMovingCancel.
                msgBox.SetMessage(Resource.String.more_help_question);
                msgBox.SetNegativeButton(Resource.String.continue_capital, new EventHandler<DialogClickEventArgs>(OnCalMovingKeepTrying));
                msgBox.SetPositiveButton(Resource.String.cancel, new EventHandler<DialogClickEventArgs>(OnCalMovingCancel));


            }
            else // ie. content = 2
            {
                msgBox.SetMessage(Resource.String.sensitivity_override_msg);
                msgBox.SetNeutralButton(Resource.String.continue_capital, new EventHandler<DialogClickEventArgs>(OnCalMovingKeepTrying));
            }

            // Stored so the button handlers can dismiss it, and so the move timer can see that a
            // popup is already open.
            m_MovingDialog = msgBox.Create();
            m_MovingDialog.Show();
        }

        /// <summary>
        /// Dismiss errors are ignored. The field is cleared before the follow-up dialog is built,
        /// and ShowMovingPopup then stores that new dialog in it.
        /// </summary>
        public void OnCalMovingYes(object sender, DialogClickEventArgs e)
        {
            try
            {
                m_MovingDialog.Dismiss();
            }
            catch(Exception)
            {
                // ignore.
            }
            m_MovingDialog = null;
            ShowMovingPopup(1);
        }

        /// <summary>
        /// Same as OnCalMovingYes, but it opens the sensitivity-override dialog (content 2).
        /// </summary>
        public void OnCalMovingNo(object sender, DialogClickEventArgs e)
        {
            try
            {
                m_MovingDialog.Dismiss();
            }
            catch(Exception)
            {
                // ignore.
            }
            m_MovingDialog = null;
            ShowMovingPopup(2);
        }

        /// <summary>
        /// Just closes the dialog. Clearing the field lets the next countdown timeout show a new
        /// popup.
        /// </summary>
        public void OnCalMovingKeepTrying(object sender, DialogClickEventArgs e)
        {
            try
            {
                m_MovingDialog.Dismiss();
            }
            catch(Exception err)
            {
                // ignore.
            }
            m_MovingDialog = null;
        }

        /// <summary>
        /// Closes the dialog and goes to the measure-using screen with ClearTop. If that activity
        /// is already in the back stack, the activities above it are cleared.
        /// </summary>
        public void OnCalMovingCancel(object sender, DialogClickEventArgs e)
        {
            try
            {
                m_MovingDialog.Dismiss();
            }
            catch(Exception err)
            {
                // ignore.
            }
            m_MovingDialog = null;
            // This activity is not finished explicitly here; OnPause will stop the sensor handler
            // as it goes to the background.
            Intent intent = new Intent(this, typeof(ActivityMeasureUsing));
            intent.AddFlags(ActivityFlags.ClearTop);
            this.StartActivity(intent);
        }

        /// <summary>
        /// 0 opens the calibration video, 1 starts email support, and 2 opens the FAQ web page
        /// through an ActionView intent. Any other value only closes the help dialog.
        /// </summary>
        public void DoCalHelp(int option)
        {
            if(option == 0)
            {
                StartActivity(typeof(ActivityVideoCal));
            }
            else if(option == 1)
            {
                DoEmailSupport();
            }
            else if(option == 2)
            {
                var uri = Android.Net.Uri.Parse(GetString(Resource.String.website_faq));
                var intent = new Intent(Intent.ActionView, uri);
                this.StartActivity(intent);
            }

            // Cancel is called after the chosen action has started, and a failure is only logged,
            // so the chosen action still goes ahead.
            try
            {
                m_HelpDialog.Cancel();
            }
            catch(Exception e)
            {
                BravodexAnalytics.HandleException("CalibrateActivity", "DoCalHelp", e, null);
            }
            m_HelpDialog = null;
        }

        /// <summary>
        /// Handler for the help dialog's cancel button. It has no work to do because the dialog
        /// closes on its own.
        /// </summary>
        public void OnCalHelpCancel(object sender, DialogClickEventArgs e)
        {
            // Do nothing.
        }

        /// <summary>
        /// Tears down everything PrepCalibration and BravodexUpdate started: all three timers, then
        /// the sensor handler. Each field is set to null so a later OnResume or a late timer tick
        /// sees a clean state.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            // Clean up listeners etc.
            if(_startTimer != null)
            {
                _startTimer.Stop();
                _startTimer.Dispose();
                _startTimer = null;
            }

            if(_calcTimer != null)
            {
                _calcTimer.Stop();
                _calcTimer.Dispose();
                _calcTimer = null;
            }

            if(_moveStatTimer != null)
            {
                _moveStatTimer.Stop();
                _moveStatTimer.Dispose();
                _moveStatTimer = null;
            }

            // The handler is stopped and unsubscribed before it is disposed, so no more
            // BravodexUpdate calls arrive after this point.
            if(_sh != null)
            {
                _sh.Stop();
                _sh.MotionMeasureUpdate -= BravodexUpdate;
                // Writes the calibration debug data under MeasureCalFileName. DoEmailSupport waits
                // for this same file name.
                _sh.SaveDebugDataAndDisposeEngine(UtilityClass.MeasureCalFileName, this);
                _sh = null;
            }

            // Restore sensitivity which would otherwise get forced high when first time.
            try
            {
                // Restores the level saved in OnCreate, or the lowered value set after a
                // successful calibration. This undoes the forced level 2 used on first-time runs.
                GlobalItems.S.SensitivityLevel = _sensitivity;
            }
            catch(Exception e)
            {
                // ignore.
            }
        }

        /// <summary>
        /// Handles each sensor event. Only an EngineUpdate whose status is ReadyForMeasurement or
        /// OK leads to a UI action: 1 to tick a side, or 10 when the orientation maps to no known
        /// side. All other statuses fall through with no UI work.
        /// </summary>
        private void BravodexUpdate(object sender, MotionMeasureEventArgs e)
        {
            BravodexResult result = e.EngineResult;
            int uiActionNeeded = -1;
            int sideNum = -1;

            // StationaryChange, HoldStill and WrongSide leave uiActionNeeded at -1, so no dialog
            // or sound follows from them.
            switch (e.Status)
            {
                case MotionMeasure.Status.EngineUpdate:
                    // Normally engine will trigger RequestAction = ReadyForMeasurement when it's all good.
                    // It'll also do some stuff autonomously for forcing levels of PhoneMeasureStatus (higher) in certain conditions.
                    // In the case of a MEM sensor session (that's where those errors might be triggered), we don't need do much here.
                    if(result.MeasurementStatus == StatusFlag.ReadyForMeasurement || result.MeasurementStatus == StatusFlag.OK)
                    {
                        // Only proceed if in right position.

                        sideNum = FixSideNum(result.Orientation);
                        m_MoveDetectCtr = m_MoveDetectTimeout;      // Need to do it here too, because StationaryChange doesn't always hit around same time as when Engine wants a calibration.

                        // FixSideNum returns 0 for an orientation outside 1–6, which is shown as
                        // wrong side up. For example, engine orientation 3 becomes side 1 and
                        // ticks _cs[0].
                        if(sideNum == 0)
                        {
                            uiActionNeeded = 10;
                        }
                        else
                        {
                            uiActionNeeded = 1;     // ie. we're all good.
                        }
                    }
                    break;

                case MotionMeasure.Status.StationaryChange:
                    break;

                case MotionMeasure.Status.HoldStill:
                    // You need to hold steady for a bit more.
                    break;

                case MotionMeasure.Status.WrongSide:
                    // It's on the wrong side (according to our app's scheme).
                    break;
            }

            // The action and side number are captured by the lambda and applied on the UI thread,
            // because the view and flag arrays are owned there.
            if(uiActionNeeded > 0)
            {
                RunOnUiThread(() =>
                {
                    if(uiActionNeeded == 1)
                    {
                        // SENSOR IS IN CORRECT LOCATION.
                        CalSideCompleted[sideNum - 1] = true;
                        // A side reported again stays ticked, and SetNextInstruction still points
                        // at the lowest side not yet done. So sides can be finished in any order.
                        _cs[sideNum - 1].SetImageResource(cs_ids[sideNum - 1]);

                        // When all six sides are done, the sensor handler is stopped and the
                        // status row is replaced by a calculating message.
                        if(CalSideCompleted[0] && CalSideCompleted[1] && CalSideCompleted[2] && CalSideCompleted[3] && CalSideCompleted[4] && CalSideCompleted[5])
                        {
                            // Calibration complete! (use up engine readings to crunch).
                            _sh.Stop();
                            _dot1.Visibility = ViewStates.Invisible;
                            _dot2.Visibility = ViewStates.Invisible;
                            _MoveStat.Visibility = ViewStates.Invisible;
                            _warning.Visibility = ViewStates.Visible;
                            _warning.SetBackgroundColor(new Color(GetColor(Resource.Color.CellBackground)));
                            _warning.Text = GetString(Resource.String.calc_settings) + " ...";

                            // A 350 ms one-shot timer runs the calculation on a thread-pool
                            // thread, so the calculating message can be drawn first.
                            _calcTimer = new System.Timers.Timer
                            {
                                AutoReset = false,
                                Interval = 350
                            };
                            _calcTimer.Elapsed += _calcTimer_Elapsed;
                            _calcTimer.Start();
                        }
                        else
                        {
                            // Calibration for this side done - Reset warning, and set next instruction.
                            _warning.Visibility = ViewStates.Invisible;
                            // Moves the instruction and picture on to the lowest side that is not
                            // yet ticked.
                            SetNextInstruction();
                        }
                    }
                    else if(uiActionNeeded == 10)
                    {
                        // WRONG SIDE UP ...
                        _warning.Visibility = ViewStates.Visible;

                        // Once the first four sides are done, a wrong-side reading shows the
                        // take-the-phone-out-of-its-case warning instead of the wrong-side-up one.
                        if(CalSideCompleted[0] && CalSideCompleted[1] && CalSideCompleted[2] && CalSideCompleted[3])
                        {
                            _warning.Text = GetString(Resource.String.warn_take_phone_out_of_case);
                        }
                        else
                        {
                            _warning.Text = GetString(Resource.String.warn_wrong_side_up);
                        }
                    }
                    else if(uiActionNeeded == 20)
                    {
                        // HOLD STILL SOME MORE!
                        _warning.Visibility = ViewStates.Visible;
                        _warning.Text = GetString(Resource.String.hold_string) + " " + GetString(Resource.String.ready_to_measure);
                    }

                    // A confirm sound plays for a newly ticked side, and the prompt sound plays
                    // for any other action.
                    if(uiActionNeeded == 1)
                    {
                        // Play SFX when things are all good and they may have made a new reading.
                        GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxCalConfirm);
                    }
                    else
                    {
                        // Any other thing, like wrong side up, or actually got a MEMS motion detect, etc.
                        GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxStepPrompt);
                    }
                });
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread once all six sides are done. It calculates the calibration,
        /// stores accelerometer, gyro and magnetometer data in the settings, sets the calibrated
        /// flag and saves, then shows completion on the UI thread.
        /// </summary>
        private void _calcTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Needs _sh, which is set until OnPause. The 350 ms delay comes right after the
            // handler is stopped.
            CalibrationParameterModel model = _sh.DoCalibrationCalc();
            GlobalItems.S.CalAccel = model.CalDataAccel;
            GlobalItems.S.CalGyro = model.CalDataGyro;
            GlobalItems.S.CalMag = model.CalDataMag;

            // Decrease sensitivity level (make it more sensitive to motion) every time they do a successful calibration.
            if(_sensitivity > 0)
            {
                // Lowers the level by one, stopping at 0. For example 2 becomes 1, and 0 stays 0.
                // OnPause later writes this same value back.
                _sensitivity -= 1;
            }
            GlobalItems.S.SensitivityLevel = _sensitivity;

            // All done, notify UI: Calibration complete.
            GlobalItems.S.FlagCalibrated = true;
            GlobalItems.S.Save();
            // The gyro threshold is converted from radians to degrees for tracking. For example,
            // 0.01 rad × 180 / π is about 0.573°.
            BravodexAnalytics.TrackCalibrated(model.calStaticThresholdAccel, model.calStaticThresholdGyro * 180.0 / Math.PI);
            RunOnUiThread(() =>
            {
                _warning.Visibility = ViewStates.Visible;
                _warning.SetBackgroundColor(new Color(GetColor(Resource.Color.CellBackground)));
                _warning.Text = GetString(Resource.String.calibration_complete);
                var p = _warning.LayoutParameters;
                // Adds 16 dp of vertical padding around the completion message, converted to
                // pixels with the display density.
                int p32 = UtilityClass.ConvertDpToPixels(16, Resources.DisplayMetrics.Density);
                _warning.SetPadding(0, p32, 0, p32);
                _instruction.Visibility = ViewStates.Invisible;
                _phoneImage.Visibility = ViewStates.Invisible;
                _butNext.Visibility = ViewStates.Visible;
            });
            // This sound is played from the timer thread, not inside the UI-thread block above it.
            GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxEndConfirm);
        }

        /// <summary>
        /// Leaves the screen after calibration. First-time users go on to the universal screen.
        /// Everyone else goes back to the screen recorded in eMeasureUsingReturnTo, with ClearTop
        /// set.
        /// </summary>
        private void _butNext_Click(object sender, EventArgs e)
        {
            // Go back!
            if(GlobalItems.S.FlagFirstTime)
            {
                StartActivity(typeof(UniversalBravodexActivity));
            }
            else
            {
                Intent intent;
                // The position of the default label does not affect matching, so DrawMeasurement
                // still goes to its own case. Any value not listed goes to the settings screen.
                GlobalItems.MeasureUsingReturnTo whereFrom = GlobalItems.eMeasureUsingReturnTo;

                switch(whereFrom)
                {
                    case GlobalItems.MeasureUsingReturnTo.Main:
                        intent = new Intent(this, typeof(MainActivity));
                        break;
                    case GlobalItems.MeasureUsingReturnTo.Universal:
                        intent = new Intent(this, typeof(UniversalBravodexActivity));
                        break;
                    case GlobalItems.MeasureUsingReturnTo.FirstTime:
                        intent = new Intent(this, typeof(UniversalBravodexActivity));
                        break;
                    default:
                        intent = new Intent(this, typeof(ActivitySettingsMain));
                        break;
                    case GlobalItems.MeasureUsingReturnTo.DrawMeasurement:
                        intent = new Intent(this, typeof(ActivityDrawMeasurement));
                        break;
                }

                // ClearTop returns to an existing copy of the target activity if one is in the
                // back stack, instead of stacking a new one.
                intent.AddFlags(ActivityFlags.ClearTop);
                this.StartActivity(intent);
            }
        }

        private void SetNextInstruction()
        {
            // Calibration sequence should be:
            // 1. On display with home button at left
            // 2. Standing up, on edge, mic/usb port towards earth
            // 3. Lying down, camera upwards
            // 4. Lying down, camera down
            // 5. On display with home button at right
            // 6. Standing up, on edge, mic/usb port towards sky
            string row1 = "";

            // Finds the first side not yet done. With sides 1 and 2 ticked, next is 2, and the
            // text becomes "3. …" with the sidethree picture.
            int next = 0;
            while(next < 6 && CalSideCompleted[next])
            {
                next++;
            }

            // When all six sides are done, next is 6 and no case matches, so the text and picture
            // are left as they were.
            switch(next)
            {
                case 0:
                    row1 = "1. " + GetString(Resource.String.instructionCal1);
                    _instruction.Text = row1;
                    _phoneImage.SetImageDrawable(GetDrawable(Resource.Drawable.sideone));
                    break;

                case 1:
                    row1 = "2. " + GetString(Resource.String.instructionCal2);
                    _instruction.Text = row1;
                    _phoneImage.SetImageDrawable(GetDrawable(Resource.Drawable.sidetwo));
                    break;

                case 2:
                    row1 = "3. " + GetString(Resource.String.instructionCal2);
                    _instruction.Text = row1;
                    _phoneImage.SetImageDrawable(GetDrawable(Resource.Drawable.sidethree));
                    break;

                case 3:
                    row1 = "4. " + GetString(Resource.String.instructionCal2);
                    _instruction.Text = row1;
                    _phoneImage.SetImageDrawable(GetDrawable(Resource.Drawable.sidefour));
                    break;

                case 4:
                    row1 = "5. " + GetString(Resource.String.instructionCal5);
                    _instruction.Text = row1;
                    _phoneImage.SetImageDrawable(GetDrawable(Resource.Drawable.sidefive));
                    break;

                case 5:
                    row1 = "6. " + GetString(Resource.String.instructionCal6);
                    _instruction.Text = row1;
                    _phoneImage.SetImageDrawable(GetDrawable(Resource.Drawable.sidesix));
                    break;
            }
        }

        /// <summary>
        /// Maps BravodexLib orientation numbers to the app's side numbers: 1→2, 2→4, 3→1, 4→3, 5→6
        /// and 6→5. Any other value gives 0, which callers treat as wrong side up.
        /// </summary>
        private int FixSideNum(int sideNum)
        {
            // Converts from BravodexLib side numbering convention with respect to camera/earth alignment, to app's conventions.
            int newSideNum = 0;
            switch(sideNum)
            {
                case 6: newSideNum = 5; break;
                case 5: newSideNum = 6; break;
                case 1: newSideNum = 2; break;
                case 2: newSideNum = 4; break;
                case 3: newSideNum = 1; break;
                case 4: newSideNum = 3; break;
                default:
                    newSideNum = 0; break;
            }

            return newSideNum;
        }

        // Email support.
        private void DoEmailSupport()
        {
            // The toast stays up until the email chooser opens, when the background task cancels
            // it.
            Toast toast = Toast.MakeText(this, Resource.String.gathering_debug_data, ToastLength.Long);
            toast.Show();

            // Clean up the sensors.
            if(_startTimer != null)
            {
                _startTimer.Stop();
                _startTimer.Dispose();
                _startTimer = null;
            }

            if(_calcTimer != null)
            {
                _calcTimer.Stop();
                _calcTimer.Dispose();
                _calcTimer = null;
            }

            if(_moveStatTimer != null)
            {
                _moveStatTimer.Stop();
                _moveStatTimer.Dispose();
                _moveStatTimer = null;
            }

            // Like OnPause, the handler is stopped, unsubscribed and told to save its debug file,
            // so the file the task below waits for gets written.
            if(_sh != null)
            {
                _sh.Stop();
                _sh.MotionMeasureUpdate -= BravodexUpdate;
                _sh.SaveDebugDataAndDisposeEngine(UtilityClass.MeasureCalFileName, this);
            }

            // Debug and settings files are looked up in a bravodex folder on external storage;
            // both are shared through the app's fileprovider authority.
            string path = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/bravodex";

            // Background work, so that the file polling and sleeping do not block the UI thread.
            // It saves the settings file, waits for the debug file, builds the email intent and
            // then hands off to the UI thread.
            Task worker = new Task(() =>
            {
                // Upper bound on polling rounds, at 300 ms per round. The loop ends early as soon
                // as the debug file exists.
                int timeout = 100;     // Actually 30 seconds.
                bool debugAvailable = false;
                bool first = true;

                // First try to wait for the debug data to be flushed to disk.
                do
                {
                    // The settings file is written once, in the first round only, before the first
                    // sleep.
                    if(first)
                    {
                        // Store the settings file.
                        UtilityClass.SaveData(GlobalItems.ToString(true), UtilityClass.MeasureSettingsFileName, this);
                        first = false;
                    }

                    Thread.Sleep(300);
                    timeout--;

                    // Looks for the calibration debug file in the bravodex folder; its existence
                    // ends the loop.
                    Java.IO.File debugfile = new Java.IO.File(IOPath.Combine(path, UtilityClass.MeasureCalFileName));
                    if(debugfile.Exists())
                    {
                        debugAvailable = true;
                    }

                } while(timeout > 0 && !debugAvailable);


                // ActionSendMultiple with the message/rfc822 type lets email apps attach several
                // files. The body starts with the user ID followed by the debug message text.
                Intent email = new Intent(Android.Content.Intent.ActionSendMultiple);
                email.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { GetString(Resource.String.email_support_address) });
                string subject = GetString(Resource.String.email_support_subject_debug);
                email.PutExtra(Android.Content.Intent.ExtraSubject, subject);
                string content = GetString(Resource.String.serial_no) + ": " + GlobalItems.S.UserID + "\r\n\r\n";
                content += GetString(Resource.String.email_support_content_debug) + "\r\n\r\n";
                email.PutExtra(Android.Content.Intent.ExtraText, content);
                email.SetType("message/rfc822");

                // Only files that exist are attached. If neither exists, the email is sent with an
                // empty attachment list.
                List<IParcelable> uris = new List<IParcelable>();

                //convert from paths to Android.Net.Uri
                Java.IO.File fileIn = new Java.IO.File(IOPath.Combine(path, UtilityClass.MeasureCalFileName));
                if(fileIn.Exists())
                {
                    fileIn.SetReadable(true, true);
                    // Files are exposed through a content URI from the app's fileprovider
                    // authority, not as raw paths.
                    var u = FileProvider.GetUriForFile(this, PackageName + ".fileprovider", fileIn);
                    uris.Add(u);
                }

                Java.IO.File fileInSettings = new Java.IO.File(IOPath.Combine(path, UtilityClass.MeasureSettingsFileName));
                if(fileInSettings.Exists())
                {
                    fileInSettings.SetReadable(true, true);
                    var uSettings = FileProvider.GetUriForFile(this, PackageName + ".fileprovider", fileInSettings);
                    uris.Add(uSettings);
                }

                email.PutParcelableArrayListExtra(Android.Content.Intent.ExtraStream, uris);
                // Lets the receiving email app read the attached content URIs.
                email.SetFlags(ActivityFlags.GrantReadUriPermission);
                // Starting the activity and cancelling the toast must happen on the UI thread.
                RunOnUiThread(() =>
                {
                    toast.Cancel();
                    this.StartActivity(Intent.CreateChooser(email, GetString(Resource.String.send_email_support_report)));
                });
            });
            worker.Start();
        }
    }
}
