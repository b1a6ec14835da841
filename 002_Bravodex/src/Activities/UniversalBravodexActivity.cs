/*
 * Drives the measuring screen for the mode in GlobalItems.BravodexMode. It shows up to five
 * results and their average, a looping mode video, and buttons to start a measurement, save or
 * clear the average, open critiques and flip handedness. OnCreate picks a portrait layout or one
 * of two landscape layouts, sizes it from the display dimensions and wires every handler. OnResume
 * refreshes the results from GlobalItems.Measurements, runs the flash animation after a
 * measurement, restarts the video and, in tutorial mode, builds the overlay guide that UpdateGuide
 * walks through the GuideStepSetup list. State shared with other screens lives in GlobalItems, and
 * the flagCloseBLE field decides in OnPause whether the BLE link is torn down.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Media;
using Android.Net;
using Android.Content.PM;
using Bravodex;
using Bravodex.Classes;
using Bravodex.Views;
using Android.Animation;
using SyraVel;
using Bravodex.Model;
using System.Collections.Generic;
using Android.Support.V7.App;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using System;

namespace Bravodex.Activities
{
    /// <summary>
    /// Implements MediaPlayer.IOnCompletionListener so OnCompletion can restart the mode video when
    /// it ends. Implements Animator.IAnimatorListener so OnAnimationEnd can chain the second phase
    /// of the result flash after the first finishes. The other listener callbacks are left empty.
    /// </summary>
    [Activity(Label = "UniversalBravodexActivity")]
    public class UniversalBravodexActivity : AppCompatActivity, MediaPlayer.IOnCompletionListener, Animator.IAnimatorListener
    {
        /// <summary>
        /// Holds exactly five cells, slots 0 to 4 in layout order. OnCreate sets each cell's Index
        /// to its slot, so click events name the measurement at that position in
        /// GlobalItems.Measurements.
        /// </summary>
        ResultCellView[] _resultCells;
        /// <summary>
        /// Looked up from the same view id as _frameAvgResult. This typed handle is used for the
        /// OnStart, OnStop and FlashPhase calls and as a tutorial guide target, while
        /// _frameAvgResult is used for sizing and the demo guide.
        /// </summary>
        FramedRelativeLayout _avgFrame;
        LogoBannerView _logoBanner;
        RoundedButton _buttonStartMeasurement;
        ImageButton _buttonModeBack;
        RelativeLayout _frameAvgResult;
        FrameLayout _frameResultsTable;
        FrameLayout _frameVideo;
        VideoView _modeAnimation;
        /// <summary>
        /// Only looked up in landscape, so in portrait it stays null. That is why guide step 18 is
        /// only added when FlagLandscape is set.
        /// </summary>
        ImageButton _buttonHandSwap;
        TextView _textViewAvgLabel;
        TextView _textViewAvgResult;
        ImageButton _buttonAvgClear;
        ImageButton _buttonAvgSave;
        ImageButton _buttonAvgSaved;
        ImageButton _buttonAvgWarn;
        /// <summary>
        /// Pulses the start button between blue and red while the tutorial waits for a first
        /// measurement. OnPause cancels it in tutorial mode.
        /// </summary>
        ObjectAnimator flashyButtonAni;
        /// <summary>
        /// Together these run the two-step flash of the first result cell and the average frame.
        /// OnResume starts phase 1. OnAnimationEnd reads _flashPhase and either starts phase 2 or,
        /// after phase 2, disposes the set.
        /// </summary>
        AnimatorSet _flashAni;
        int _flashPhase = 0;

        /// <summary>
        /// Overlay guide state: _guideSteps is the ordered step list and GuideStep is the index
        /// into it that Back and Next move. FlagGuideActive gates the GuideView button events, so
        /// taps after the guide has ended are ignored.
        /// </summary>
        GuideView _guideView;
        List<GuideStepSetup> _guideSteps;
        bool FlagGuideActive = false;
        int GuideStep = 0;
        /// <summary>
        /// Base value the demo guide scales to build its four sample results.
        /// </summary>
        double _demoMeasurement;

        /// <summary>
        /// Mirrors the last UpdateAverage result and decides which average-related tips
        /// PrepTutorialOverlayGuide adds.
        /// </summary>
        bool FlagAverageIsGood = false;
        /// <summary>
        /// Lets the forced start-button tutorial step be added at most once per activity instance.
        /// PrepTutorialOverlayGuide clears it when it adds that step.
        /// </summary>
        bool FlagForceFirstTimeOnly = false;
        bool FlagHasClearedAverage = false;

        /// <summary>
        /// Keeps the real measurement list while StartOverlayGuide swaps in demo results. The fade
        /// branch of UpdateGuide puts it back.
        /// </summary>
        List<Measurement> _backup;

        /// <summary>
        /// Records which layout was inflated, so the demo guide includes the hand-swap step only
        /// when that button exists.
        /// </summary>
        bool FlagLandscape = false;
        /// <summary>
        /// UpdateResultDisplay recomputes this as the OR of every shown measurement's FlagWarning.
        /// It picks which critique the average warning button opens.
        /// </summary>
        bool FlagWarnings = false;
        /// <summary>
        /// Set only once OnCreate gets past the GlobalItems.S check, so OnPause and OnResume skip
        /// all view work when OnCreate returned early.
        /// </summary>
        bool flagCreated = false;
        /// <summary>
        /// Tells OnPause whether to stop and release GlobalItems.mBLE. OnResume resets it to true.
        /// The start, result-info and average-warning handlers set it to false before leaving, so
        /// the link stays open for the next screen.
        /// </summary>
        bool flagCloseBLE = true;
        /// <summary>
        /// Exists only in tutorial mode with a connected BLE device. OnResume creates it. It is
        /// stopped and released in OnPause, or by its own handler when a keep-alive request throws.
        /// </summary>
        System.Timers.Timer m_KeepAliveTimer;

        /// <summary>
        /// One entry of the overlay guide: Step selects a case in UpdateGuide's switch. TapThrough
        /// and ForceTap are passed to GuideView.SetTarget by the cases that read them.
        /// </summary>
        internal class GuideStepSetup
        {
            internal int    Step        { get; set; }
            internal bool   TapThrough  { get; set; }
            internal bool   ForceTap    { get; set; }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without GlobalItems.S the app state is not set up, so startup preparation is handed
            // to UtilityClass.StartupPrep. The method returns before any view lookup, and
            // flagCreated stays false, which keeps OnPause and OnResume away from the unfound
            // views.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }

            flagCreated = true;

            // A tutorial still marked as running is ended on arrival here, and its tracking data
            // is sent to analytics along with the current mode.
            if (GlobalItems.TutMon.Running)
            {
                GlobalItems.TutMon.EndTutorial();
                BravodexAnalytics.SendTutMon(GlobalItems.TutMon, GlobalItems.BravodexMode);
            }

            // Rotation90 and Rotation270 mean the display is sideways, so a landscape layout is
            // used. The right-handed setting chooses between the two landscape layouts, and the
            // hand-swap handler's Recreate re-enters this branch with the flipped setting.
            SurfaceOrientation rotation = WindowManager.DefaultDisplay.Rotation;
            if (rotation == SurfaceOrientation.Rotation90 || rotation == SurfaceOrientation.Rotation270)
            {
                FlagLandscape = true;

                if (GlobalItems.S.FlagRightHanded)
                    SetContentView(Resource.Layout.UniversalBravodexLandscape2);
                else
                    SetContentView(Resource.Layout.UniversalBravodexLandscape);

                // Both branches look up the same ids because each layout defines them. Only the
                // landscape layouts supply the hand-swap button, so its lookup and Click wiring
                // live in this branch alone.
                _resultCells = new ResultCellView[5];
                _resultCells[0] = FindViewById<ResultCellView>(Resource.Id.ResultCell1);
                _resultCells[1] = FindViewById<ResultCellView>(Resource.Id.ResultCell2);
                _resultCells[2] = FindViewById<ResultCellView>(Resource.Id.ResultCell3);
                _resultCells[3] = FindViewById<ResultCellView>(Resource.Id.ResultCell4);
                _resultCells[4] = FindViewById<ResultCellView>(Resource.Id.ResultCell5);

                _logoBanner = FindViewById<LogoBannerView>(Resource.Id.layout_Logo_Banner);
                _buttonStartMeasurement = FindViewById<RoundedButton>(Resource.Id.buttonStartMeasurement);
                _buttonModeBack = FindViewById<ImageButton>(Resource.Id.buttonModeBack);

                _frameAvgResult = FindViewById<RelativeLayout>(Resource.Id.frameAvgResult);
                _frameResultsTable = FindViewById<FrameLayout>(Resource.Id.frameResultsTable);
                _frameVideo = FindViewById<FrameLayout>(Resource.Id.frameVideo);
                _modeAnimation = FindViewById<VideoView>(Resource.Id.modeAnimation);

                _buttonHandSwap = FindViewById<ImageButton>(Resource.Id.buttonHandSwap);
                _textViewAvgLabel = FindViewById<TextView>(Resource.Id.textViewAvgLabel);
                _textViewAvgResult = FindViewById<TextView>(Resource.Id.textViewAvgResult);

                _buttonAvgClear = FindViewById<ImageButton>(Resource.Id.buttonAvgClear);
                _buttonAvgSave = FindViewById<ImageButton>(Resource.Id.buttonAvgSave);
                _buttonAvgSaved = FindViewById<ImageButton>(Resource.Id.buttonAvgSaved);
                _buttonAvgWarn = FindViewById<ImageButton>(Resource.Id.buttonAvgWarn);
                // Reads the layout parameters of the buttons, result table, frames and video, so
                // it must run after all the lookups above.
                SetupForLandscape();

                _buttonHandSwap.Click += _buttonHandSwap_Click;
            }
            else
            {
                FlagLandscape = false;
                SetContentView(Resource.Layout.UniversalBravodex);

                _resultCells = new ResultCellView[5];
                _resultCells[0] = FindViewById<ResultCellView>(Resource.Id.ResultCell1);
                _resultCells[1] = FindViewById<ResultCellView>(Resource.Id.ResultCell2);
                _resultCells[2] = FindViewById<ResultCellView>(Resource.Id.ResultCell3);
                _resultCells[3] = FindViewById<ResultCellView>(Resource.Id.ResultCell4);
                _resultCells[4] = FindViewById<ResultCellView>(Resource.Id.ResultCell5);

                _logoBanner = FindViewById<LogoBannerView>(Resource.Id.layout_Logo_Banner);
                _buttonStartMeasurement = FindViewById<RoundedButton>(Resource.Id.buttonStartMeasurement);
                _buttonModeBack = FindViewById<ImageButton>(Resource.Id.buttonModeBack);

                _frameAvgResult = FindViewById<RelativeLayout>(Resource.Id.frameAvgResult);
                _frameResultsTable = FindViewById<FrameLayout>(Resource.Id.frameResultsTable);
                _frameVideo = FindViewById<FrameLayout>(Resource.Id.frameVideo);
                _modeAnimation = FindViewById<VideoView>(Resource.Id.modeAnimation);

                _textViewAvgLabel = FindViewById<TextView>(Resource.Id.textViewAvgLabel);
                _textViewAvgResult = FindViewById<TextView>(Resource.Id.textViewAvgResult);

                _buttonAvgClear = FindViewById<ImageButton>(Resource.Id.buttonAvgClear);
                _buttonAvgSave = FindViewById<ImageButton>(Resource.Id.buttonAvgSave);
                _buttonAvgSaved = FindViewById<ImageButton>(Resource.Id.buttonAvgSaved);
                _buttonAvgWarn = FindViewById<ImageButton>(Resource.Id.buttonAvgWarn);
                // Needs _resultCells[0], _buttonModeBack, _frameResultsTable, _frameAvgResult,
                // _frameVideo and _modeAnimation to be found already.
                SetupForPortrait();
            }

            // The overlay and its four events are wired in both orientations. Got It, Back and
            // Next only act while FlagGuideActive is true, while the fade-finished event always
            // runs the fade branch of UpdateGuide.
            _guideView = FindViewById<GuideView>(Resource.Id.overlayGuide);
            _guideView.OnGotIt += GuideGotIt;
            _guideView.OnBack  += GuideBack;
            _guideView.OnNext  += GuideNext;
            _guideView.OnDoneFading += GuideFaded;

            _avgFrame = FindViewById<FramedRelativeLayout>(Resource.Id.frameAvgResult);

            // SetAvgButtonSizes casts the average buttons' layout parameters to
            // LinearLayout.LayoutParams, so those buttons must sit inside LinearLayouts in every
            // layout.
            SetAvgButtonSizes();

            _logoBanner.LogoBannerButtonRight += (sender, e) => {
                StartActivity(typeof(ActivitySettingsMain));
            };

            // Builds a new help dialog on each tap. Each radio button calls DoHelp with its option
            // number, and DoHelp closes the dialog through m_HelpDialog, so the dialog is stored
            // before it is shown.
            _logoBanner.LogoBannerButtonLeft += (sender, e) => {
                var builder = new AlertDialog.Builder(this);
                var view = LayoutInflater.Inflate(Resource.Layout.MainHelpView, null);
                builder.SetView(view);

                var btnTutorial = view.FindViewById<RadioButton>(Resource.Id.MainHelpRadioButtonTutorial);
                btnTutorial.Checked = false;
                btnTutorial.Click += (s, e1) => {
                    DoHelp(0);
                };

                var btnGuide = view.FindViewById<RadioButton>(Resource.Id.MainHelpRadioButtonGuide);
                btnGuide.Checked = false;
                btnGuide.Click += (s, e1) => {
                    DoHelp(1);
                };

                var btnSendData = view.FindViewById<RadioButton>(Resource.Id.MainHelpRadioButtonSendData);
                btnSendData.Checked = false;
                btnSendData.Click += (s, e1) => {
                    DoHelp(2);
                };

                var btnYoutube = view.FindViewById<RadioButton>(Resource.Id.MainHelpRadioButtonYoutube);
                btnYoutube.Checked = false;
                btnYoutube.Click += (s, e1) => {
                    DoHelp(3);
                };

                // The Cancel button uses an empty handler; the dialog closes itself when any of
                // its buttons is pressed.
                builder.SetNegativeButton(Resource.String.Cancel_button, OnHelpCancel);
                m_HelpDialog = builder.Create();
                m_HelpDialog.Show();
            };

            _buttonStartMeasurement.Click += _buttonStartMeasurement_Click;

            // The mode-back icon follows GlobalItems.BravodexMode. OnResume sets it again because
            // the mode can change while this screen is hidden.
            _buttonModeBack.SetImageDrawable(GetDrawable(UtilityClass.GetModeBackIconId(GlobalItems.BravodexMode)));
            _buttonModeBack.ClipToOutline = true;
            // Finishes this activity when the main activity is already shown; otherwise it starts
            // the main activity with ClearTop. OnBackPressed and the new-device dialog follow the
            // same rule.
            _buttonModeBack.Click += delegate (object sender, EventArgs e) {
                if (GlobalItems.MainActivityShown)
                    Finish();
                else
                {
                    Intent i = new Intent(this, typeof(MainActivity));
                    i.AddFlags(ActivityFlags.ClearTop);
                    StartActivity(i);
                }
            };

            // Each cell learns its slot and shares ResultCellClicked. The long press only acts in
            // the two area noise modes, and it checks the index because cells past the end of the
            // list are empty.
            for (int i = 0; i < 5; i++)
            {
                _resultCells[i].Index = i;
                _resultCells[i].ClickHandler += ResultCellClicked;

                _resultCells[i].LongClick += delegate (object _s, View.LongClickEventArgs _e) {
                    if (GlobalItems.BravodexMode == BravodexModes.Area_NoiseMap ||
                        GlobalItems.BravodexMode == BravodexModes.Area_NoiseSurvey)
                    {
                        ResultCellView rcv2 = (ResultCellView)_s;
                        if (rcv2.Index < GlobalItems.Measurements.Count)
                            GlobalItems.Measurements[rcv2.Index].MeasurementCompleted(this);
                    }
                };
            }

            // The four average buttons all run the guide's fade branch first when a guide is open.
            // The save button does so only after its own checks pass.
            _buttonAvgClear.Click += _buttonAvgClear_Click;
            _buttonAvgSave.Click += _buttonAvgSave_Click;
            _buttonAvgSaved.Click += _buttonAvgSaved_Click;
            _buttonAvgWarn.Click += _buttonAvgWarn_Click;

            _buttonStartMeasurement.SetTypeface(GlobalItems.tfAvenirBlack, TypefaceStyle.Normal);
            _textViewAvgLabel.SetTypeface(GlobalItems.tfAvenirMedium, TypefaceStyle.Normal);
            _textViewAvgResult.SetTypeface(GlobalItems.tfAvenirBlack, TypefaceStyle.Normal);

            // Autosize lets the average text shrink to fit between 15 and 32 in steps of 1, the
            // last argument being the SP unit constant, so long averages stay inside the frame.
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(_textViewAvgResult, 15, 32, 1, 2);

            // Alpha testers reported never seeing the tutorial
            // So for the first entry into Universal Bravodex each
            // time the app is loaded, if the mode is NOT completed
            // by the tutorial, launch the tutorial.
            FlagForceFirstTimeOnly = GlobalItems.FlagTutorialMode;

            // Starts false for each new instance and is set to true by the clear-average handler.
            FlagHasClearedAverage = false;

            // Hardware volume keys adjust the music stream while this screen is in front.
            VolumeControlStream = Android.Media.Stream.Music;
        }

        /// <summary>
        /// Back follows the same rule as the mode-back button, so it leads to the main screen
        /// whether or not that screen is already on the stack.
        /// </summary>
        public override void OnBackPressed()
        {
            if (GlobalItems.MainActivityShown)
                Finish();
            else
            {
                Intent i = new Intent(this, typeof(MainActivity));
                i.AddFlags(ActivityFlags.ClearTop);
                StartActivity(i);
            }
        }

        protected override void OnStart()
        {
            // The custom views get their own start calls. A failure is reported and the activity
            // finishes before base.OnStart runs.
            try
            {
                foreach (ResultCellView rcv in _resultCells)
                    rcv.OnStart();
                _buttonStartMeasurement.OnStart();
                _avgFrame.OnStart();
            }
            catch (System.Exception ex)
            {
                BravodexAnalytics.HandleException("UniversalBravodexActivity", "OnStart", ex);
                Finish();
            }

            base.OnStart();
        }

        protected override void OnStop()
        {
            // Unlike OnStart, a failure while stopping the views is only reported, and base.OnStop
            // still runs afterward.
            try
            {
                foreach (ResultCellView rcv in _resultCells)
                    rcv.OnStop();
                _avgFrame.OnStop();
                _buttonStartMeasurement.OnStop();
            }
            catch (System.Exception ex)
            {
                BravodexAnalytics.HandleException("UniversalBravodexActivity", "OnStop", ex);
            }

            base.OnStop();
        }

        /// <summary>
        /// Got It ends the guide at once (action 100), whichever step is showing.
        /// </summary>
        void GuideGotIt(object sender, EventArgs ea)
        {
            if (FlagGuideActive)
                UpdateGuide(100);
        }

        /// <summary>
        /// Back moves one step toward the start. Leaving index 0 fades the guide away instead of
        /// showing a step.
        /// </summary>
        void GuideBack(object sender, EventArgs ea)
        {
            if (FlagGuideActive)
                UpdateGuide(1);
        }

        /// <summary>
        /// Next moves one step forward. Passing the last index fades the guide away.
        /// </summary>
        void GuideNext(object sender, EventArgs ea)
        {
            if (FlagGuideActive)
                UpdateGuide(2);
        }

        /// <summary>
        /// Runs the fade branch (action 200) without checking FlagGuideActive, since the paths that
        /// call FadeAway have already cleared that flag.
        /// </summary>
        void GuideFaded(object sender, EventArgs ea)
        {
            UpdateGuide(200);

        }

        /// <summary>
        /// Runs the full demo guide from the help dialog. Orientation stays locked until the fade
        /// branch sets it back to Sensor, and the real results are swapped for demo data until that
        /// branch restores them from _backup.
        /// </summary>
        void StartOverlayGuide(object s, EventArgs ea)
        {
            FlagGuideActive = true;

            RequestedOrientation = ScreenOrientation.Locked;

            _guideView.Visibility = ViewStates.Visible;
            
            _guideSteps = new List<GuideStepSetup>();

            // Backup off the real results
            _backup = GlobalItems.Measurements;

            // Make sample results
            GlobalItems.Measurements = new List<Measurement>();
            // The base is 1.6, or 90 for the two sound modes. With 1.6 the four samples are 1.584,
            // 1.6, 1.648 and 1.344; with 90 they are 89.1, 90, 92.7 and 75.6. The fourth passes
            // false as its second argument where the others pass true.
            _demoMeasurement = 1.6;
            if (GlobalItems.BravodexMode == BravodexModes.Area_dBExposure ||
                GlobalItems.BravodexMode == BravodexModes.Area_SoundLevel)
                _demoMeasurement = 90;

            GlobalItems.Measurements.Add(new Measurement(_demoMeasurement * 0.99, true, GlobalItems.BravodexMode));
            GlobalItems.Measurements.Add(new Measurement(_demoMeasurement, true, GlobalItems.BravodexMode));
            GlobalItems.Measurements.Add(new Measurement(_demoMeasurement * 1.03, true, GlobalItems.BravodexMode));
            GlobalItems.Measurements.Add(new Measurement(_demoMeasurement * 0.84, false, GlobalItems.BravodexMode));

            // Fills the cells and the average from the demo list, so every guide target shows
            // sample content.
            UpdateResultDisplay();

            // The list order is the display order, not the numeric order of Step. That gives 13
            // steps in portrait and 14 in landscape, where step 18 points at the hand-swap button.
            // All steps use false for both tap flags.
            _guideSteps.Add(new GuideStepSetup() { Step = 0, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 1, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 2, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 3, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 4, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 9, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 12, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 5, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 11, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 14, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 20, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 15, ForceTap = false, TapThrough = false });
            if (FlagLandscape)
                _guideSteps.Add(new GuideStepSetup() { Step = 18, ForceTap = false, TapThrough = false });
            _guideSteps.Add(new GuideStepSetup() { Step = 17, ForceTap = false, TapThrough = false });

            // Starting at index 0, UpdateGuide with its default action 0 draws the first step.
            GuideStep = 0;
            UpdateGuide();
        }

        /// <summary>
        /// Moves through the overlay guide and draws the current step. Actions 1 and 2 shift
        /// GuideStep and fade the overlay when the index leaves 0 to Count-1: with 13 portrait
        /// steps, Back at index 0 gives -1 and Next at index 12 gives 13, and both end the guide.
        /// Action 100 fades at once, and action 200 restores the results and hides the overlay.
        /// Only actions 0, 1 and 2 draw a step.
        /// </summary>
        void UpdateGuide(int action = 0)
        {
            // action = 0 - Start
            // action = 1 - Back
            // action = 2 - Next
            // action = 100 - Done
            // action = 200 - Fade

            int cnt = _guideSteps.Count;
            bool updateScreen = false;
            if (action == 0)
                updateScreen = true;
            else if (action == 1)
            {
                // Back
                GuideStep--;
                if (GuideStep < 0)
                {
                    _guideView.FadeAway();
                    FlagGuideActive = false;
                }
                else
                    updateScreen = true;
            }
            else if (action == 2)
            {
                // Next
                GuideStep++;
                if (GuideStep >= cnt)
                {
                    _guideView.FadeAway();
                    FlagGuideActive = false;
                }
                else
                    updateScreen = true;
            }
            else if (action == 100)
            {
                // Got It
                _guideView.FadeAway();
                FlagGuideActive = false;
            }
            else if (action == 200)
            {
                // Fade - This is a callback from the last FadeAway
                // Cleanup

                if (_backup != null)
                    GlobalItems.Measurements = _backup;

                // The hide, result refresh and orientation unlock are posted through
                // RunOnUiThread, so they run on the UI thread whichever thread raised the fade
                // event. UpdateResultDisplay runs after the real list is back, so the demo values
                // disappear.
                RunOnUiThread(() => {
                    _guideView.Visibility = ViewStates.Invisible;
                    UpdateResultDisplay();

                    // Sensor replaces the ScreenOrientation.Locked that was set when the guide
                    // started.
                    RequestedOrientation = ScreenOrientation.Sensor;

                    FlagGuideActive = false;
                });
            }

            // The switch keys on the entry's Step value, not on GuideStep, so a list can show any
            // subset of targets in any order. Cases 1001 to 1010, other than 1009, also set a
            // GlobalItems.S flag once shown, and PrepTutorialOverlayGuide checks that flag so the
            // same tip is not queued again.
            if (updateScreen)
            {
                string str = "";
                switch (_guideSteps[GuideStep].Step)
                {
                    case 0:
                        _guideView.SetTarget(
                            _modeAnimation,
                            GetString(Resource.String.guide_video),
                            50, 15,
                            1.0f,
                            false, false);
                        break;

                    case 1:
                        _guideView.SetTarget(
                            _buttonModeBack,
                            GetString(Resource.String.guide_back),
                            90, 85,
                            1.0f,
                            false, false);
                        break;

                    case 2:
                        // The text's %1 placeholder is replaced by the start button's own label.
                        // This step is shared with the tutorial, which adds it with both tap flags
                        // set, so it reads the flags from the entry. Showing it also sets
                        // FlagTutStartM1, in the demo guide too.
                        str = GetString(Resource.String.guide_start);
                        str = str.Replace("%1", GetString(Resource.String.Start_button));
                        _guideView.SetTarget(
                            _buttonStartMeasurement,
                            str,
                            50, 90,
                            1.0f,
                            _guideSteps[GuideStep].TapThrough,
                            _guideSteps[GuideStep].ForceTap);
                        GlobalItems.S.FlagTutStartM1 = true;
                        break;

                    case 3:
                        _guideView.SetTarget(
                            _resultCells[0],
                            GetString(Resource.String.guide_result_bar),
                            50, 50,
                            1.0f,
                            false, false);
                        break;

                    case 4:
                        _guideView.SetTarget(
                            _resultCells[1],
                            GetString(Resource.String.guide_result_empty),
                            50, 50,
                            1.0f,
                            false, false);
                        break;

                    case 5:
                        _guideView.SetTarget(
                            _frameAvgResult,
                            GetString(Resource.String.guide_avg_white),
                            50, 50,
                            1.0f,
                            false, false);
                        break;

                    // Steps 9 and 12 target the info and clear buttons inside the fourth result
                    // cell, which in the demo data holds the sample created with false.
                    case 9:
                        _guideView.SetTarget(
                            _resultCells[3]._buttonInfo,
                            GetString(Resource.String.guide_yellow_pop),
                            100, 50,
                            1.0f,
                            false, false);
                        break;

                    case 11:
                        _guideView.SetTarget(
                            _buttonAvgWarn,
                            GetString(Resource.String.guide_avg_yellow_pop),
                            0, 50,
                            1.0f,
                            false, false);
                        break;

                    case 12:
                        _guideView.SetTarget(
                            _resultCells[3]._buttonClear,
                            GetString(Resource.String.guide_result_clear),
                            100, 50,
                            1.0f,
                            false, false);
                        break;

                    case 14:
                        _guideView.SetTarget(
                            _buttonAvgSave,
                            GetString(Resource.String.guide_avg_save),
                            0, 50,
                            1.0f,
                            false, false);
                        break;

                    case 15:
                        _guideView.SetTarget(
                            _buttonAvgClear,
                            GetString(Resource.String.guide_avg_clear),
                            100, 50,
                            1.0f,
                            false, false);
                        break;

                    case 17:
                        _guideView.SetTarget(
                            _logoBanner.buttonRight,
                            GetString(Resource.String.guide_settings),
                            0, 85,
                            1.0f,
                            false, false);
                        break;

                    case 18:
                        _guideView.SetTarget(
                            _buttonHandSwap,
                            GetString(Resource.String.guide_swap),
                            50, 50,
                            1.0f,
                            false, false);
                        break;

                    // Targets the saved-measurements button and uses the Full_Label string as its
                    // text.
                    case 20:
                        _guideView.SetTarget(
                            _buttonAvgSaved,
                            GetString(Resource.String.Full_Label),
                            100, 50,
                            1.0f,
                            false, false);
                        break;

                    // ---------------------------------
                    // Tutorial Cases that are sometimes needed
                    // as steps.

                    case 1000:
                        // The single step that OnResume queues when GlobalItems.FlagModeBackTap is
                        // set. It points at the mode-back button with the tap flags taken from
                        // that entry, both true there.
                        _guideView.SetTarget(
                            _buttonModeBack,
                            GetString(Resource.String.guide_back),
                            90, 85,
                            1.0f,
                            _guideSteps[GuideStep].TapThrough,
                            _guideSteps[GuideStep].ForceTap);
                        break;

                    case 1001:
                        // The text is the result-bar string, then ". ", then the two resultWhite
                        // strings joined by a space.
                        str = GetString(Resource.String.guide_result_bar);
                        str += ". ";
                        str += GetString(Resource.String.bravodexlib_Tut_m1_resultWhite_b);
                        str += " ";
                        str += GetString(Resource.String.bravodexlib_Tut_m1_resultWhite_c);
                        _guideView.SetTarget(
                            _resultCells[0],
                            str,
                            50, 50,
                            1.0f,
                            _guideSteps[GuideStep].TapThrough,
                            _guideSteps[GuideStep].ForceTap);
                        GlobalItems.S.FlagTutResultWhite = true;
                        break;

                    case 1002:
                        // PrepTutmeasurementFeedback reads GlobalItems.Measurements[0], so this
                        // step is only queued when at least one measurement exists.
                        str = PrepTutmeasurementFeedback();
                        str += GetString(Resource.String.bravodexlib_Tut_m1_resultInfo);
                        _guideView.SetTarget(
                            _resultCells[0]._buttonInfo,
                            str,
                            50, 50,
                            1.0f,
                            _guideSteps[GuideStep].TapThrough,
                            _guideSteps[GuideStep].ForceTap);
                        GlobalItems.S.FlagTutResultYellow = true;
                        break;

                    case 1003:
                        str = GetString(Resource.String.bravodexlib_Tut_m1_resultClear);
                        _guideView.SetTarget(
                            _resultCells[0]._buttonClear,
                            str,
                            50, 50,
                            1.0f,
                            _guideSteps[GuideStep].TapThrough,
                            _guideSteps[GuideStep].ForceTap);
                        GlobalItems.S.FlagTutResultClear = true;
                        break;

                    case 1004:
                        // Cases 1004 and 1007 both target the average frame with the same opening
                        // text. The suffix differs according to whether PrepTutorialOverlayGuide
                        // found the average good.
                        str = GetString(Resource.String.guide_avg_white);
                        str += ". " + GetString(Resource.String.bravodexlib_Tut_m1_AvgWhite_b);
                        _guideView.SetTarget(
                            _avgFrame,
                            str,
                            50, 50,
                            1.0f,
                            _guideSteps[GuideStep].TapThrough,
                            _guideSteps[GuideStep].ForceTap);
                        GlobalItems.S.FlagTutAvgWhite = true;
                        break;

                    case 1005:
                        str = GetString(Resource.String.guide_avg_save);
                        _guideView.SetTarget(
                            _buttonAvgSave,
                            str,
                            50, 50,
                            1.0f,
                            _guideSteps[GuideStep].TapThrough,
                            _guideSteps[GuideStep].ForceTap);
                        GlobalItems.S.FlagTutSave1 = true;
                        break;

                    case 1006:
                        str = GetString(Resource.String.guide_avg_clear);
                        _guideView.SetTarget(
                            _buttonAvgClear,
                            str,
                            50, 50,
                            1.0f,
                            _guideSteps[GuideStep].TapThrough,
                            _guideSteps[GuideStep].ForceTap);
                        GlobalItems.S.FlagTutAvgClear = true;
                        break;

                    case 1007:
                        str = GetString(Resource.String.guide_avg_white);
                        str += ". " + GetString(Resource.String.bravodexlib_Tut_m1_AvgYellow_b);
                        _guideView.SetTarget(
                            _avgFrame,
                            str,
                            50, 50,
                            1.0f,
                            _guideSteps[GuideStep].TapThrough,
                            _guideSteps[GuideStep].ForceTap);
                        GlobalItems.S.FlagTutAvgYellow = true;
                        break;

                    case 1008:
                        str = GetString(Resource.String.guide_avg_yellow_pop);
                        _guideView.SetTarget(
                            _buttonAvgWarn,
                            str,
                            50, 50,
                            1.0f,
                            _guideSteps[GuideStep].TapThrough,
                            _guideSteps[GuideStep].ForceTap);
                        GlobalItems.S.FlagTutAvgInfo = true;
                        break;

                    case 1009:
                        // Handled by the custom stuff
                        break;

                    case 1010:
                        // Points at the start button for a further measurement. It sets
                        // FlagTutStartM2, which stops PrepTutorialOverlayGuide from adding it
                        // again.
                        str = GetString(Resource.String.bravodexlib_Tut_m1_start2);
                        _guideView.SetTarget(
                            _buttonStartMeasurement,
                            str,
                            50, 50,
                            1.0f,
                            _guideSteps[GuideStep].TapThrough,
                            _guideSteps[GuideStep].ForceTap);
                        GlobalItems.S.FlagTutStartM2 = true;
                        break;
               }
            }
        }

        // --------------------------------------------------
        string GetLongestGuideString()
        {
            // Gathers every guide and tutorial string that can appear in the overlay and returns
            // the longest by character count. On a tie the earlier string is kept, because only a
            // strictly greater length replaces it, and if all are empty the result is empty. The
            // %1 placeholders get 8 or 4 to match the limit PrepTutmeasurementFeedback uses.
            List<string> pos_strings = new List<string>();

            pos_strings.Add(GetString(Resource.String.guide_video));
            pos_strings.Add(GetString(Resource.String.guide_back));
            pos_strings.Add(GetString(Resource.String.guide_start));
            pos_strings.Add(GetString(Resource.String.guide_result_bar));
            pos_strings.Add(GetString(Resource.String.guide_result_empty));
            pos_strings.Add(GetString(Resource.String.guide_avg_white));
            pos_strings.Add(GetString(Resource.String.guide_yellow_pop));
            pos_strings.Add(GetString(Resource.String.guide_avg_yellow_pop));
            pos_strings.Add(GetString(Resource.String.guide_result_clear));
            pos_strings.Add(GetString(Resource.String.guide_avg_save));
            pos_strings.Add(GetString(Resource.String.guide_avg_clear));
            pos_strings.Add(GetString(Resource.String.guide_settings));
            pos_strings.Add(GetString(Resource.String.guide_swap));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_start1));

            pos_strings.Add(GetString(Resource.String.guide_result_bar));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultWhite_b));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultWhite_c));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultBad));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultGood));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultBad_hold));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultBad_auto));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultBad_poor));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultBad_stepTime).Replace("%1", GlobalItems.S.FlagUseBLE? "8" : "4"));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultBad_moveTime).Replace("%1", GlobalItems.S.FlagUseBLE? "8" : "4"));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultBad_stepAdjust));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultBad_adjust));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultInfo));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_resultClear));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_AvgWhite_b));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_AvgGood));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_AvgYellow_b));
            pos_strings.Add(GetString(Resource.String.bravodexlib_Tut_m1_start2));

            int len = 0;
            string longest = "";
            foreach (string str in pos_strings)
            {
                if (str.Length > len)
                {
                    len = str.Length;
                    longest = str;
                }
            }

            return longest;
        }

        // --------------------------------------------------

        void _buttonHandSwap_Click(object sender, EventArgs e)
        {
            // Reverse handedness
            GlobalItems.S.FlagRightHanded = !GlobalItems.S.FlagRightHanded;
            // Saving before Recreate matters because OnCreate in the new instance reads
            // FlagRightHanded to choose the landscape layout.
            GlobalItems.S.Save();

            // I'm going to use Recreate rather than killing and restarting,
            // because of how killing and restarting had to wait until a few
            // frames after this point.   Recreate is seemless.
            Recreate();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Everything below is skipped when OnCreate returned early, because the views were
            // never found.
            if (flagCreated)
            {
                _logoBanner.PauseAnimation();

                try
                {
                    // Stopping playback releases the video. StartVideo in OnResume sets the URI
                    // again.
                    _modeAnimation.StopPlayback();
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("UniversalBravodexActivity", "OnPause", ex, new List<string>{ "VideoView.StopPlayback() failed" });
                }


                try
                {
                    // The overlay is hidden on every pause, and OnResume decides again whether to
                    // show it.
                    _guideView.Visibility = ViewStates.Invisible;
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("UniversalBravodexActivity", "OnPause", ex, new List<string> { "_guideView.Visibility = Invisible: failed" });
                }


                // The pulse animator and keep-alive timer are only created in tutorial mode, so
                // they are only torn down then. The animator exists only if
                // PrepTutorialOverlayGuide ran with no results, so a failing Cancel is ignored.
                if (GlobalItems.FlagTutorialMode)
                {
                    try
                    {
                        flashyButtonAni.Cancel();
                    }
                    catch (Exception) { }

                    if (m_KeepAliveTimer != null)
                    {
                        m_KeepAliveTimer.Stop();
                        m_KeepAliveTimer.Dispose();
                        m_KeepAliveTimer = null;
                    }
                }

                // Persists settings changed while here, such as the tutorial flags that
                // UpdateGuide sets, on every pause.
                GlobalItems.S.Save();
                GlobalItems.FlagBackFromUniversal = true;
                
                // The BLE object is stopped, disposed and cleared only when no handler asked to
                // keep it. Any exception during teardown is ignored so the pause still completes.
                if (flagCloseBLE)
                {
                    try
                    {
                        if (GlobalItems.mBLE != null)
                        {
                            GlobalItems.mBLE.Stop();
                            GlobalItems.mBLE.Dispose();
                            GlobalItems.mBLE = null;
                        }
                    }
                    catch (Exception) { }
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Resets the saved-measurements return target to Main on each resume. Only the saved
            // button sets it to Universal, just before opening that screen.
            GlobalItems.eSavedMeasurementReturnTo = GlobalItems.MeasureUsingReturnTo.Main;

            if (flagCreated)
            {
                // I don't want to stick flagCloseBLE in OnStart or OnCreate, because it'll miss too many odd cases
                // And itdoesn't seem safe to leave in OnResume, because it leaks into the next screen.
                // A better solution was to mel it into the startmeasurement handler.  And since this was only left
                // set to TRUE by unsuccessful measuring attempts, just set it to false there.
                flagCloseBLE = true;

                try
                {
                    GlobalItems.CheckValidMeasureUsing();

                    // Resets the start button to plain blue, the colour the tutorial pulse
                    // animator starts from.
                    _buttonStartMeasurement.SetBackgroundColor(new Color(GetColor(Resource.Color.blue)));

                    // On the very first visit the flag is consumed and saved, and the BLE link is
                    // kept for this cycle.
                    if (GlobalItems.S.FlagFirstTime)
                    {
                        flagCloseBLE = false;
                        GlobalItems.S.FlagFirstTime = false;
                        GlobalItems.S.Save();
                    }

                    // Results are refreshed before the critique and flash checks, so AverageM and
                    // FlagAverageIsGood match the current list.
                    UpdateResultDisplay();

                    // After a measurement, the critique screen opens for the first result unless
                    // tutorial mode is on. The request flag is cleared either way, so it fires
                    // only once.
                    if (GlobalItems.FlagShowCritique &&
                        !GlobalItems.FlagTutorialMode &&
                        GlobalItems.Measurements.Count > 0)
                    {
                        GlobalItems.Critiques = GlobalItems.Measurements[0].CritiqueList;
                        StartActivity(typeof(CritiqueActivity));
                        flagCloseBLE = false;
                    }
                    GlobalItems.FlagShowCritique = false;

                    _buttonModeBack.SetImageDrawable(GetDrawable(UtilityClass.GetModeBackIconId(GlobalItems.BravodexMode)));

                    // When the mode-back tap is requested, a one-step guide points at that button
                    // and forces a tap. Otherwise the mode is recorded as used and the overlay is
                    // hidden.
                    if (GlobalItems.FlagModeBackTap)
                    {
                        _guideSteps = new List<GuideStepSetup>();
                        var gss       = new GuideStepSetup();
                        gss.Step       = 1000;
                        gss.ForceTap   = true;
                        gss.TapThrough = true;
                        _guideSteps.Add(gss);

                        FlagGuideActive = true;
                        _guideView.Visibility = ViewStates.Visible;
                        GuideStep = 0;
                        UpdateGuide();

                        GlobalItems.FlagModeBackTap = false;
                    }
                    else
                    {
                        GlobalItems.S.ModesUsed.MarkMode(GlobalItems.BravodexMode);
                        _guideView.Visibility = ViewStates.Invisible;
                    }

                    _logoBanner.RunAnimation(false);

                    // flashResult keeps the flag's value before it is cleared, so
                    // PrepTutorialOverlayGuide can still tell whether a measurement just arrived.
                    bool flashResult = GlobalItems.FlagFlashResult;
                    if (GlobalItems.FlagFlashResult)
                    {
                        GlobalItems.FlagFlashResult = false;
                        GlobalItems.S.FlagObjectOnly = false;

                        // The first result is completed and, if it is good, the mode's tutorial is
                        // marked done.
                        if (GlobalItems.Measurements.Count >= 1)
                        {
                            GlobalItems.Measurements[0].MeasurementCompleted(this);

                            if (GlobalItems.Measurements[0].IsGood())
                                GlobalItems.S.TutorialsCompleted.MarkMode(GlobalItems.BravodexMode);
                        }

                        try
                        {
                            // Phase 1 flashes the first result cell and the average frame together
                            // after 350 ms. This activity is the listener, so OnAnimationEnd
                            // starts phase 2.
                            ObjectAnimator ani1 = _resultCells[0].FlashPhase1();
                            ObjectAnimator ani2 = _avgFrame.FlashPhase1();

                            _flashPhase = 1;
                            _flashAni = new AnimatorSet();
                            _flashAni.PlayTogether(ani1, ani2);
                            _flashAni.AddListener(this);
                            _flashAni.StartDelay = 350;
                            _flashAni.Start();
                        }
                        catch (Exception ex)
                        {
                            BravodexAnalytics.HandleException("UniversalBravodexActivity", "OnResume", ex, new List<string> { "FlashAni Setup" });
                        }
                    }
                    // Runs on every resume because OnPause stopped playback.
                    StartVideo();

                    if (GlobalItems.FlagTutorialMode)
                    {
                        PrepTutorialOverlayGuide(flashResult);

                        // The turn popup is shown only while GlobalItems.FlagTutUserTurnPopup is
                        // false, and that flag is set right after. The popup cannot be cancelled,
                        // only confirmed with OK.
                        if (!GlobalItems.FlagTutUserTurnPopup)
                        {
                            var builder = new AlertDialog.Builder(this);
                            builder.SetTitle(Resource.String.Warning_Title);
                            builder.SetMessage(Resource.String.Warning_TutUserTurn);
                            builder.SetPositiveButton(Resource.String.OK, OnTutUserTurnPopup);
                            builder.SetCancelable(false);
                            builder.Create().Show();

                            GlobalItems.FlagTutUserTurnPopup = true;
                        }

                        // With a connected device, one keep-alive is sent now and then one every
                        // 10000 ms from the timer's thread-pool thread. If a request throws, the
                        // handler reports it and stops and releases the timer itself.
                        if (GlobalItems.mBLE != null &&
                            GlobalItems.mBLE.IsConnected())
                        {
                            GlobalItems.mBLE.RequestKeepAlive();
                            m_KeepAliveTimer = new System.Timers.Timer();
                            m_KeepAliveTimer.Interval = 10000;
                            m_KeepAliveTimer.Elapsed += (object sender, System.Timers.ElapsedEventArgs ea) => {
                                try
                                {
                                    GlobalItems.mBLE.RequestKeepAlive();
                                }
                                catch (Exception ex)
                                {
                                    BravodexAnalytics.HandleException("UniversalBravodexActivity", "m_KeepAliveTimer_Elapsed", ex);
                                    m_KeepAliveTimer.Stop();
                                    m_KeepAliveTimer.Dispose();
                                    m_KeepAliveTimer = null;
                                }
                            };
                            m_KeepAliveTimer.Start();
                        }
                    }
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("UniversalBravodexActivity", "OnResume", ex);
                }
            }
        }

        /// <summary>
        /// The popup's OK button needs no action beyond closing the dialog.
        /// </summary>
        void OnTutUserTurnPopup(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the tutorial guide from the current results and the GlobalItems.S flags of tips
        /// already shown. One or more results queue tips about the first result; two or more also
        /// queue average tips chosen by FlagAverageIsGood. No results make the start button pulse;
        /// otherwise the second-start tip may follow. Example: one bad result just measured, with
        /// nothing shown before, gives steps 1002, 1003 and 1010.
        /// </summary>
        void PrepTutorialOverlayGuide(bool flashResult)
        {
            _guideSteps = new List<GuideStepSetup>();

            if (GlobalItems.Measurements.Count >= 1)
            {
                // A good first result also marks the mode's tutorial as completed.
                if (GlobalItems.Measurements[0].IsGood())
                {
                    GlobalItems.S.TutorialsCompleted.MarkMode(GlobalItems.BravodexMode);

                    if (!GlobalItems.S.FlagTutResultWhite)
                        _guideSteps.Add(new GuideStepSetup() { Step = 1001, ForceTap = false, TapThrough = false });
                }
                else
                {
                    // The info tip only appears right after a measurement. Its ForceTap is the
                    // negation of FlagTutResultYellow, so it forces a tap only until it has been
                    // shown once.
                    if (flashResult)
                        _guideSteps.Add(new GuideStepSetup() { Step = 1002, ForceTap = !GlobalItems.S.FlagTutResultYellow, TapThrough = true });
                    if (!GlobalItems.S.FlagTutResultClear)
                        _guideSteps.Add(new GuideStepSetup() { Step = 1003, ForceTap = true, TapThrough = true });
                }
            }

            if (GlobalItems.Measurements.Count >= 2)
            {
                if (FlagAverageIsGood)
                {
                    if (!GlobalItems.S.FlagTutAvgWhite)
                        _guideSteps.Add(new GuideStepSetup() { Step = 1004, ForceTap = false, TapThrough = false });
                    if (!GlobalItems.S.FlagTutSave1)
                        _guideSteps.Add(new GuideStepSetup() { Step = 1005, ForceTap = true, TapThrough = true });
                    if (!GlobalItems.S.FlagTutAvgClear)
                        _guideSteps.Add(new GuideStepSetup() { Step = 1006, ForceTap = true, TapThrough = true });
                }
                else
                {
                    if (!GlobalItems.S.FlagTutAvgYellow)
                        _guideSteps.Add(new GuideStepSetup() { Step = 1007, ForceTap = false, TapThrough = false });
                    if (!GlobalItems.S.FlagTutAvgInfo)
                        _guideSteps.Add(new GuideStepSetup() { Step = 1008, ForceTap = true, TapThrough = true });
                }
            }

            if (GlobalItems.Measurements.Count == 0)
            {
                // OfObject with ArgbEvaluator animates backgroundColor from blue to red in 500 ms
                // and back, repeating forever until cancelled.
                flashyButtonAni = ObjectAnimator.OfObject(_buttonStartMeasurement, "backgroundColor", new ArgbEvaluator(), new Java.Lang.Object[] { GetColor(Resource.Color.blue), GetColor(Resource.Color.red) });
                flashyButtonAni.SetDuration(500);
                flashyButtonAni.RepeatCount = ValueAnimator.Infinite;
                flashyButtonAni.RepeatMode = ValueAnimatorRepeatMode.Reverse;
                flashyButtonAni.Start();

                // The forced start step is added at most once per instance, and only while
                // FlagTutStartM1 says it has never been shown.
                if (FlagForceFirstTimeOnly)
                {
                    if (!GlobalItems.S.FlagTutStartM1)
                    {
                        FlagForceFirstTimeOnly = false;
                        _guideSteps.Add(new GuideStepSetup() { Step = 2, ForceTap = true, TapThrough = true });
                    }
                }
            }
            else
                if (!GlobalItems.S.FlagTutStartM2)
                    _guideSteps.Add(new GuideStepSetup() { Step = 1010, ForceTap = false, TapThrough = true });

            // The overlay appears and orientation locks only when at least one step was queued; an
            // empty list changes neither.
            if (_guideSteps.Count > 0)
            {
                FlagGuideActive = true;
                RequestedOrientation = ScreenOrientation.Locked;

                _guideView.Visibility = ViewStates.Visible;
                GuideStep = 0;
                UpdateGuide();
            }
        }

        /// <summary>
        /// Builds the text for tutorial step 1002 from the first measurement's critiques. It opens
        /// with a bad or good line depending on whether any critique exists, then adds bullet lines
        /// for warning code 710, for codes 720 to 722, and for a step or movement time at or above
        /// the limit. A null CritiqueList counts as empty, and each line ends with CR LF.
        /// </summary>
        string PrepTutmeasurementFeedback()
        {
            string str = "";
            List<MeasurementCritique> mcs = GlobalItems.Measurements[0].CritiqueList;
            if (mcs == null)
                mcs = new List<MeasurementCritique>();

            if (mcs.Count > 0)
            {
                string str2 = GetString(Resource.String.bravodexlib_Tut_m1_resultBad);
                str2 += "\r\n";
                str += str2;
            }
            else
            {
                string str2 = GetString(Resource.String.bravodexlib_Tut_m1_resultGood);
                str2 += "\r\n";
                str += str2;
            }

            // Auto - Hold Steady

            bool flagMoveNot = true;
            // Both scan flags start true and turn false when a matching critique is found, so
            // their bullet is added on a match.
            foreach (MeasurementCritique mc in mcs)
            {
                if (mc.WarningCode == 710)
                { flagMoveNot = false; break; }
            }
            if (!flagMoveNot)
            {
                string str2 = "• " + GetString(Resource.String.bravodexlib_Tut_m1_resultBad_hold);
                str2 += ". ";
                str2 += GetString(Resource.String.bravodexlib_Tut_m1_resultBad_auto);
                str2 += "\r\n";
                str += str2;
            }

            // Poor Measurement - Adjust

            bool flagPoorMeasurement = true;
            foreach (MeasurementCritique mc in mcs)
            {
                if (mc.WarningCode >= 720 &&
                    mc.WarningCode <= 722)
                { flagPoorMeasurement = false; break; }
            }
            if (!flagPoorMeasurement)
            {
                string str2 = "• " + GetString(Resource.String.bravodexlib_Tut_m1_resultBad_poor);
                str2 += ". ";
                str2 += "\r\n";
                str += str2;

            }

            // MultiStep and MovementTime

            if (GlobalItems.Measurements[0].IsMultiStep())
            {
                // The limit is 8 with BLE and 4 with the phone, and the same digit replaces %1 in
                // the text. Example: a phone movement time of 5 passes 5 >= 4 and adds the bullet
                // naming 4, while the same 5 with BLE is below 8 and adds nothing.
                if (GlobalItems.Measurements[0].Result.MaxStepTime >= (GlobalItems.S.FlagUseBLE ? 8 : 4))
                {
                    string str2 = "• " + GetString(Resource.String.bravodexlib_Tut_m1_resultBad_stepTime).Replace("%1", GlobalItems.S.FlagUseBLE ? "8" : "4");
                    str2 += " " + GetString(Resource.String.bravodexlib_Tut_m1_resultBad_stepAdjust) + "\r\n";
                    str += str2;
                }
            }
            else
            {
                if (GlobalItems.Measurements[0].Result.MovementTime >= (GlobalItems.S.FlagUseBLE ? 8 : 4))
                {
                    string str2 = "• " + GetString(Resource.String.bravodexlib_Tut_m1_resultBad_moveTime).Replace("%1", GlobalItems.S.FlagUseBLE ? "8" : "4");
                    str2 += " " + GetString(Resource.String.bravodexlib_Tut_m1_resultBad_adjust) + "\r\n";
                    str += str2;
                }
            }

            return str;
        }

        /// <summary>
        /// Picks the mode's raw video from one of two tables, BLE or phone. Modes missing from the
        /// chosen table get 0 and the video view is hidden. Because this activity is the completion
        /// listener, OnCompletion restarts the video, so it loops.
        /// </summary>
        void StartVideo()
        {
            _modeAnimation.SetOnCompletionListener(this);
            int animResId = 0;

            if (GlobalItems.S.FlagUseBLE)
            {
                switch (GlobalItems.BravodexMode)
                {
                    case BravodexModes.Distance_HumanEyeHeight:
                        // With BLE, human-eye-height mode chooses between two videos depending on
                        // FlagObjPoint2Point.
                        if (GlobalItems.S.FlagObjPoint2Point)
                            animResId = Resource.Raw.Mode_Distance_HumanEyeHeight_Phone2;
                        else
                            animResId = Resource.Raw.Mode_Distance_HumanEyeHeight_Phone3;
                        break;
                    case BravodexModes.Area_Wallpaper:
                        animResId = Resource.Raw.Mode_Area_Wallpaper_V2;
                        break;
                    case BravodexModes.Object_Pitch_Sample:
                        animResId = Resource.Raw.Mode_Object_Pitch_Simple;
                        break;
                    case BravodexModes.Area_Archaeology:
                        animResId = Resource.Raw.Mode_Area_Archaeology_Sample;
                        break;
                    case BravodexModes.Area_dBExposure:
                        animResId = Resource.Raw.Mode_Area_dBExposure_Simple;
                        break;
                    case BravodexModes.Area_SoundLevel:
                        animResId = Resource.Raw.Mode_Area_SoundLevel_Simple;
                        break;
                    case BravodexModes.Distance_Slope:
                        animResId = Resource.Raw.Mode_Distance_Slope_Phone;
                        break;
                    case BravodexModes.Object_MetalDetecting:
                        animResId = Resource.Raw.Mode_Object_MetalDetecting_V2;
                        break;
                    case BravodexModes.Object_Manhole:
                        animResId = Resource.Raw.Mode_Distance_Manhole_Phone;
                        break;
                    case BravodexModes.Slope_SubSurfaceDrain:
                        animResId = Resource.Raw.Mode_Slope_SubSurfaceDrain_Phone;
                        break;
                    case BravodexModes.Distance_ShadowRatios:
                        animResId = Resource.Raw.Mode_Distance_ShadowRatios_30;
                        break;
                    case BravodexModes.Slope_Downhill:
                        animResId = Resource.Raw.Mode_Slope_Downhill_Phone;
                        break;
                    case BravodexModes.GolfSlope:
                        animResId = Resource.Raw.Mode_GolfSlope_Sample;
                        break;
                    case BravodexModes.Area_Perimeter:
                        animResId = Resource.Raw.Mode_Area_Perimeter;
                        break;
                    default:
                        animResId = 0;
                        break;
                }
            }
            else
            {
                switch (GlobalItems.BravodexMode)
                {
                    case BravodexModes.Distance_HumanEyeHeight:
                        animResId = Resource.Raw.Mode_Distance_HumanEyeHeight_Phone;
                        break;
                    case BravodexModes.Area_Wallpaper:
                        animResId = Resource.Raw.Mode_Area_Wallpaper;
                        break;
                    case BravodexModes.Object_MetalDetecting:
                        animResId = Resource.Raw.Mode_Object_MetalDetecting;
                        break;
                    case BravodexModes.Area_dBExposure:
                        animResId = Resource.Raw.Mode_Area_dBExposure_Sample;
                        break;
                    case BravodexModes.Area_SoundLevel:
                        animResId = Resource.Raw.Mode_Area_SoundLevel_Sample;
                        break;

                    default:
                        animResId = 0;
                        break;
                }
            }

            if (animResId != 0)
            {
                // An android.resource URI with the package name and numeric id addresses the raw
                // resource inside this app.
                Android.Net.Uri uri = Android.Net.Uri.Parse("android.resource://" + Application.PackageName + "/" + animResId.ToString());
                _modeAnimation.SetVideoURI(uri);
                _modeAnimation.Start();
            }
            else
                _modeAnimation.Visibility = ViewStates.Invisible;
        }

        // -------------------------------------------------------
        // Animator.IAnimatorListener
        public void OnAnimationCancel(Animator animation)
        {
            // Do nothing
        }

        public void OnAnimationEnd(Animator animation)
        {
            try
            {
                // One listener ends both phases. After phase 1 it starts phase 2 on the same two
                // views with a 500 ms delay; after phase 2 it disposes the set and clears the
                // field. Exceptions are reported instead of escaping the callback.
                if (_flashPhase == 1)
                {
                    _flashPhase = 2;
                    ObjectAnimator ani1 = _resultCells[0].FlashPhase2();
                    ObjectAnimator ani2 = _avgFrame.FlashPhase2();
                    _flashAni = new AnimatorSet();
                    _flashAni.PlayTogether(ani1, ani2);
                    _flashAni.AddListener(this);
                    _flashAni.StartDelay = 500;
                    _flashAni.Start();
                }
                else {
                    _flashAni.Dispose();
                    _flashAni = null;
                }
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException("UniversalBravodexActivity", "OnAnimationEnd", ex);
            }
        }

        public void OnAnimationRepeat(Animator animation)
        {
            // Do nothing
        }

        public void OnAnimationStart(Animator animation)
        {
            // Do nothing
        }

        // -------------------------------------------------------
        // MediaPlayer.IOnCompletionListener

        public void OnCompletion(MediaPlayer mp)
        {
            // Restarting on completion makes the mode video loop.
            _modeAnimation.Start();
        }

        void _buttonStartMeasurement_Click(object sender, EventArgs e)
        {
            // Cleared first, so leaving for the measuring or device screens does not tear down the
            // BLE link in OnPause.
            flagCloseBLE = false;

            // An open guide is closed at once through the fade branch, which also restores any
            // real results.
            if (FlagGuideActive)
                UpdateGuide(200);

            // When the phone is the selected source but not allowed, a dialog offers two choices:
            // return to the main screen, or pick another source in ActivityMeasureUsing. No
            // measurement starts.
            if (!GlobalItems.AllowPhone &&
                 GlobalItems.S.FlagUsePhone)
            {
                var builder = new AlertDialog.Builder(this);
                builder.SetTitle(Resource.String.bravodex_warning_newDeviceTitle);
                builder.SetMessage(Resource.String.bravodex_warning_newDeviceDesc);

                builder.SetNegativeButton(Resource.String.bravodex_warning_newDeviceCancel, (object s, DialogClickEventArgs ea) => {
                    if (GlobalItems.MainActivityShown)
                        Finish();
                    else
                    {
                        Intent i = new Intent(this, typeof(MainActivity));
                        i.AddFlags(ActivityFlags.ClearTop);
                        StartActivity(i);
                    }
                });
                builder.SetPositiveButton(Resource.String.bravodex_warning_newDeviceContinue, (object s, DialogClickEventArgs ea) => {
                    GlobalItems.eMeasureUsingReturnTo = GlobalItems.MeasureUsingReturnTo.Universal;
                    StartActivity(typeof(ActivityMeasureUsing));
                });
                builder.Create().Show();
                return;
            }

            // The video is paused before leaving rather than stopped.
            _modeAnimation.Pause();

            // Points of interest from an earlier measurement are cleared before a new one.
            GlobalItems.listPoI.Clear();

            GlobalItems.UnitsCheckHighPrecisionAllowed();

            // Phone calibration is checked first. Any selected sensor source goes to
            // MeasuringActivity with the start sound; with neither source set, the user is sent to
            // choose one, with Universal as the return target.
            if (GlobalItems.S.FlagUsePhone)
                ValidateCalData();

            if (GlobalItems.S.FlagUsePhone ||
                GlobalItems.S.FlagUseBLE)
            {
                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxStartMeasure);
                StartActivity(typeof(MeasuringActivity));
            }
            else
            {
                GlobalItems.eMeasureUsingReturnTo = GlobalItems.MeasureUsingReturnTo.Universal;
                StartActivity(typeof(ActivityMeasureUsing));
            }
        }

        /// <summary>
        /// Handles the two buttons inside a result cell, told apart by ea.Type. Type 0 removes the
        /// measurement at ea.Index and refreshes, and rebuilds the tutorial guide in tutorial mode.
        /// Type 1 opens the critique screen for that measurement. An index past the end of the list
        /// throws inside the try and is reported.
        /// </summary>
        void ResultCellClicked(object sender, ResultCellEventArgs ea)
        {
            if (FlagGuideActive)
                UpdateGuide(200);

            if (ea.Type == 0)
            {
                // X
                try
                {
                    GlobalItems.Measurements.RemoveAt(ea.Index);
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                    UpdateResultDisplay();

                    if (GlobalItems.FlagTutorialMode)
                        PrepTutorialOverlayGuide(false);
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("UniversalBravodexActivity", "ResultCellClicked", ex);
                }
            }
            else if (ea.Type == 1)
            {
                // !
                flagCloseBLE = false;
                // Cleared so the BLE link survives the visit to the critique screen.
                try
                {
                    GlobalItems.Critiques = GlobalItems.Measurements[ea.Index].CritiqueList;

                    // Release the animation, and restore it when we come back
                    _modeAnimation.StopPlayback();
                    StartActivity(typeof(CritiqueActivity));
                }
                catch (Exception ex)
                {
                    // The report carries the index and the list size, which show an out-of-range
                    // click.
                    List<string> add_on = new List<string>();
                    add_on.Add("ea.Index: " + ea.Index.ToString());
                    add_on.Add("NumMeasurements: " + GlobalItems.Measurements.Count.ToString());
                    BravodexAnalytics.HandleException("UniversalBravodexActivity", "ResultCellClicked", ex, add_on);
                }
            }
        }

        /// <summary>
        /// Opens the critique screen with one critique built here for the average. When any shown
        /// measurement has a warning it uses code 24 with the WarningGood text; otherwise it uses
        /// code 21 with the WarningBad text.
        /// </summary>
        void _buttonAvgWarn_Click(object sender, EventArgs e)
        {
            flagCloseBLE = false;

            if (FlagGuideActive)
                UpdateGuide(200);

            List<MeasurementCritique> l = new List<MeasurementCritique>();
            if (FlagWarnings)
            {
                l.Add(new MeasurementCritique {
                    Title = GetString(Resource.String.critique_Custom_Warning_Title),
                    WarningCode = 24,
                    WarningText = GetString(Resource.String.critique_Custom_WarningGood_Text),
                    ImageList = new List<MeasurementCritiqueImage>() });
            }
            else
            {
                l.Add(new MeasurementCritique {
                    Title = GetString(Resource.String.critique_Custom_Warning_Title),
                    WarningCode = 21,
                    WarningText = GetString(Resource.String.critique_Custom_WarningBad_Text),
                    ImageList = new List<MeasurementCritiqueImage>() });
            }
            GlobalItems.Critiques = l;
            _modeAnimation.StopPlayback();
            StartActivity(typeof(CritiqueActivity));
        }

        void _buttonAvgSaved_Click(object sender, EventArgs e)
        {
            if (FlagGuideActive)
                UpdateGuide(200);

            // Records Universal as the saved-measurements return target before opening that
            // screen. OnResume resets it to Main.
            GlobalItems.eSavedMeasurementReturnTo = GlobalItems.MeasureUsingReturnTo.Universal;
            StartActivity(typeof(ActivitySavedMeasurements));
        }

        void _buttonAvgSave_Click(object sender, EventArgs e)
        {
            // With no measurements nothing happens. If the average lacks its individual
            // measurements, the clear sound plays and nothing is saved.
            if (GlobalItems.Measurements.Count > 0)
            {
                if (GlobalItems.AverageM == null ||
                    GlobalItems.AverageM.IndiMeasurements == null)
                {
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                    return;
                }

                SavedMeasurementFull save_data = new SavedMeasurementFull();
                // Fields are copied from GlobalItems.AverageM, which UpdateAverage keeps in step
                // with the list. The guide is closed only once saving will go ahead.
                save_data.DateTime = GlobalItems.AverageM.DateTime;
                save_data.Mode = GlobalItems.AverageM.Mode.ToString();
                save_data.Warnings = GlobalItems.AverageM.FlagWarning;
                save_data.ValueString = GlobalItems.AverageM.GetText(false).ToString();
                save_data.Data = GlobalItems.AverageM.Export();

                if (FlagGuideActive)
                    UpdateGuide(200);

                ActivitySavedMeasurements.SaveEditMeasurement(this, save_data, false, GlobalItems.AverageM);
            }
        }

        void _buttonAvgClear_Click(object sender, EventArgs e)
        {
            if (FlagGuideActive)
                UpdateGuide(200);

            // Empties the list through GlobalItems.ClearMeasurements, then refreshes the cells and
            // average before the sound and the tutorial rebuild.
            GlobalItems.ClearMeasurements();
            UpdateResultDisplay();
            FlagHasClearedAverage = true;

            GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);

            if (GlobalItems.FlagTutorialMode)
                PrepTutorialOverlayGuide(false);
        }

        void UpdateResultDisplay()
        {
            // Fills one cell per measurement in list order and blanks the rest; for example, three
            // results fill cells 0 to 2 and set cells 3 and 4 to null. The list must hold at most
            // five entries, one per cell. CorrectObjP2P runs on each measurement before it is
            // shown. UpdateAverage follows, so the average matches the cells.
            int ii = 0;
            FlagWarnings = false;
            foreach (Measurement m in GlobalItems.Measurements)
            {
                m.CorrectObjP2P(this);
                _resultCells[ii++].SetMeasurement(m);
                FlagWarnings |= m.FlagWarning;
            }
            while (ii < 5)
                _resultCells[ii++].SetMeasurement(null);

            UpdateAverage();
        }

        void UpdateAverage()
        {
            // Average is computed and shown even for an empty list. The label shows the count,
            // e.g. "<label> ~ 3", or " ~ •" when the list is empty, and GlobalItems.AverageM is
            // null only in that case.
            Measurement avg = Measurement.Average(GlobalItems.Measurements);
            if (GlobalItems.Measurements.Count > 0)
            {
                _textViewAvgLabel.Text = GetString(Resource.String.Average_label) + " ~ " + GlobalItems.Measurements.Count.ToString();
                GlobalItems.AverageM = avg;
            }
            else
            {
                _textViewAvgLabel.Text = GetString(Resource.String.Average_label) + " ~ •";
                GlobalItems.AverageM = null;
            }

            _textViewAvgResult.TextFormatted = avg.GetText(true);

            // A bad average turns the text yellow and shows the warning button. The global good
            // and bad flags are only set here, never cleared, and only once at least two results
            // exist.
            FlagAverageIsGood = !avg.FlagBadAverage;
            if (FlagAverageIsGood)
            {
                _textViewAvgResult.SetTextColor(Color.White);
                _buttonAvgWarn.Visibility = ViewStates.Invisible;
                if (GlobalItems.Measurements.Count >= 2)
                    GlobalItems.FlagGoodAverage = true;
            }
            else
            {
                _textViewAvgResult.SetTextColor(Color.Yellow);
                _buttonAvgWarn.Visibility = ViewStates.Visible;
                if (GlobalItems.Measurements.Count >= 2)
                    GlobalItems.FlagBadAverage = true;
            }
        }

        void SetAvgButtonSizes()
        {
            // Sizes the clear, save and warning buttons to a square of GlobalItems.ButtonSize dp
            // converted with the display density. The saved button keeps its layout size.
            float density = Resources.DisplayMetrics.Density;
            (_buttonAvgClear.LayoutParameters as LinearLayout.LayoutParams).Height = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize, density);
            (_buttonAvgClear.LayoutParameters as LinearLayout.LayoutParams).Width = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize, density);

            (_buttonAvgSave.LayoutParameters as LinearLayout.LayoutParams).Height = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize, density);
            (_buttonAvgSave.LayoutParameters as LinearLayout.LayoutParams).Width = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize, density);

            (_buttonAvgWarn.LayoutParameters as LinearLayout.LayoutParams).Height = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize, density);
            (_buttonAvgWarn.LayoutParameters as LinearLayout.LayoutParams).Width = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize, density);

        }

        void ValidateCalData()
        {
            // Sums each of the three columns of the first nine calibration values, read as rows of
            // three (index i*3 + column), for both the accelerometer and gyro arrays.
            double totXAccel = 0;
            double totYAccel = 0;
            double totZAccel = 0;
            double totXGyro = 0;
            double totYGyro = 0;
            double totZGyro = 0;
            for (int i = 0; i < 3; i++)
            {
                totXAccel += GlobalItems.S.CalAccel[i * 3 + 0];
                totYAccel += GlobalItems.S.CalAccel[i * 3 + 1];
                totZAccel += GlobalItems.S.CalAccel[i * 3 + 2];
                totXGyro += GlobalItems.S.CalGyro[i * 3 + 0];
                totYGyro += GlobalItems.S.CalGyro[i * 3 + 1];
                totZGyro += GlobalItems.S.CalGyro[i * 3 + 2];
            }

            // If any column sum lies within 0.2 of zero, both arrays get the twelve-value default,
            // whose first nine values form a 3×3 identity followed by three zeros. An identity
            // calibration sums to 1 in every column and is kept; a calibration with a zero column
            // is replaced.
            if (System.Math.Abs(totXAccel) < 0.2 ||
                System.Math.Abs(totYAccel) < 0.2 ||
                System.Math.Abs(totZAccel) < 0.2 ||
                System.Math.Abs(totXGyro) < 0.2 ||
                System.Math.Abs(totYGyro) < 0.2 ||
                System.Math.Abs(totZGyro) < 0.2)
            {
                double[] tddNoChange = { 1, 0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0 };
                GlobalItems.S.CalAccel = GlobalItems.S.CalGyro = tddNoChange;
            }
        }

        // --------------------------------------------------
        AlertDialog m_HelpDialog;
        public void DoHelp(int option)
        {
            // Option 0 starts the tutorial, 1 the demo guide, 2 the send-data screen, and 3 a view
            // intent for the URI in help_link_youtube. Any other value only closes the dialog,
            // which every option then does.
            if (option == 0)
                // Tutorial
                UtilityClass.StartTutorial(this, GlobalItems.BravodexMode, false);
            else if (option == 1)
                // Overlay Guide
                StartOverlayGuide(this, null);
            else if (option == 2)
                // Send Data
                StartActivity(typeof(SendDataMenuActivity));
            else if (option == 3)
            {
                // Youtube Channel
                var uri = Android.Net.Uri.Parse(GetString(Resource.String.help_link_youtube));
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }

            // Cancelling a missing dialog throws here, and the failure is reported rather than
            // rethrown.
            try
            {
                m_HelpDialog.Cancel();
                m_HelpDialog = null;
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException("UniversalBravodexActivity", "DoHelp", ex);
            }
        }

        public void OnHelpCancel(object sender, DialogClickEventArgs e)
        {
            // Do Nothing
        }

        void SetupForLandscape()
        {
            // Sizes the landscape layout from GlobalItems dimensions in dp. The hand-swap button
            // is ButtonSize square, and the mode-back button adds a 30% border on each side.
            float density = Resources.DisplayMetrics.Density;

            int buttonSize = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize, density);
            (_buttonHandSwap.LayoutParameters as RelativeLayout.LayoutParams).Width = buttonSize;
            (_buttonHandSwap.LayoutParameters as RelativeLayout.LayoutParams).Height = buttonSize;
            int border = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize * 0.3f, density);
            (_buttonModeBack.LayoutParameters as RelativeLayout.LayoutParams).Width = buttonSize + 2 * border;
            (_buttonModeBack.LayoutParameters as RelativeLayout.LayoutParams).Height = buttonSize + 2 * border;

            // Three equal spacers share what is left. Example: WidthDP 411, ButtonSize 80 and 40
            // dp cells give a 206 dp table and (411 - 80 - 206 - 12) / 3 ≈ 37.7 dp per spacer.
            float resultTableHeight = _resultCells[0].GetHeightNeededDP() * 5 + 6;     // Height of a result cell * 5 rows + 6 of spacer
            (_frameResultsTable.LayoutParameters as RelativeLayout.LayoutParams).Height = UtilityClass.ConvertDpToPixels(resultTableHeight, density);

            float itemSize = GlobalItems.WidthDP;   // Displays Width becomes Height
            itemSize = itemSize - GlobalItems.ButtonSize;       // Subtract Button Diameter
            itemSize = itemSize - resultTableHeight;  // Subtracting Result Table's Height
            itemSize = itemSize - 12;               // 6dp on top & bottom, to space things above results and below the button
            itemSize = itemSize / 3;                // 3 equal spaces - at top, between result and video, and bottom

            (FindViewById<Space>(Resource.Id.Space1).LayoutParameters as RelativeLayout.LayoutParams).Height = UtilityClass.ConvertDpToPixels(itemSize, density);
            (FindViewById<Space>(Resource.Id.Space2).LayoutParameters as RelativeLayout.LayoutParams).Height = UtilityClass.ConvertDpToPixels(itemSize, density);
            (FindViewById<Space>(Resource.Id.Space3).LayoutParameters as RelativeLayout.LayoutParams).Height = UtilityClass.ConvertDpToPixels(itemSize, density);

            itemSize = GlobalItems.WidthDP;       // Displays Width becomes Height
            // The average frame and the video frame split the rest equally. With HeightDP 731 as
            // well, (731 - 80 - 20) × 0.14 ≈ 88.3, so (411 - 88.3 - 6 - 16) / 2 ≈ 150.3 dp each.
            itemSize = itemSize - (GlobalItems.HeightDP - GlobalItems.ButtonSize - 20) * 0.14f;       // Subtract 14% of my display height (I'm assuming the display will want more than 16:9)
            itemSize = itemSize - 6;                // 3dp on top & bottom - Space between avg and video
            itemSize = itemSize - 16;               // 3dp on each border times 2 borders times 2 frames
            itemSize = itemSize / 2;

            (_frameAvgResult.LayoutParameters as RelativeLayout.LayoutParams).Height = UtilityClass.ConvertDpToPixels(itemSize, density);
            RelativeLayout.LayoutParams p = (_frameVideo.LayoutParameters as RelativeLayout.LayoutParams);
            p.Height = UtilityClass.ConvertDpToPixels(itemSize, density);
            _frameVideo.LayoutParameters = p;

            // The video keeps its aspect: if the available width is wider than
            // the video's ratio, size it to the frame height, otherwise let it fill the width

            float tall = ((GlobalItems.HeightDP - UtilityClass.ConvertPixelsToDp(_buttonHandSwap.LayoutParameters.Width, Resources.DisplayMetrics)) / 2 -
                          UtilityClass.ConvertPixelsToDp(p.LeftMargin + p.RightMargin, Resources.DisplayMetrics)) / itemSize;

            // ratio is the video's width to height, 80 / 32.5 ≈ 2.46. In the example, tall is (731
            // - 80) / 2 = 325.5 with no margins, divided by 150.3, about 2.17. That is not above
            // 2.46, so the video fills the width and wraps its height.
            float ratio = 80.0f / 32.5f;
            FrameLayout.LayoutParams p2 = (_modeAnimation.LayoutParameters as FrameLayout.LayoutParams);
            if (tall > ratio)
            {
                // Too wide - use the height
                p2.Height = UtilityClass.ConvertDpToPixels(itemSize, density);
                p2.Width = UtilityClass.ConvertDpToPixels(itemSize * ratio, density);
            }
            else
            {
                p2.Width = -1;  // Match_Parent
                p2.Height = -2; // Wrap Content 
            }
            _modeAnimation.LayoutParameters = p2;
        }

        void SetupForPortrait()
        {
            // Sizes the portrait layout. The result table is five cells plus 6 dp, and the
            // leftover height is split 0.7 to 1.0 between the average frame and the video frame.
            float density = Resources.DisplayMetrics.Density;

            // Width of Bravodex button added to twice the border - makes circle of bravodex button bigger than its backgroud hex
            int buttonSize = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize, density);
            int border = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize * 0.3f, density);
            (_buttonModeBack.LayoutParameters as RelativeLayout.LayoutParams).Width = buttonSize + 2 * border;
            (_buttonModeBack.LayoutParameters as RelativeLayout.LayoutParams).Height = buttonSize + 2 * border;

            float resultTableHeight = _resultCells[0].GetHeightNeededDP() * 5 + 6;     // Height of a result cell * 5 rows + 6 of spacer
            (_frameResultsTable.LayoutParameters as RelativeLayout.LayoutParams).Height = UtilityClass.ConvertDpToPixels(resultTableHeight, density);


            // ---------------------------
            // Calculate remaining heights
            // Part 1 (70%) is the Avg Measurement bar  
            // Part 2 (100%) is the video view

            float itemSize = GlobalItems.HeightDP;
            // Example: HeightDP 731, WidthDP 411, ButtonSize 80 and 40 dp cells give 731 - 57.54 -
            // 6 - 112 - 206 - 28 = 321.46. Dividing by 1.7 gives about 189.1, so the average frame
            // gets about 132.4 dp and the video frame about 189.1 dp.
            itemSize -= GlobalItems.WidthDP * 0.14f;       // Subtract 14% of the display width
            itemSize -= 6;                          // 3dp on top and border both rows
            itemSize -= GlobalItems.ButtonSize * 1.4f;    // The extra bit around the central bravodex button (backing it)
            itemSize -= resultTableHeight;          // Height of the result results in dp
            itemSize -= 28;                         // The space between the two rows - (3dp on top & bottom of each frame, and 3dp + 8dp + 3dp sapce between the rows)

            // Now we divide it by all parts
            float part1 = 0.7f;
            float part2 = 1.0f;
            itemSize /= (part1 + part2);

            (_frameAvgResult.LayoutParameters as RelativeLayout.LayoutParams).Height = UtilityClass.ConvertDpToPixels(itemSize * part1, density);
            RelativeLayout.LayoutParams p = (_frameVideo.LayoutParameters as RelativeLayout.LayoutParams);
            p.Height = UtilityClass.ConvertDpToPixels(itemSize * part2, density);
            _frameVideo.LayoutParameters = p;

            // The video keeps its aspect: if the available width is wider than
            // the video's ratio, size it to the frame height, otherwise let it fill the width

            float newItemSize = itemSize * part2; // height to be adjusted
            // Compares the frame's width less its margins to its height. In the example, 411 /
            // 189.1 ≈ 2.17 is below the 2.46 video ratio, so the video fills the width. Only a
            // wider frame pins the height and derives the width as height × ratio.
            float tall = (GlobalItems.WidthDP - UtilityClass.ConvertPixelsToDp(p.LeftMargin + p.RightMargin, Resources.DisplayMetrics)) / (float)newItemSize;
            float ratio = 80.0f / 32.5f;
                                               
            FrameLayout.LayoutParams p2 = (_modeAnimation.LayoutParameters as FrameLayout.LayoutParams);
            if (tall > ratio)
            {
                // Too wide - use the height
                p2.Height = UtilityClass.ConvertDpToPixels(newItemSize, density);
                p2.Width = UtilityClass.ConvertDpToPixels(newItemSize * ratio, density);
            }
            else
            {
                p2.Width = -1;  // Match_Parent
                p2.Height = -2; // Wrap Content 
            }
            _modeAnimation.LayoutParameters = p2;
        }
    }
}
