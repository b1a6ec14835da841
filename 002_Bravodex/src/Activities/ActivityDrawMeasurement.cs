/*
 * Runs the screen that starts and finishes a point measurement, draws the points as a path on a
 * SkiaSharp canvas, and exports the result as DXF, CSV, PNG or PDF. State lives in a view model
 * shared through GlobalItems.vmDM: OnResume subscribes to its events, and OnPause unsubscribes and
 * resets it unless keepVMDM was set before another activity opened. Model events reach the UI
 * thread and end in UpdateUI_Setup, UpdateResult or a redraw. Touch gestures build temporary pan,
 * rotate and zoom values that drawing applies over a committed matrix, and these are folded into
 * that matrix on release. Each draw refills PointTapLocs, and taps are matched against it to
 * select a point or leg.
 */
using Android.App;
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using IxMilia.Dxf.Entities;
using Java.IO;
using Bravodex.Classes;
using Bravodex.Model;
using Bravodex.Views;
using SyraVel;
using Newtonsoft.Json.Linq;
using PhoneAppWebService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using SkiaSharp.Views.Android;
using static SyraVel.BravodexProjection2D;

namespace Bravodex.Activities
{
    /// <summary>
    /// One activity serves both orientations; OnCreate picks the portrait or landscape layout once
    /// from the display rotation, so both layouts must contain every view id looked up below.
    /// </summary>
    [Activity(Label = "ActivityDrawMeasurement")]
    public class ActivityDrawMeasurement : AppCompatActivity
    {
        /// <summary>
        /// Drawing surface. Its PaintSurface, Touch and LayoutChange events are wired in OnCreate,
        /// and every redraw in this class goes through Invalidate on it.
        /// </summary>
        SKCanvasView skiaCanvas;
        private LogoBannerView _logoBanner;
        /// <summary>
        /// A single button starts a measurement when idle and finishes it while measuring;
        /// UpdateUI_Setup switches its text, colour and visibility between the two roles.
        /// </summary>
        private Bravodex.Views.RoundedButton buttonBravodex;
        /// <summary>
        /// Back button. It is hidden while a measurement runs, and its icon depends on
        /// GlobalItems.BravodexMode.
        /// </summary>
        private ImageButton _buttonModeBack;

        /// <summary>
        /// Row holding the export, save, MMO, saved-measurement and projection buttons. It is
        /// hidden while measuring, so only the start/finish button and the timer bar remain.
        /// </summary>
        private LinearLayout llBottomButtons;
        private ImageButton buttonExport;
        private ImageButton buttonMMO;
        private ImageButton buttonSaveNew;
        private ImageButton buttonSavedMeasurements;
        private ImageButton buttonWarnings;
        private ImageButton buttonPlanView;
        private ImageButton buttonBestFit;
        private ImageButton buttonFree3D;
        private TextView _textResult;
        private TextView _textInstruction;
        /// <summary>
        /// Frame around the timer bar, shown only while measuring. In portrait its height is set
        /// from the screen height in SetupForPortrait.
        /// </summary>
        private FrameLayout _fl_Timer;
        private ImageView _iv_TB_Foreground;
        /// <summary>
        /// Clip drawable of the timer bar foreground. Its level comes from vmDM.TimerBarClipLevel;
        /// on the standard ClipDrawable scale of 0 to 10000, level 0 shows none of the bar.
        /// </summary>
        private ClipDrawable _TB_Clip;

        private GuideView _guideView;
        /// <summary>
        /// Ordered overlay guide steps built by StartOverlayGuide. GuideStep indexes into this list
        /// and FlagGuideActive gates the guide callbacks; the list is cleared and set to null when
        /// the guide ends.
        /// </summary>
        List<GuideStepSetup> _guideSteps;
        bool FlagGuideActive;
        int GuideStep;
        /// <summary>
        /// Animation on the start/finish button, cancelled and dropped when a measurement is
        /// finished.
        /// </summary>
        private ObjectAnimator flashyButtonAni;
        private AnimatorSet _flashAni;
        int _flashPhase;

        /// <summary>
        /// Local reference to the shared view model in GlobalItems.vmDM. OnPause sets it to null
        /// after a reset, and OnResume fetches or creates it again.
        /// </summary>
        private ViewModelDrawMeasurement vmDM;
        /// <summary>
        /// Holds whichever chooser is open, help or export, so the radio button handlers can cancel
        /// it. Both dialogs share this one field.
        /// </summary>
        private Android.Support.V7.App.AlertDialog m_HelpDialog;

        /// <summary>
        /// Positions (x, -y) of every Connect point, in drawing units before any pan, zoom or
        /// rotation. The list is refilled on every draw and searched by tap selection, so a tap is
        /// compared with the latest draw.
        /// </summary>
        private List<double[]> PointTapLocs = new List<double[]>();
        /// <summary>
        /// Index of the selected Connect point within PointTapLocs, or -1 for none. Tap handling
        /// sets it; it is cleared whenever the projection changes or the screen resumes.
        /// </summary>
        private int SelectedPoint = -1;
        /// <summary>
        /// Index of the selected leg, or -1. Value 0 stands for the closing leg between the last
        /// and first point; a value i above 0 is the leg from point i-1 to point i.
        /// </summary>
        private int SelectedLine = -1;
        /// <summary>
        /// Coordinate text of the selected point. Drawing reads entries 0 to 2 and skips entry 2
        /// when it is empty.
        /// </summary>
        private string[] SP_CoordinateStrings;
        private string SelectedLineString;
        /// <summary>
        /// Set to true just before opening another activity that should come back to this one, so
        /// OnPause keeps the view model instead of resetting it. OnResume sets it back to false.
        /// </summary>
        private bool keepVMDM;
        /// <summary>
        /// Typefaces for text drawn on the canvas, reloaded from assets on every OnResume.
        /// </summary>
        private SKTypeface typeface;
        private SKTypeface tfBold;
        /// <summary>
        /// Positions of the first and second finger at touch-down, already mapped into drawing
        /// units by the inverse matrix; moves are measured against these.
        /// </summary>
        private SKPoint mTouch1;
        private SKPoint mTouch2;
        /// <summary>
        /// Pan, rotation and zoom of the gesture in progress. Drawing applies them on top of the
        /// committed matrix, and they return to neutral once folded in on release.
        /// </summary>
        private SKPoint mTranslation;
        private float mRotation;
        private SKPoint mRotationCentre;
        private SKPoint mScaleCentre;
        private bool mGestureInProgress;
        /// <summary>
        /// Canvas size in pixels and the pixel length of one drawing unit, which equals the shorter
        /// side. The 1x1 and 1.0 defaults keep the divisions in GetCanvasPoint finite before the
        /// first layout.
        /// </summary>
        SKSize CanvasSize = new SKSize(1, 1);
        float CanvasScale = 1.0f;
        /// <summary>
        /// Pointer ids of the first and second finger, -1 when that finger is not down. A second id
        /// of 0 or more makes a move a two-finger gesture.
        /// </summary>
        int mPtrID1 = -1;
        int mPtrID2 = -1;
        float mScale = 1.0f;
        /// <summary>
        /// Cumulative zoom of the 2D view and of the free 3D view. Strokes, dot sizes and the tap
        /// radius are divided by it, so they keep the same size on screen at any zoom.
        /// </summary>
        float mScaleTot2D = 1.0f;
        float mScaleTot3D = 1.0f;

        /// <summary>
        /// Committed pan, zoom and rotation of the 2D view, plus its inverse; the inverse maps
        /// touch points back to drawing units.
        /// </summary>
        SKMatrix mMatrix = SKMatrix.MakeIdentity();
        SKMatrix mMatrixInv = SKMatrix.MakeIdentity();
        /// <summary>
        /// Committed pan and zoom of the free 3D view and its inverse. They are kept apart from the
        /// 2D pair, so switching projection keeps each view's own framing.
        /// </summary>
        SKMatrix mMatrix3D = SKMatrix.MakeIdentity();
        SKMatrix mMatrix3DInv = SKMatrix.MakeIdentity();

        // Recover previous state
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without GlobalItems.S the global state is not ready, so StartupPrep runs and the
            // method returns before any layout is set; none of the view fields below are assigned
            // on that path.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }

            // A restart flagged by OnSaveInstanceState keeps the shared view model if it still
            // exists. Any other start replaces the model with a new one, dropping earlier points.
            if (savedInstanceState?.GetBoolean("SaveState") == true)
            {
                System.Console.WriteLine("Need to recover previous state");
                if (GlobalItems.vmDM == null)
                {
                    GlobalItems.vmDM = new ViewModelDrawMeasurement(this);
                }
            }
            else
            {
                GlobalItems.vmDM = new ViewModelDrawMeasurement(this);
            }

            // From here on, this field and GlobalItems.vmDM point at the same model.
            vmDM = GlobalItems.vmDM;

            // Hardware volume keys on this screen adjust the music stream.
            VolumeControlStream = Android.Media.Stream.Music;

            // Keeps the display awake while this activity is in front.
            this.Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);

            // Rotation 90 or 270 counts as landscape. The choice is stored on the view model and
            // selects both the layout and the matching setup method below.
            var orientation = this.WindowManager.DefaultDisplay.Rotation;

            if (orientation == SurfaceOrientation.Rotation90 || orientation == SurfaceOrientation.Rotation270)
            {
                vmDM.FlagLandscape = true;

                SetContentView(Resource.Layout.activity_drawmeasurement_land);
            }
            else
            {
                vmDM.FlagLandscape = false;

                SetContentView(Resource.Layout.activity_drawmeasurement);
            }

            // Every lookup below must succeed in both layouts, because the fields are used later
            // without null checks.
            _logoBanner = FindViewById<LogoBannerView>(Resource.Id.logoBanner);

            buttonBravodex = FindViewById<Bravodex.Views.RoundedButton>(Resource.Id.buttonBravodex);
            _buttonModeBack = FindViewById<ImageButton>(Resource.Id.buttonModeBack);

            _textInstruction = FindViewById<TextView>(Resource.Id.textInstruction);
            _textResult = FindViewById<TextView>(Resource.Id.textResult);

            _iv_TB_Foreground = FindViewById<ImageView>(Resource.Id.iv_TB_Foreground);
            _fl_Timer = FindViewById<FrameLayout>(Resource.Id.fl_Timer);

            llBottomButtons = FindViewById<LinearLayout>(Resource.Id.ll_Button_List);
            buttonMMO = FindViewById<ImageButton>(Resource.Id.buttonMMO);
            buttonSavedMeasurements = FindViewById<ImageButton>(Resource.Id.buttonSavedMeasurements);
            buttonExport = FindViewById<ImageButton>(Resource.Id.buttonExport);
            buttonSaveNew = FindViewById<ImageButton>(Resource.Id.buttonSaveNew);
            buttonWarnings = FindViewById<ImageButton>(Resource.Id.buttonWarnings);
            buttonPlanView = FindViewById<ImageButton>(Resource.Id.buttonPlanView);
            buttonBestFit = FindViewById<ImageButton>(Resource.Id.buttonBestFit);
            buttonFree3D = FindViewById<ImageButton>(Resource.Id.buttonFree3D);

            skiaCanvas = FindViewById<SKCanvasView>(Resource.Id.skiaview);
            // Paint draws the current view, touch drives gestures and taps, and layout change
            // refreshes CanvasSize and CanvasScale.
            skiaCanvas.PaintSurface += SkiaCanvas_PaintSurface;
            skiaCanvas.Touch += SkiaCanvas_Touch;
            skiaCanvas.LayoutChange += SkiaCanvas_LayoutChange;

            if (vmDM.FlagLandscape)
            {
                SetupForLandscape();
            }
            else
            {
                SetupForPortrait();
            }

            // The layout must give iv_TB_Foreground a ClipDrawable, or this cast throws. Starting
            // at level 0 leaves the timer bar empty.
            _TB_Clip = (ClipDrawable)_iv_TB_Foreground.Drawable;
            _TB_Clip.SetLevel(0);

            // Initial banner buttons; UpdateUI_Setup later swaps them depending on whether a
            // measurement is running.
            _logoBanner.SetButtonRightSettings();
            _logoBanner.ClearButtonLeft();
            _logoBanner.LogoBannerButtonLeft += _logoBanner_LogoBannerButtonLeft;
            _logoBanner.LogoBannerButtonRight += _logoBanner_LogoBannerButtonRight;
            buttonBravodex.Click += ButtonBravodex_Click;
            _buttonModeBack.Click += _buttonModeBack_Click;

            buttonSavedMeasurements.Click += ButtonSavedMeasurements_Click;
            buttonExport.Click += ButtonExport_Click;
            buttonMMO.Click += ButtonMMO_Click;
            buttonSaveNew.Click += ButtonSave_Click;
            buttonWarnings.Click += ButtonWarnings_Click;
            buttonPlanView.Click += ButtonPlanView_Click;
            buttonBestFit.Click += ButtonBestFit_Click;
            buttonFree3D.Click += ButtonFree3D_Click;

            _textInstruction.SetTypeface(GlobalItems.tfAvenirMedium, TypefaceStyle.Normal);
            _textResult.SetTypeface(GlobalItems.tfAvenirMedium, TypefaceStyle.Normal);
            buttonBravodex.SetTypeface(GlobalItems.tfAvenirMedium, TypefaceStyle.Normal);

            // Result and instruction text grow or shrink between 10 and 34 sp, in 1 sp steps, to
            // fit their views.
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(_textResult, 10, 34, 1, (int)ComplexUnitType.Sp);
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(_textInstruction, 10, 34, 1, (int)ComplexUnitType.Sp);

            // Guide callbacks. Got-it, back and next check FlagGuideActive themselves, and the
            // fade callback posts its work to the UI thread.
            _guideView = FindViewById<GuideView>(Resource.Id.guideView);
            _guideView.OnGotIt += GuideGotIt;
            _guideView.OnBack += GuideBack;
            _guideView.OnNext += GuideNext;
            _guideView.OnDoneFading += GuideFaded;
        }

        /// <summary>
        /// Sizes the back button as the configured button size plus a margin of 0.3 of that size on
        /// each side. If the conversions give 100 px and 30 px, the button becomes 160 px square.
        /// </summary>
        void SetupForLandscape()
        {
            float density = Resources.DisplayMetrics.Density;
            int x = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize, density);
            int m = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize * 0.3f, density);
            ((LinearLayout.LayoutParams)_buttonModeBack.LayoutParameters).Width = x + 2 * m;
            ((LinearLayout.LayoutParams)_buttonModeBack.LayoutParameters).Height = x + 2 * m;
        }

        /// <summary>
        /// Portrait setup: a fixed 28 sp instruction text, a timer frame one thirteenth of the
        /// screen height, and the same back-button sizing as landscape.
        /// </summary>
        void SetupForPortrait()
        {
            float density = Resources.DisplayMetrics.Density;

            // Multiplying HeightDP by density converts it to pixels; 780 dp at density 2 is 1560
            // px, which makes the timer frame 120 px tall.
            _textInstruction.SetTextSize(ComplexUnitType.Sp, 28);
            ((RelativeLayout.LayoutParams)_fl_Timer.LayoutParameters).Height = (int)(GlobalItems.HeightDP*density/13);

            int x = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize, density);
            int m = UtilityClass.ConvertDpToPixels(GlobalItems.ButtonSize * 0.3f, density);
            ((LinearLayout.LayoutParams)_buttonModeBack.LayoutParameters).Width = x + 2 * m;
            ((LinearLayout.LayoutParams)_buttonModeBack.LayoutParameters).Height = x + 2 * m;
        }

        /// <summary>
        /// Reconnects the view model, loads the measurement to show, refreshes every view and, in
        /// tutorial mode, may start the overlay guide. It runs after OnCreate and after every
        /// return from another activity.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            // Saved-measurement screens opened later return to the main screen, unless a handler
            // here sets another target first.
            GlobalItems.eSavedMeasurementReturnTo = GlobalItems.MeasureUsingReturnTo.Main;

            _logoBanner.RunAnimation(false);

            // vmDM is null after an OnPause that reset it. The shared instance is reused if
            // present; otherwise a new one is created and shared.
            if (vmDM == null)
            {
                if (GlobalItems.vmDM!=null)
                {
                    vmDM = GlobalItems.vmDM;
                }
                else
                {
                    Android.Util.Log.Debug("ADM", "Resume: no VMDM!");
                    GlobalItems.vmDM = new ViewModelDrawMeasurement(this);
                    vmDM = GlobalItems.vmDM;
                }
            }

            // These subscriptions mirror the unsubscriptions in OnPause one for one; adding one
            // here without removing it there would stack handlers on every resume.
            vmDM.Error += VmDM_Error;

            vmDM.ModuleBatteryWarn += VmDM_ModuleBatteryWarn;
            vmDM.ModuleInvalid += VmDM_ModuleInvalid;
            vmDM.UpdateDrawing += VmDM_UpdateDrawing;
            vmDM.UpdateInstructionTimerBar += VmDM_UpdateInstructionTimerBar;
            vmDM.UpdateUI += VmDM_UpdateUI;
            vmDM.UpdateResult += VmDM_UpdateResult;
            vmDM.MeasurementComplete += VmDM_MeasurementComplete;

            // In normal use, when stored measurements exist, the first one is shown and its
            // polygon warnings are recomputed for the current projection and close-path setting. A
            // measurement requested through the API instead starts measuring at once, unless
            // measuring is already under way.
            if (!GlobalItems.FlagAPIMeasurement)
            {
                if (GlobalItems.Measurements.Count > 0)
                {
                    vmDM.mMeasurement = GlobalItems.Measurements[0];
                    vmDM.CritiqueList = vmDM.mMeasurement.UpdateWarningsForPolygon(vmDM.mProjMode == BravodexProjection2D.ProjectionModeEnum.PlanView, !GlobalItems.S.FlagPolygonClosePathEnds);
                    vmDM.FlagWarnings = (vmDM.CritiqueList.Count > 0);
                }

                // The global mode follows the displayed measurement. That mode drives the back
                // icon, the Free 3D button and the export choices.
                if (vmDM.mMeasurement != null)
                {
                    GlobalItems.BravodexMode = vmDM.mMeasurement.Mode;
                }
            }
            else
            {
                if (!(vmDM.FlagMeasuring))
                {
                    ButtonBravodex_Click(this, null);
                }
            }

            _buttonModeBack.SetImageDrawable(GetDrawable(UtilityClass.GetModeBackIconId(GlobalItems.BravodexMode)));

            // Cleared here so the next OnPause resets the model, unless a handler sets it again
            // before leaving.
            keepVMDM = false;

            // The asset is copied into memory and rewound to position 0 before SKTypeface reads
            // it; without the rewind the reader would start at the end of the stream.
            using (var stream = Assets.Open("font/avenirMedium.ttf"))
            {
                var memoryStream = new System.IO.MemoryStream();
                stream.CopyTo(memoryStream);
                memoryStream.Flush();
                memoryStream.Position = 0;
                typeface = SKTypeface.FromStream(memoryStream);
            }
            using (var stream = Assets.Open("font/avenirBlack.ttf"))
            {
                var memoryStream = new System.IO.MemoryStream();
                stream.CopyTo(memoryStream);
                memoryStream.Flush();
                memoryStream.Position = 0;
                tfBold = SKTypeface.FromStream(memoryStream);
            }
            // Old selection indices may not match the measurement now shown, so both are cleared.
            SelectedLine = -1;
            SelectedPoint = -1;
            // Refresh order: button states and timer bar first, then instruction, then result
            // text, then the projection.
            UpdateUI_Setup();
            UpdateUI();
            UpdateResult(vmDM.mMeasurement);
            vmDM.UpdateProjection();

            // The tutorial prompt is shown only while FlagTutUserTurnPopup is false, and showing
            // it sets that flag. Its OK button, like every later resume in tutorial mode, starts
            // the overlay guide only while FlagDrawMeasurementOverlayGuide is still false.
            if (GlobalItems.FlagTutorialMode)
            {
                if (!GlobalItems.FlagTutUserTurnPopup)
                {
                    var alert = new Android.Support.V7.App.AlertDialog.Builder(this);
                    alert.SetTitle(Resource.String.Tutorial);
                    alert.SetMessage(Resource.String.USER_PLEASE_TURN_ON_TUTORIAL_MODE);
                    alert.SetPositiveButton(Resource.String.OK, (s, e) =>
                    {
                        if (!GlobalItems.S.FlagDrawMeasurementOverlayGuide)
                        {
                            RunOnUiThread(() =>
                            {
                                StartOverlayGuide(true);
                            });
                        }
                    });


                    // Not cancelable, so only OK closes it.
                    alert.SetCancelable(false);
                    alert.Create().Show();
                    GlobalItems.FlagTutUserTurnPopup = true;
                }
                else
                {
                    if (!GlobalItems.S.FlagDrawMeasurementOverlayGuide)
                    {
                        RunOnUiThread(() =>
                        {
                            StartOverlayGuide(true);
                        });
                    }

                }
            }
        }

        /// <summary>
        /// Detaches from the view model. Unless keepVMDM is set, the model is reset and this
        /// activity drops its reference, while GlobalItems.vmDM still points at the same instance
        /// for the next OnResume.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            vmDM.Error -= VmDM_Error;

            vmDM.ModuleBatteryWarn -= VmDM_ModuleBatteryWarn;
            vmDM.ModuleInvalid -= VmDM_ModuleInvalid;
            vmDM.UpdateDrawing -= VmDM_UpdateDrawing;
            vmDM.UpdateInstructionTimerBar -= VmDM_UpdateInstructionTimerBar;
            vmDM.UpdateUI -= VmDM_UpdateUI;
            vmDM.UpdateResult -= VmDM_UpdateResult;
            vmDM.MeasurementComplete -= VmDM_MeasurementComplete;

            if (!keepVMDM)
            {
                vmDM.Reset(this);
                vmDM = null;
            }
        }

        /// <summary>
        /// The start/finish button receives the activity's start and stop calls through this
        /// override and OnStop.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            buttonBravodex.OnStart();
        }

        protected override void OnStop()
        {
            base.OnStop();
            buttonBravodex.OnStop();
        }

        /// <summary>
        /// Marks the bundle so OnCreate can tell a system restart from a fresh launch and keep the
        /// shared view model.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutBoolean("SaveState", true);

            base.OnSaveInstanceState(outState);
        }


        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
            if (GlobalItems.vmDM != null)
            {
                // Losing window focus while measuring cancels the measurement with the cancel
                // sound. Regaining focus redraws all controls, the result and the projection.
                if (!hasFocus && GlobalItems.vmDM.FlagMeasuring)
                {
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                    GlobalItems.vmDM.StopMotionMeasure();
                    GlobalItems.vmDM.FlagMeasuring = false;
                }
                if (hasFocus)
                {
                    UpdateUI_Setup();
                    UpdateUI();
                    UpdateResult(vmDM.mMeasurement);
                    vmDM.UpdateProjection();
                }
            }
        }

        #region Event handlers

        /// <summary>
        /// Only API measurements end this way. The finished measurement becomes the sole stored one
        /// and the activity closes, leaving it in GlobalItems.Measurements for the caller.
        /// </summary>
        private void VmDM_MeasurementComplete(object sender, EventArgs e)
        {
            if (GlobalItems.FlagAPIMeasurement)
            {
                GlobalItems.Measurements.Clear();
                GlobalItems.Measurements.Add(vmDM.mMeasurement);
                Finish();
            }
        }

        private void _logoBanner_LogoBannerButtonRight(object sender, EventArgs e)
        {
            // Settings open only when idle. The return target is set to this screen, and keepVMDM
            // keeps the model across the visit.
            if (!vmDM.FlagMeasuring)
            {
                GlobalItems.eMeasureUsingReturnTo = GlobalItems.MeasureUsingReturnTo.DrawMeasurement;
                keepVMDM = true;
                StartActivity(typeof(ActivitySettingsMain));
            }
        }

        /// <summary>
        /// While measuring, the left banner button acts as cancel; otherwise it opens the help
        /// chooser.
        /// </summary>
        private void _logoBanner_LogoBannerButtonLeft(object sender, EventArgs e)
        {
            if (vmDM.FlagMeasuring)
            {
                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                vmDM.StopMotionMeasure();
                // A fresh Measurement in the current mode replaces the partial one, and the
                // projection data is cleared, so the canvas shows no points.
                vmDM.mMeasurement = new Measurement(0, true, GlobalItems.BravodexMode);
                vmDM.mBravodexProj.ClearData();
                vmDM.FlagWarnings = false;
                UpdateUI_Setup();
                UpdateUI();
                UpdateResult(vmDM.mMeasurement);
            }
            else
            {
                var alert = new Android.Support.V7.App.AlertDialog.Builder(this);

                // The help chooser layout has four radio buttons; each click calls DoHelp with its
                // index, and DoHelp closes the dialog.
                var view = LayoutInflater.Inflate(Resource.Layout.select_mode_help, null);
                alert.SetView(view);
                RadioButton radioGuide = view.FindViewById<RadioButton>(Resource.Id.radio_tutorial);
                radioGuide.Checked = false;
                radioGuide.Click += (s, e1) =>
                {
                    DoHelp(0);
                };

                RadioButton radioOverlay = view.FindViewById<RadioButton>(Resource.Id.radio_overlay);
                radioOverlay.Checked = false;
                radioOverlay.Click += (s, e1) =>
                {
                    DoHelp(1);
                };

                RadioButton radioFeedback = view.FindViewById<RadioButton>(Resource.Id.radio_feedback);
                radioFeedback.Checked = false;
                radioFeedback.Click += (s, e1) =>
                {
                    DoHelp(2);
                };

                RadioButton bravodexHelp = view.FindViewById<RadioButton>(Resource.Id.radio_help);
                bravodexHelp.Checked = false;
                bravodexHelp.Click += (s, e1) =>
                {
                    DoHelp(3);
                };

                // Cancel only closes the dialog; m_HelpDialog keeps the closed dialog until the
                // next chooser replaces it.
                alert.SetNegativeButton(Resource.String.Generic_Cancel, (s, ea) => { });

                m_HelpDialog = alert.Create();
                m_HelpDialog.Show();
            }
        }


        /// <summary>
        /// Carries out a help choice: 0 tutorial, 1 overlay guide on this screen, 2 feedback
        /// screen, 3 help page in a browser. Choices that leave the activity set keepVMDM first;
        /// the overlay guide stays here and does not.
        /// </summary>
        public void DoHelp(int option)
        {
            if (option == 0)
            {
                keepVMDM = true;
                UtilityClass.StartTutorial(this, GlobalItems.BravodexMode, false);
            }
            else if (option == 1)
            {
                StartOverlayGuide(false);
            }
            else if (option == 2)
            {
                keepVMDM = true;
                StartActivity(typeof(SendDataMenuActivity));
            }
            else if (option == 3)
            {
                keepVMDM = true;
                Android.Net.Uri uri = Android.Net.Uri.Parse(GetString(Resource.String.URL_Help));
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }

            // If m_HelpDialog is already null, the Cancel call throws a NullReferenceException,
            // which the catch logs instead of letting it propagate.
            try
            {
                m_HelpDialog.Cancel();
                m_HelpDialog = null;
            }
            catch (Exception e)
            {
                BravodexAnalytics.HandleException("UniversalBravodexActivity", "DoHelp", e);
            }
        }

        /// <summary>
        /// Free 3D is ignored in PolyCam mode. Elsewhere, green marks the chosen projection and the
        /// other two buttons revert to the default colour. The selection is cleared in every case,
        /// because its indices refer to the previous drawing.
        /// </summary>
        private void ButtonFree3D_Click(object sender, EventArgs e)
        {
            if (GlobalItems.BravodexMode != BravodexModes.PolyCam)
            {
                vmDM.SetProjectionMode(ProjectionModeEnum.Free3D);
                buttonFree3D.SetBackgroundColor(vmDM.colorGreen);
                buttonBestFit.SetBackgroundColor(vmDM.colorBravodex);
                buttonPlanView.SetBackgroundColor(vmDM.colorBravodex);
            }
            SelectedLine = -1;
            SelectedPoint = -1;
        }

        private void ButtonBestFit_Click(object sender, EventArgs e)
        {
            // Best-fit projection. In PolyCam mode it also sets PolygonMode 0 and recomputes the
            // polygon warnings and the result text, since the warning check depends on whether
            // plan view is active.
            vmDM.SetProjectionMode(ProjectionModeEnum.BestFit);
            buttonFree3D.SetBackgroundColor(vmDM.colorBravodex);
            buttonBestFit.SetBackgroundColor(vmDM.colorGreen);
            buttonPlanView.SetBackgroundColor(vmDM.colorBravodex);
            if (GlobalItems.BravodexMode == BravodexModes.PolyCam)
            {
                GlobalItems.S.PolygonMode = 0;
                vmDM.CritiqueList = vmDM.mMeasurement.UpdateWarningsForPolygon(vmDM.mProjMode == BravodexProjection2D.ProjectionModeEnum.PlanView, !GlobalItems.S.FlagPolygonClosePathEnds);
                vmDM.FlagWarnings = (vmDM.CritiqueList.Count > 0);
                UpdateResult(vmDM.mMeasurement);
            }
            SelectedLine = -1;
            SelectedPoint = -1;
        }

        private void ButtonPlanView_Click(object sender, EventArgs e)
        {
            // Plan-view projection. In PolyCam mode PolygonMode becomes 1, and warnings and result
            // are recomputed as for best fit.
            vmDM.SetProjectionMode(ProjectionModeEnum.PlanView);
            buttonFree3D.SetBackgroundColor(vmDM.colorBravodex);
            buttonBestFit.SetBackgroundColor(vmDM.colorBravodex);
            buttonPlanView.SetBackgroundColor(vmDM.colorGreen);
            if (GlobalItems.BravodexMode == BravodexModes.PolyCam)
            {
                GlobalItems.S.PolygonMode = 1;
                vmDM.CritiqueList = vmDM.mMeasurement.UpdateWarningsForPolygon(vmDM.mProjMode == BravodexProjection2D.ProjectionModeEnum.PlanView, !GlobalItems.S.FlagPolygonClosePathEnds);
                vmDM.FlagWarnings = (vmDM.CritiqueList.Count > 0);
                UpdateResult(vmDM.mMeasurement);
            }
            SelectedLine = -1;
            SelectedPoint = -1;
        }

        private void ButtonMMO_Click(object sender, EventArgs e)
        {
            // The MMO screen opens only when idle, with the model kept for the return.
            if (!vmDM.FlagMeasuring)
            {
                keepVMDM = true;
                StartActivity(typeof(ActivityMMO));
            }
        }

        private void ButtonWarnings_Click(object sender, EventArgs e)
        {
            // Hands the measurement's critiques over through GlobalItems.Critiques. If anything
            // throws, such as a null mMeasurement, the exception is swallowed and no screen opens.
            try
            {
                keepVMDM = true;
                GlobalItems.Critiques = vmDM.mMeasurement.CritiqueList;
                StartActivity(typeof(CritiqueActivity));
            }
            catch (Exception)
            {
            }
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            SaveMeasurement();
        }

        private void SaveMeasurement()
        {
            // Saves only a measurement that has a Result. The record carries the date, mode name,
            // warning flag, display text and exported data, and SaveEditMeasurement receives both
            // the record and the live measurement.
            if (vmDM.mMeasurement!= null && vmDM.mMeasurement.Result!=null)
            { 
                SavedMeasurementFull m = new SavedMeasurementFull();
                m.DateTime = vmDM.mMeasurement.DateTime;
                m.Mode = vmDM.mMeasurement.Mode.ToString();
                m.Warnings = vmDM.mMeasurement.FlagWarning;

                // Update the value string to the current preferences:
                m.ValueString = vmDM.mMeasurement.GetText(false).ToString();
                m.Data = vmDM.mMeasurement.Export();

                ActivitySavedMeasurements.SaveEditMeasurement(this, m, false, vmDM.mMeasurement);
            }
        }
        private void ButtonExport_Click(object sender, EventArgs e)
        {
            // Export needs the 3d_points entitlement; without it a subscription dialog appears and
            // nothing is exported.
            string entitlement = "3d_points";
            if (!GlobalItems.TestBravodexFeature(entitlement))
            {
                ShowModeRequiresSubscriptionDialog(entitlement);
                return;
            }

            // Whether path ends are joined comes from the current mode's own setting, and
            // ExportCAD receives the negation of this flag. Modes not listed keep false.
            bool closePathEnds = false;
            if (GlobalItems.BravodexMode == BravodexModes.Traj3D)
                closePathEnds = GlobalItems.S.Flag3DPointsClosePathEnds;
            else if (GlobalItems.BravodexMode == BravodexModes.PolyCam)
                closePathEnds = GlobalItems.S.FlagPolygonClosePathEnds;
            else if (GlobalItems.BravodexMode == BravodexModes.TrajectoryCart)
                closePathEnds = GlobalItems.S.Flag3DTrajClosePathEnds;

            var alert = new Android.Support.V7.App.AlertDialog.Builder(this);

            // Reuses the help chooser layout with its header and radio buttons relabelled as
            // export formats; the extra PDF radio button is made visible here.
            var view = LayoutInflater.Inflate(Resource.Layout.select_mode_help, null);
            view.FindViewById<TextView>(Resource.Id.textViewHeader).Text = GetString(Resource.String.Export_Measurement);
            alert.SetView(view);

            RadioButton dxf = view.FindViewById<RadioButton>(Resource.Id.radio_tutorial);
            // PolyCam offers no DXF lines option. Other modes export lines with format code 1.
            if (GlobalItems.BravodexMode == BravodexModes.PolyCam)
            {
                dxf.Visibility = ViewStates.Gone;
            }
            else
            {
                dxf.Checked = false;
                dxf.Text = GetString(Resource.String.Export_DXF_Lines);
                dxf.Click += (s, e1) =>
                {
                    m_HelpDialog.Cancel();
                    m_HelpDialog = null;
                    keepVMDM = true;
                    // ExportCAD format codes: 1 for DXF lines, 2 for DXF line points, 3 for CSV.
                    // keepVMDM is set before the call so the model survives any activity the
                    // export opens.
                    vmDM.mMeasurement.ExportCAD(this, 1, !closePathEnds, vmDM.mMeasurement.Name, true);
                };
            }

            RadioButton dxfPts = view.FindViewById<RadioButton>(Resource.Id.radio_overlay);
            dxfPts.Checked = false;
            dxfPts.Text = GetString(Resource.String.Export_DXF_Line_Points);
            dxfPts.Click += (s, e1) =>
            {
                m_HelpDialog.Cancel();
                m_HelpDialog = null;
                keepVMDM = true;
                vmDM.mMeasurement.ExportCAD(this, 2, !closePathEnds, vmDM.mMeasurement.Name, true);
            };

            RadioButton csv = view.FindViewById<RadioButton>(Resource.Id.radio_feedback);
            csv.Checked = false;
            csv.Text = GetString(Resource.String.Export_CSV);
            csv.Click += (s, e1) =>
            {
                m_HelpDialog.Cancel();
                m_HelpDialog = null;
                keepVMDM = true;
                vmDM.mMeasurement.ExportCAD(this, 3, !closePathEnds, vmDM.mMeasurement.Name, true);
            };

            RadioButton png = view.FindViewById<RadioButton>(Resource.Id.radio_help);
            png.Checked = false;
            png.Text = GetString(Resource.String.Export_PNG);
            png.Click += (s, e1) =>
            {
                m_HelpDialog.Cancel();
                m_HelpDialog = null;
                // PNG and PDF are rendered by this class's canvas routine rather than by
                // ExportCAD.
                ExportPNG();
            };

            RadioButton pdf = view.FindViewById<RadioButton>(Resource.Id.radio_generate_pdf);
            pdf.Checked = false;
            pdf.Text = GetString(Resource.String.Export_PDF);
            pdf.Visibility = ViewStates.Visible;
            pdf.Click += (s, e1) =>
            {
                m_HelpDialog.Cancel();
                m_HelpDialog = null;
                ExportPDF();
            };

            alert.SetNegativeButton(Resource.String.Generic_Cancel, (s, ea) => { });

            m_HelpDialog = alert.Create();
            m_HelpDialog.Show();
        }

        /// <summary>
        /// Renders the current view to a PNG and shares it. The file is named after the sanitized
        /// measurement name, or after the localized mode name when there is no name or sanitizing
        /// leaves nothing; the share title uses the unsanitized name.
        /// </summary>
        private void ExportPNG()
        {
            string filename = UtilityClass.GetLocalizedMode(GlobalItems.BravodexMode) + ".png";
            string title = "Bravodex " + UtilityClass.GetLocalizedMode(GlobalItems.BravodexMode);

            if (!string.IsNullOrEmpty(vmDM.mMeasurement.Name))
            {
                string name = UtilityClass.RemoveIllegalsInFilename(vmDM.mMeasurement.Name);
                if (!string.IsNullOrEmpty(name))
                    filename = name + ".png";
                title = vmDM.mMeasurement.Name;
            }

            string fileDest = SkiaCanvas_PaintBitmap(filename);

            // An empty path means the bitmap did not compress, so a snackbar reports the failure
            // and nothing is shared.
            if (string.IsNullOrEmpty(fileDest))
            {
                Snackbar m = Snackbar.Make(skiaCanvas, "Share/Export for Polygon - FAILED", Snackbar.LengthLong);
                m.Show();
                return;
            }

            // The exported path is kept globally, and keepVMDM is set because the share sheet
            // takes over the screen.
            GlobalItems.FilenameExport3D = fileDest;

            keepVMDM = true;
            UtilityClass.SharePNG(this, fileDest, title);
        }


        /// <summary>
        /// Same naming and sharing flow as ExportPNG, producing a multi-page PDF from
        /// SkiaCanvas_PaintPDF.
        /// </summary>
        private void ExportPDF()
        {
            string filename = UtilityClass.GetLocalizedMode(GlobalItems.BravodexMode) + ".pdf";
            string title = "Bravodex " + UtilityClass.GetLocalizedMode(GlobalItems.BravodexMode);

            if (!string.IsNullOrEmpty(vmDM.mMeasurement.Name))
            {
                string name = UtilityClass.RemoveIllegalsInFilename(vmDM.mMeasurement.Name);
                if (!string.IsNullOrEmpty(name))
                {
                    filename = name + ".pdf";
                }
                title = vmDM.mMeasurement.Name;
            }

            string fileDest = SkiaCanvas_PaintPDF(filename, title);

            if (string.IsNullOrEmpty(fileDest))
            {
                Snackbar m = Snackbar.Make(skiaCanvas, "Share/Export for Polygon - FAILED", Snackbar.LengthLong);
                m.Show();
                return;
            }

            GlobalItems.FilenameExport3D = fileDest;

            keepVMDM = true;
            UtilityClass.SharePDF(this, fileDest, title);
        }

        private void ButtonSavedMeasurements_Click(object sender, EventArgs e)
        {
            // Opens the saved list with this screen as its return target and the model kept.
            GlobalItems.eSavedMeasurementReturnTo = GlobalItems.MeasureUsingReturnTo.DrawMeasurement;
            keepVMDM = true;
            StartActivity(typeof(ActivitySavedMeasurements));
        }

        private void _buttonModeBack_Click(object sender, EventArgs e)
        {
            // Clears the shared model so the next measuring screen starts from a new one, then
            // closes the activity.
            GlobalItems.vmDM = null;
            Finish();
        }

        private void VmDM_UpdateResult(object sender, Measurement e)
        {
            // Each view model handler posts its view work with RunOnUiThread, because Android
            // views may only be changed on the UI thread.
            RunOnUiThread(() =>
            {
                UpdateResult(e);
            });
        }

        /// <summary>
        /// Shows the warnings button only when the model has warnings, then puts the measurement's
        /// formatted text in the result view; m must not be null.
        /// </summary>
        private void UpdateResult(Measurement m)
        {
            if (vmDM.FlagWarnings)
            {
                buttonWarnings.Visibility = ViewStates.Visible;
            }
            else
            {
                buttonWarnings.Visibility = ViewStates.Gone;
            }
            _textResult.TextFormatted = m.GetText(true);
            _textResult.Visibility = ViewStates.Visible;
        }

        private void VmDM_UpdateUI(object sender, EventArgs e)
        {
            // Besides refreshing the timer bar, reveals the finish button once the model sets
            // FlagShowFinishButton, changing visibility only if it is not visible already.
            RunOnUiThread(() =>
            {
                UpdateUI();
                if (vmDM.FlagShowFinishButton && buttonBravodex.Visibility != ViewStates.Visible)
                {
                    buttonBravodex.Visibility = ViewStates.Visible;
                }
            });
        }

        /// <summary>
        /// Sets every control for either the measuring or the idle state, then limits Free 3D to
        /// the Traj3D and TrajectoryCart modes and colours the three projection buttons.
        /// </summary>
        private void UpdateUI_Setup()
        {
            UpdateInstructionTimerBar();
            if (vmDM.FlagMeasuring)
            {
                _logoBanner.SetButtonLeftCancel();
                _logoBanner.ClearButtonRight();
                llBottomButtons.Visibility = ViewStates.Gone;
                _buttonModeBack.Visibility = ViewStates.Gone;
                buttonBravodex.SetBackgroundColor(new Color(GetColor(Resource.Color.bravodexRed)));
                buttonBravodex.Text = GetString(Resource.String.Bravodex_Finish);
                // Invisible rather than Gone keeps the button's space in the layout until the
                // model allows finishing.
                buttonBravodex.Visibility = vmDM.FlagShowFinishButton ? ViewStates.Visible : ViewStates.Invisible;
                _fl_Timer.Visibility = ViewStates.Visible;
                _textInstruction.Visibility = ViewStates.Visible;
            }
            else
            {
                _logoBanner.SetButtonLeftHelp();
                _logoBanner.SetButtonRightSettings();
                llBottomButtons.Visibility = ViewStates.Visible;
                buttonSavedMeasurements.Visibility = ViewStates.Visible;
                // Save and export need a stored measurement; Invisible keeps the bottom row
                // spacing when there is none.
                buttonSaveNew.Visibility = GlobalItems.Measurements.Count > 0 ? ViewStates.Visible : ViewStates.Invisible;
                buttonExport.Visibility = GlobalItems.Measurements.Count > 0 ? ViewStates.Visible : ViewStates.Invisible;
                buttonMMO.Visibility = ViewStates.Visible;
                _buttonModeBack.Visibility = ViewStates.Visible;
                buttonBravodex.SetBackgroundColor(new Color(GetColor(Resource.Color.bravodexGreen)));
                buttonBravodex.Text = GetString(Resource.String.Bravodex_Start);
                buttonBravodex.Visibility = ViewStates.Visible;
                _fl_Timer.Visibility = ViewStates.Gone;
                _textInstruction.Visibility = ViewStates.Gone;
            }

            if (GlobalItems.BravodexMode == BravodexModes.Traj3D || GlobalItems.BravodexMode == BravodexModes.TrajectoryCart)
            {
                buttonFree3D.Visibility = ViewStates.Visible;
            }
            else
            {
                buttonFree3D.Visibility = ViewStates.Gone;
                // Modes without Free 3D fall back to plan view when Free 3D was left selected, so
                // the drawing never stays in a mode whose button is hidden.
                if (vmDM.mProjMode == ProjectionModeEnum.Free3D)
                {
                    vmDM.mProjMode = ProjectionModeEnum.PlanView;
                }
            }
            // Green marks the active projection. This runs after the fallback above so the right
            // button is coloured.
            buttonFree3D.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.Free3D ? vmDM.colorGreen : vmDM.colorBravodex);
            buttonBestFit.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.BestFit ? vmDM.colorGreen : vmDM.colorBravodex);
            buttonPlanView.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.PlanView ? vmDM.colorGreen : vmDM.colorBravodex);
        }

        private void UpdateUI()
        {
            // When idle there is no instruction or timer to update, so nothing changes.
            if (vmDM.FlagMeasuring)
            {
                UpdateInstructionTimerBar();
            }
        }

        private void VmDM_UpdateInstructionTimerBar(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                UpdateInstructionTimerBar();
            });
        }

        private void UpdateInstructionTimerBar()
        {
            try
            {
                // Writes the current instruction into the text view and sets the timer bar level.
                // Any exception is swallowed, so it does not reach the event or handler that
                // called this.
                vmDM.SetInstruction(_textInstruction, -1);
                _TB_Clip.SetLevel(vmDM.TimerBarClipLevel);
            }
            catch (Exception)
            {
            }
        }

        private void VmDM_UpdateDrawing(object sender, EventArgs e)
        {
            RunOnUiThread(() =>
            {
                // Invalidate schedules PaintSurface, which redraws from the model's current
                // points.
                skiaCanvas.Invalidate();
            });
        }

        private void VmDM_ModuleInvalid(object sender, EventArgs e)
        {
        }

        private void VmDM_ModuleBatteryWarn(object sender, float e)
        {
            // The low-battery warning stays until OK is tapped; the float value passed with the
            // event is not displayed.
            RunOnUiThread(() =>
            {
                Snackbar bar = Snackbar.Make(skiaCanvas, Resource.String.Module_Battery_Low, Snackbar.LengthIndefinite);
                bar.SetAction(Resource.String.OK, (View v) => { });
                bar.View.SetBackgroundColor(Color.DarkOrange);
                bar.SetActionTextColor(Color.Yellow);
                bar.Show();
            });
        }

        private void VmDM_Error(object sender, MeasurementErrorEventArgs e)
        {
            // Only the Bluetooth 5 warning is handled: the controls are refreshed, then an orange
            // snackbar stays until OK is tapped.
            if (e.FlagWarnBluetooth5)
            {
                RunOnUiThread(() =>
                {
                    UpdateUI_Setup();
                    UpdateUI();
                    UpdateResult(vmDM.mMeasurement);
                    Snackbar bar = Snackbar.Make(skiaCanvas, Resource.String.Bluetooth5_Warning, Snackbar.LengthIndefinite);
                    bar.SetAction(Resource.String.OK, (View v) => { });
                    bar.View.SetBackgroundColor(Color.DarkOrange);
                    bar.SetActionTextColor(Color.Yellow);
                    bar.Show();
                });
            }
        }

        /// <summary>
        /// When idle this starts a measurement, and while measuring it finishes one. Starting goes
        /// through BLE here, or through the module choice screen otherwise.
        /// </summary>
        private void ButtonBravodex_Click(object sender, EventArgs e)
        {
            if (!vmDM.FlagMeasuring)
            {
                // If phone measuring is chosen but not allowed, nothing starts. Back closes this
                // screen when the main screen exists, or reopens the main screen with ClearTop;
                // Select Module opens the module choice screen.
                if (!GlobalItems.AllowPhone && GlobalItems.S.FlagUsePhone)
                {
                    var builder = new Android.Support.V7.App.AlertDialog.Builder(this);
                    builder.SetTitle(Resource.String.Phone_Not_Supported_Title);
                    builder.SetMessage(Resource.String.Phone_Not_Supported_Message);
                    builder.SetNegativeButton(Resource.String.Generic_Back, (s, ea) =>
                    {
                        if (GlobalItems.MainActivityShown)
                        {
                            Finish();
                            return;
                        }
                        Intent intent = new Intent(this, typeof(MainActivity));
                        intent.AddFlags(ActivityFlags.ClearTop);
                        StartActivity(intent);
                    });
                    builder.SetPositiveButton(Resource.String.Select_Module, (s, ea) =>
                    {
                        GlobalItems.eMeasureUsingReturnTo = GlobalItems.MeasureUsingReturnTo.DrawMeasurement;
                        StartActivity(typeof(ActivityMeasureUsing));
                    });
                    builder.Create().Show();
                    return;
                }

                // Points of interest from an earlier run are dropped before a new one starts.
                GlobalItems.listPoI.Clear();
                GlobalItems.UnitsCheckHighPrecisionAllowed();

                if (GlobalItems.S.FlagUseBLE)
                {
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxStartMeasure);
                    // The BLE helper is created once and kept in GlobalItems for later runs.
                    if (GlobalItems.mBLE == null)
                    {
                        GlobalItems.mBLE = new BravodexBluetooth();
                    }
                    try
                    {
                        GlobalItems.mBLE.PrepBLE();
                        // If Bluetooth is off, the system enable prompt opens and the method
                        // returns, so nothing starts until start is pressed again.
                        if (!GlobalItems.mBLE.IsBluetoothEnabled().GetValueOrDefault())
                        {
                            RunOnUiThread(() =>
                            {
                                Intent enableIntent = new Intent(Android.Bluetooth.BluetoothAdapter.ActionRequestEnable);
                                StartActivity(enableIntent);
                            });
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A BLE setup exception is logged, and the measurement is still prepared.
                        BravodexAnalytics.HandleException("ActivityPairBravodex", "ButtonBravodex_Click()", ex);
                    }
                    vmDM.PrepareMotionMeasure();
                    UpdateUI_Setup();
                    UpdateUI();
                    UpdateResult(vmDM.mMeasurement);
                    return;
                }

                // Without BLE, the module choice screen opens with this screen as its return
                // target.
                GlobalItems.eMeasureUsingReturnTo = GlobalItems.MeasureUsingReturnTo.DrawMeasurement;
                StartActivity(typeof(ActivityMeasureUsing));
                return;
            }

            // Finishing: the button animation is stopped and released, then the model completes
            // the measurement and the controls return to idle.
            buttonBravodex.ClearAnimation();
            if (flashyButtonAni != null)
            {
                flashyButtonAni.Cancel();
                flashyButtonAni = null;
            }
            GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxEndConfirm);
            vmDM.FinishMeasurement();
            UpdateUI_Setup();
            UpdateUI();
            UpdateResult(vmDM.mMeasurement);
        }

        private SKPoint GetCanvasPoint(float x, float y)
        {            
            // This inverts the draw transform: the canvas centre is subtracted, the offset is
            // divided by CanvasScale, and then the committed 2D inverse is applied. On a 1000 x
            // 2000 px canvas with CanvasScale 1000 and an identity matrix, a touch at (750, 1000)
            // maps to (0.25, 0).
            return mMatrixInv.MapPoint(new SKPoint((x - (float)(CanvasSize.Width / 2)) / CanvasScale, (y - (float)(CanvasSize.Height / 2)) / CanvasScale));
        }

        private SKPoint GetCanvasPoint3D(float x, float y)
        {
            // Same mapping, through the free 3D inverse matrix.
            return mMatrix3DInv.MapPoint(new SKPoint((x - (float)(CanvasSize.Width / 2)) / CanvasScale, (y - (float)(CanvasSize.Height / 2)) / CanvasScale));
        }

        private SKPoint CalcCentre(SKPoint a, SKPoint b)
        {
            return new SKPoint((a.X + b.X) / 2f, (a.Y + b.Y) / 2f);
        }

        private SKPoint CalcTranslation(SKPoint a, SKPoint b)
        {
            return new SKPoint(b.X - a.X, b.Y - a.Y);
        }

        /// <summary>
        /// Angle through which the line from the second finger to the first has turned, in degrees
        /// wrapped into -180..180. A line at 170 degrees before and -170 after gives -340, which
        /// the wrap turns into 20.
        /// </summary>
        private float CalcRotation(SKPoint a1, SKPoint a2, SKPoint b1, SKPoint b2)
        {
            float phi1 = (float)Math.Atan2(a1.Y - b1.Y, a1.X - b1.X);
            float a = (float)(((float)Math.Atan2(a2.Y - b2.Y, a2.X - b2.X) - phi1) * 180f / Math.PI) % 360f;
            if (a < -180f) { a = a + 360f; }
            if (a > 180f) { a = a - 360f; }

            return a;
        }

        private float CalcScale(SKPoint a1, SKPoint a2, SKPoint b1, SKPoint b2)
        {
            // Calculate distances between the two touches, before and after
            float deltaX1 = a1.X - b1.X;
            float deltaY1 = a1.Y - b1.Y;
            float deltaX2 = a2.X - b2.X;
            float deltaY2 = a2.Y - b2.Y;

            // For example, fingers 0.2 units apart that move to 0.3 apart give 1.5, so the view
            // grows by half.
            float d1 = (float)Math.Sqrt((deltaX1 * deltaX1) + (deltaY1 * deltaY1));
                
            // Scale = ratio
            return (float)Math.Sqrt((deltaX2 * deltaX2) + (deltaY2 * deltaY2)) / d1;
        }

        // Two-finger gestures on skia canvas
        private void SkiaCanvas_Touch(object sender, View.TouchEventArgs e)
        {
            // There is one branch for the flat projections and one for Free 3D. Both record finger
            // starts and compute in-progress values on move. On release, a still single touch
            // counts as a tap selection; otherwise the gesture is folded into that branch's
            // matrix.
            MotionEvent evt = e.Event;
            if (vmDM.mProjMode != BravodexProjection2D.ProjectionModeEnum.Free3D)
            {
                // Set when the last gesture finger lifts; it triggers tap selection and the matrix
                // commit below.
                bool viewHasTransformed = false;
                // Set when two single-finger releases come 100 to 300 ms apart; it resets the 2D
                // view.
                bool doubleTap2D = false;
                try
                {
                    switch (evt.ActionMasked)
                    {
                        case MotionEventActions.Down:
                            mGestureInProgress = true;
                            // First finger down: its id and its start point in drawing units are
                            // recorded.
                            mPtrID1 = evt.GetPointerId(evt.ActionIndex);
                            float d1x = evt.GetX(mPtrID1);
                            float d1y = evt.GetY(mPtrID1);
                            mTouch1 = GetCanvasPoint(d1x, d1y);
                            break;
                        case MotionEventActions.PointerDown:
                            // A second finger marks the gesture as two-finger on the model. That
                            // suppresses tap selection and double-tap timing when the fingers
                            // lift.
                            vmDM.flagGestureTwoFingers = true;
                            mGestureInProgress = true;
                            mPtrID2 = evt.GetPointerId(evt.ActionIndex);
                            float d2x = evt.GetX(mPtrID2);
                            float d2y = evt.GetY(mPtrID2);
                            mTouch2 = GetCanvasPoint(d2x, d2y);
                            break;
                        case MotionEventActions.Move:
                            if (mGestureInProgress)
                            {
                                // Each point stays at the origin when its finger id is -1.
                                SKPoint p1, p2; p1 = p2 = new SKPoint();
                                if (mPtrID1 >= 0)
                                {
                                    p1 = GetCanvasPoint(evt.GetX(mPtrID1), evt.GetY(mPtrID1));
                                }
                                if (mPtrID2 >= 0)
                                {
                                    p2 = GetCanvasPoint(evt.GetX(mPtrID2), evt.GetY(mPtrID2));
                                }

                                if (mPtrID2 >= 0) // two touches
                                {
                                    // With two fingers, the view pans by the shift of their
                                    // midpoint, rotates by the turn of the line between them, and
                                    // zooms by the change in their spacing. Rotation and zoom are
                                    // about the starting midpoint.
                                    mTranslation = CalcTranslation(CalcCentre(mTouch1, mTouch2), CalcCentre(p1, p2));
                                    mRotation = CalcRotation(mTouch1, p1, mTouch2, p2);
                                    mRotationCentre = CalcCentre(mTouch1, mTouch2);
                                    mScale = CalcScale(mTouch1, p1, mTouch2, p2);
                                    mScaleCentre = CalcCentre(mTouch1, mTouch2);
                                }
                                else
                                {
                                    // One finger pans by its own shift from its start point.
                                    mTranslation = CalcTranslation(mTouch1, p1);
                                }
                                // redraw
                                skiaCanvas.Invalidate();
                            }
                            break;
                        // Lifting the second finger ends the gesture; the first finger's later
                        // moves are ignored because mGestureInProgress is now false.
                        case MotionEventActions.PointerUp:
                            mPtrID2 = -1;
                            if (mGestureInProgress)
                            {
                                mGestureInProgress = false;
                                viewHasTransformed = true;
                            }
                            break;
                        case MotionEventActions.Up:
                            mPtrID1 = -1;
                            // Double-tap timing counts only single-finger touches, and the
                            // previous release time is kept on the model. Releases at 1000 ms and
                            // 1250 ms are 250 ms apart and reset the view; gaps of 50 or 400 ms do
                            // not.
                            if (!vmDM.flagGestureTwoFingers)
                            {
                                long tsCurrTime = evt.EventTime;
                                if (vmDM.tsTouchUp > 0)
                                {
                                    long tsWait = tsCurrTime - vmDM.tsTouchUp;
                                    if (tsWait >= 100 && tsWait <= 300) doubleTap2D = true;
                                }

                                vmDM.tsTouchUp = tsCurrTime;
                            }
                            if (mGestureInProgress)
                            {
                                mGestureInProgress = false;
                                viewHasTransformed = true;
                            }
                            break;
                        // A cancelled touch ends the gesture and is committed like a release.
                        case MotionEventActions.Cancel:
                            mPtrID2 = -1;
                            mPtrID1 = -1;
                            if (mGestureInProgress)
                            {
                                mGestureInProgress = false;
                                viewHasTransformed = true;
                            }
                            break;
                    }
                }
                catch (Exception v)
                {
                    // An exception from the pointer lookups is logged, and the rest of this event
                    // still runs with whatever was set.
                    Android.Util.Log.Debug("SkiaCanvas_Touch", "Exception: " + v.ToString());
                }

                if (viewHasTransformed)
                {
                    // A single-finger release that moved less than 0.01 drawing units is a tap.
                    // The hit radius is 0.07 units divided by the total zoom, so at zoom 2 a tap
                    // must land within 0.035 units.
                    if (!vmDM.flagGestureTwoFingers && Math.Sqrt(mTranslation.X * mTranslation.X + mTranslation.Y * mTranslation.Y) < 0.01)
                    {
                        double threshold = 0.07 / mScaleTot2D;
                        if (PointTapLocs.Count > 0)
                        {
                            double[] dpt = new double[] { mTouch1.X, mTouch1.Y };
                            // Points take priority over legs: a leg is searched only when no point
                            // is near, and TrajectoryCart measurements have no leg selection.
                            int idxPt = UtilityClass.MinDistance2D(PointTapLocs, dpt, threshold);
                            SelectedPoint = idxPt;
                            if (idxPt >= 0)
                            {
                                // Selecting a point clears any selected leg and its text.
                                SP_CoordinateStrings = vmDM.mMeasurement.GetPointCoordinateStrings(idxPt, vmDM.mProjMode);
                                SelectedLine = -1;
                                SelectedLineString = "";
                            }
                            else
                            {
                                if (vmDM.mMeasurement.Mode != BravodexModes.TrajectoryCart)
                                {
                                    int idxLn = UtilityClass.MinDistance2DLines(PointTapLocs, dpt, threshold);
                                    SelectedLine = idxLn;
                                    if (idxLn >= 0)
                                    {
                                        double sideLen;
                                        // Leg 0 is the closing leg, measured by GetLastLegStep.
                                        // Other legs use GetStep, with the close-path setting of
                                        // Traj3D for that mode and of 3D trajectories for all
                                        // other modes.
                                        if (idxLn == 0)
                                        {
                                            sideLen = vmDM.mMeasurement.GetLastLegStep(vmDM.mProjMode == ProjectionModeEnum.PlanView);
                                        }
                                        else 
                                        {
                                            sideLen = vmDM.mMeasurement.GetStep((vmDM.mMeasurement.Mode == BravodexModes.Traj3D ? !GlobalItems.S.Flag3DPointsClosePathEnds : !GlobalItems.S.Flag3DTrajClosePathEnds), vmDM.mProjMode == ProjectionModeEnum.PlanView, SelectedLine);
                                        }
                                        // A NaN length leaves the previous leg text in place.
                                        if (!double.IsNaN(sideLen))
                                        {
                                            SelectedLineString = GlobalItems.Unit_Linear.ConvertPlainText(sideLen, true);
                                        }
                                    }
                                }
                            }
                            // redraw
                            RunOnUiThread(() =>
                            {
                                skiaCanvas.Invalidate();
                            });
                        }
                    }

                    // The gesture is folded into the matrix in the order the draw applies it,
                    // scale then rotation then translation, so the picture does not jump on
                    // release. If the result cannot be inverted, the inverse falls back to
                    // identity.
                    SKMatrix matrixTranslation = SKMatrix.MakeTranslation(mTranslation.X, mTranslation.Y);
                    SKMatrix matrixRotation = SKMatrix.MakeRotationDegrees(mRotation, mRotationCentre.X, mRotationCentre.Y);
                    SKMatrix matrixScale = SKMatrix.MakeScale(mScale, mScale, mScaleCentre.X, mScaleCentre.Y);

                    SKMatrix.PreConcat(ref mMatrix, matrixScale);
                    SKMatrix.PreConcat(ref mMatrix, matrixRotation);
                    SKMatrix.PreConcat(ref mMatrix, matrixTranslation);
                    if (!mMatrix.TryInvert(out mMatrixInv))
                    {
                        mMatrixInv = SKMatrix.MakeIdentity();
                    }
                    mTranslation = new SKPoint();
                    mRotation = 0;
                    mRotationCentre = new SKPoint();
                    // Total zoom is multiplied by this gesture's zoom before mScale returns to 1;
                    // two pinches of 1.5 and 2 give a total of 3.
                    mScaleTot2D *= (float)mScale;
                    mScale = 1;
                    mScaleCentre = new SKPoint();

                    // redraw
                    skiaCanvas.Invalidate();

                    // The two-finger flag is cleared only here, after a commit, so a tap right
                    // after a pinch is judged on its own.
                    vmDM.flagGestureTwoFingers = false;
                }
                if (doubleTap2D)
                {
                    // Double tap resets the pan, zoom and rotation of the 2D view to identity.
                    mMatrix = SKMatrix.MakeIdentity();
                    mMatrixInv = SKMatrix.MakeIdentity();
                    mTranslation = new SKPoint();
                    mRotation = 0;
                    mRotationCentre = new SKPoint();
                    mScaleTot2D = 1.0f;
                    mScale = 1;
                    mScaleCentre = new SKPoint();
                    // redraw
                    skiaCanvas.Invalidate();

                }
            }
            else
            {
                // Free 3D branch: two fingers pan and zoom without rotation, and one finger orbits
                // the projection instead of panning.
                bool viewHasTransformed = false;
                bool doubleTap3D = false;
                try
                {
                    switch (evt.ActionMasked)
                    {
                        case MotionEventActions.Down:
                            mGestureInProgress = true;
                            mPtrID1 = evt.GetPointerId(evt.ActionIndex);
                            float d1x = evt.GetX(mPtrID1);
                            float d1y = evt.GetY(mPtrID1);
                            mTouch1 = GetCanvasPoint3D(d1x, d1y);
                            break;
                        case MotionEventActions.PointerDown:
                            vmDM.flagGestureTwoFingers = true;
                            mGestureInProgress = true;
                            mPtrID2 = evt.GetPointerId(evt.ActionIndex);
                            float d2x = evt.GetX(mPtrID2);
                            float d2y = evt.GetY(mPtrID2);
                            mTouch2 = GetCanvasPoint3D(d2x, d2y);
                            break;
                        case MotionEventActions.Move:
                            if (mGestureInProgress)
                            {
                                SKPoint p1, p2; p1 = p2 = new SKPoint();
                                if (mPtrID1 >= 0)
                                {
                                    p1 = GetCanvasPoint3D(evt.GetX(mPtrID1), evt.GetY(mPtrID1));
                                }
                                if (mPtrID2 >= 0)
                                {
                                    p2 = GetCanvasPoint3D(evt.GetX(mPtrID2), evt.GetY(mPtrID2));
                                }

                                if (mPtrID2 >= 0) // two touches
                                {
                                    mTranslation = CalcTranslation(CalcCentre(mTouch1, mTouch2), CalcCentre(p1, p2));
                                    mScale = CalcScale(mTouch1, p1, mTouch2, p2);
                                    mScaleCentre = CalcCentre(mTouch1, mTouch2);
                                    // redraw
                                    skiaCanvas.Invalidate();
                                }
                                else
                                {
                                    p1 = GetCanvasPoint3D(evt.GetX(mPtrID1), evt.GetY(mPtrID1));
                                    // A one-finger drag turns horizontal and vertical movement
                                    // into orbit and elevation at π per drawing unit, so a drag of
                                    // 0.5 units to the right gives an orbit of π/2. The false flag
                                    // passes the values as a preview.
                                    double orbit = (p1.X - mTouch1.X) * Math.PI;
                                    double elevation = (p1.Y - mTouch1.Y) * Math.PI;

                                    vmDM.mOrbitInProgress = (float)orbit;
                                    vmDM.mElevationInProgress = (float)elevation;
                                    vmDM.mBravodexProj.UpdateOrbitAndElevation(orbit, elevation, false);
                                }
                            }
                            break;
                        case MotionEventActions.PointerUp:
                            mPtrID2 = -1;
                            if (mGestureInProgress)
                            {
                                mGestureInProgress = false;
                                viewHasTransformed = true;
                            }
                            break;
                        case MotionEventActions.Up:
                            mPtrID1 = -1;
                            if (!vmDM.flagGestureTwoFingers)
                            {
                                long tsCurrTime = evt.EventTime;
                                if (vmDM.tsTouchUp > 0)
                                {
                                    long tsWait = tsCurrTime - vmDM.tsTouchUp;
                                    if (tsWait >= 100 && tsWait <= 300) doubleTap3D = true;
                                }

                                vmDM.tsTouchUp = tsCurrTime;
                            }
                                
                            if (mGestureInProgress)
                            {
                                mGestureInProgress = false;
                                viewHasTransformed = true;
                            }
                            break;
                        case MotionEventActions.Cancel:
                            mPtrID2 = -1;
                            mPtrID1 = -1;
                            if (mGestureInProgress)
                            {
                                mGestureInProgress = false;
                                viewHasTransformed = true;
                            }
                            break;
                    }
                }
                catch (Exception v)
                {
                    Android.Util.Log.Debug("SkiaCanvas_Touch", "Exception: " + v.ToString());
                }

                if (viewHasTransformed)
                {
                    if (!vmDM.flagGestureTwoFingers && Math.Sqrt(mTranslation.X * mTranslation.X + mTranslation.Y * mTranslation.Y) < 0.01)
                    {
                        // Tap selection works as in the 2D branch, with the 3D total zoom setting
                        // the hit radius.
                        double threshold = 0.07 / mScaleTot3D;
                        if (PointTapLocs.Count > 0)
                        {
                            double[] dpt = new double[] { mTouch1.X, mTouch1.Y };
                            int idxPt = UtilityClass.MinDistance2D(PointTapLocs, dpt, threshold);
                            SelectedPoint = idxPt;
                            if (idxPt >= 0)
                            {
                                SP_CoordinateStrings = vmDM.mMeasurement.GetPointCoordinateStrings(idxPt, vmDM.mProjMode);
                                SelectedLine = -1;
                                SelectedLineString = "";
                            }
                            else
                            {
                                if (vmDM.mMeasurement.Mode != BravodexModes.TrajectoryCart)
                                {
                                    int idxLn = UtilityClass.MinDistance2DLines(PointTapLocs, dpt, threshold);
                                    SelectedLine = idxLn;
                                    if (idxLn >= 0)
                                    {
                                        double sideLen;

                                        if (idxLn == 0)
                                        {
                                            sideLen = vmDM.mMeasurement.GetLastLegStep(vmDM.mProjMode == ProjectionModeEnum.PlanView);
                                        }
                                        else
                                        {
                                            sideLen = vmDM.mMeasurement.GetStep((vmDM.mMeasurement.Mode == BravodexModes.Traj3D ? !GlobalItems.S.Flag3DPointsClosePathEnds : !GlobalItems.S.Flag3DTrajClosePathEnds), vmDM.mProjMode == ProjectionModeEnum.PlanView, SelectedLine);
                                        }
                                        if (!double.IsNaN(sideLen))
                                        {
                                            SelectedLineString = GlobalItems.Unit_Linear.ConvertPlainText(sideLen, true);
                                        }
                                    }
                                }       
                            }
                            // redraw
                            RunOnUiThread(() =>
                            {
                                skiaCanvas.Invalidate();
                            });
                        }
                    }

                    // There is no rotation term here, since the 3D view turns by orbit instead.
                    SKMatrix matrixTranslation = SKMatrix.MakeTranslation(mTranslation.X, mTranslation.Y);
                    SKMatrix matrixScale = SKMatrix.MakeScale(mScale, mScale, mScaleCentre.X, mScaleCentre.Y);

                    SKMatrix.PreConcat(ref mMatrix3D, matrixScale);
                    SKMatrix.PreConcat(ref mMatrix3D, matrixTranslation);
                    if (!mMatrix3D.TryInvert(out mMatrix3DInv))
                    {
                        mMatrix3DInv = SKMatrix.MakeIdentity();
                    }
                    mTranslation = new SKPoint();
                    mRotation = 0;
                    mRotationCentre = new SKPoint();
                    // The 3D total zoom accumulates separately from the 2D one.
                    mScaleTot3D *= (float)mScale;
                    mScale = 1;
                    mScaleCentre = new SKPoint();
                    // The orbit and elevation preview is committed only when the gesture was a
                    // one-finger drag. The in-progress values are cleared once committed.
                    if (!vmDM.flagGestureTwoFingers)
                    {
                        vmDM.mBravodexProj.UpdateOrbitAndElevation(vmDM.mOrbitInProgress, vmDM.mElevationInProgress, true);
                        vmDM.mOrbitInProgress = 0;
                        vmDM.mElevationInProgress = 0;
                    }
                    // redraw
                    skiaCanvas.Invalidate();

                    vmDM.flagGestureTwoFingers = false;
                }
                if (doubleTap3D)
                {
                    // Double tap resets the 3D framing and returns the camera to orbit 0 and
                    // elevation π/6.
                    mMatrix3D = SKMatrix.MakeIdentity();
                    mMatrix3DInv = SKMatrix.MakeIdentity();
                    mTranslation = new SKPoint();
                    mScaleTot3D = 1.0f;
                    mScale = 1;
                    mScaleCentre = new SKPoint();
                    vmDM.mElevationInProgress = 0;
                    vmDM.mOrbitInProgress = 0;
                    vmDM.mBravodexProj.SetOrbitAndElevation(0.0, Math.PI / 6); // partly isometric
                }
            }
        }

        /// <summary>
        /// Layout changes refresh CanvasSize and CanvasScale from the view's new bounds.
        /// </summary>
        private void SkiaCanvas_LayoutChange(object sender, View.LayoutChangeEventArgs e)
        {
            int w = e.Right - e.Left;
            int h = e.Bottom - e.Top;

            CalculateCanvas(w, h);
        }

        /// <summary>
        /// One drawing unit equals the shorter canvas side in pixels. On 1080 x 1920 px the scale
        /// is 1080, so the width spans -0.5..0.5 units and the height about -0.89..0.89.
        /// </summary>
        void CalculateCanvas(float width, float height)
        {
            CanvasSize = new SKSize(width, height);
            if (width < height)
            {
                CanvasScale = width * 1.0f;
            }
            else
            {
                CanvasScale = height * 1.0f;
            }
        }

        /// <summary>
        /// Renders the drawing into a 1024 x 1200 bitmap at 1200 px per unit, with value banner and
        /// leg labels but no selection marks, and writes it as PNG under the export directory.
        /// Returns the file path, or an empty string if compression fails.
        /// </summary>
        string SkiaCanvas_PaintBitmap(string filename)
        {
            SKBitmap bitmap = new SKBitmap(1024, 1200, SKColorType.Rgba8888, SKAlphaType.Opaque);
            SKCanvas canvas = new SKCanvas(bitmap);
            SkiaCanvas_Draw_NormCanvas(canvas, new SKSize(1024, 1200), 1200, false, true, true);

            string dirPath = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + @"/bravodex/" + UtilityClass.ExportPath;
            // The export directory is created on first use; Directory.CreateDirectory also creates
            // missing parent folders.
            if (!System.IO.Directory.Exists(dirPath)) { System.IO.Directory.CreateDirectory(dirPath); }

            string fileDest = System.IO.Path.Combine(dirPath, filename);
            // FileMode.Create replaces any existing file with the same name.
            System.IO.FileStream stream = new System.IO.FileStream(fileDest, System.IO.FileMode.Create);
            bool successful = bitmap.ToBitmap().Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
            stream.Close();
            if (successful)
            {
                return fileDest;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes a PDF. Page 1 holds the drawing at 1024 px per unit on a 1024 x 1200 page;
        /// outside TrajectoryCart mode, as many further pages follow as the list of leg strings
        /// needs.
        /// </summary>
        string SkiaCanvas_PaintPDF(string filename, string title)
        {
            string dirPath = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + @"/bravodex/" + UtilityClass.ExportPath;
            if (!System.IO.Directory.Exists(dirPath)) { System.IO.Directory.CreateDirectory(dirPath); }

            string fileDest = System.IO.Path.Combine(dirPath, filename);

            SKDocumentPdfMetadata s_metadata = new SKDocumentPdfMetadata
            {
                Author = "Bravodex®",
                Creator = "Bravodex®",
                Producer = "Bravodex®",
                Creation = DateTime.Now,
                Title = title
            };

            // Both using blocks dispose the stream and document after Close finishes the file.
            using (SKFileWStream wstream = new SKFileWStream(fileDest))
            using (SKDocument document = SKDocument.CreatePdf(wstream, s_metadata))
            {
                using (var paint = new SKPaint())
                {
                    // configure paint here
                    paint.TextSize = 64.0f;
                    paint.IsAntialias = true;
                    paint.Color = (SKColor)0xFF9CAFB7;
                    paint.IsStroke = true;
                    paint.StrokeWidth = 3;
                    paint.TextAlign = SKTextAlign.Center;

                    // Page 1
                    int pageWidth = 1024;
                    int pageHeight = 1200;
                    using (SKCanvas canvas = document.BeginPage(pageWidth, pageHeight))
                    {

                        SkiaCanvas_Draw_NormCanvas(canvas, new SKSize(pageWidth, pageHeight), pageWidth, false, true, true);
                    }

                    // Legs (PDF only)
                    if (GlobalItems.BravodexMode != BravodexModes.TrajectoryCart)
                    {
                        bool closePathEnds = false;
                        if (GlobalItems.BravodexMode == BravodexModes.Traj3D)
                            closePathEnds = GlobalItems.S.Flag3DPointsClosePathEnds;
                        else if (GlobalItems.BravodexMode == BravodexModes.TrajectoryCart)
                            closePathEnds = GlobalItems.S.Flag3DTrajClosePathEnds;
                        else if (GlobalItems.BravodexMode == BravodexModes.PolyCam)
                            closePathEnds = GlobalItems.S.FlagPolygonClosePathEnds;

                        // Leg strings come from GetSidesText with the negated close-path flag of
                        // the current mode.
                        List<string> strings = vmDM.mMeasurement.GetSidesText(vmDM.mProjMode == ProjectionModeEnum.PlanView, !closePathEnds, true, false);

                        // idxZero is the first leg string not yet drawn, and each page returns the
                        // next one; with 38 rows per page, 50 strings give two pages.
                        int idxZero = 0;
                        while (idxZero < strings.Count)
                        {
                            using (SKCanvas canvas = document.BeginPage(pageWidth, pageHeight))
                            {
                                idxZero = SkiaCanvas_DrawSideLengths(canvas, pageWidth, pageHeight, pageWidth, strings, idxZero);
                            }
                        }
                    }
                }
                document.Close();
            }
            return fileDest;
        }

        /// <summary>
        /// Paint handler: recomputes the canvas metrics when the surface size differs from the last
        /// layout, then draws with on-screen colours, without the value banner and with leg labels.
        /// </summary>
        void SkiaCanvas_PaintSurface(object sender, SkiaSharp.Views.Android.SKPaintSurfaceEventArgs e)
        {
            SKImageInfo info = e.Info;
            SKCanvas canvas = e.Surface.Canvas;

            int width = e.Info.Width;
            int height = e.Info.Height;

            if ((CanvasSize.Width != width) ||
                    (CanvasSize.Height != height))
            {
                CalculateCanvas(width, height);
            }
            SkiaCanvas_Draw_NormCanvas(canvas, CanvasSize, CanvasScale, true, false, true);
        }

        // Setup drawing colours etc
        SKPaint whiteStrokePaint = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.White,
            StrokeWidth = 2f,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true
        };

        /// <summary>
        /// Paints come in on-screen and export pairs chosen at the start of each draw. Their stroke
        /// widths and the last-leg dash are rewritten on every draw, so the values set here are
        /// only starting values.
        /// </summary>
        SKPaint whiteFillPaint = new SKPaint
        {
            Style = SKPaintStyle.Fill,
            Color = SKColors.White
        };

        SKPaint highlightFillPaint = new SKPaint
        {
            Style = SKPaintStyle.Fill,
            Color = SKColors.GreenYellow
        };

        /// <summary>
        /// Dotted paint for the closing leg on screen; lastLegOnWhiteStrokePaint is its export
        /// counterpart.
        /// </summary>
        SKPaint lastLegStrokePaint = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.LightGray,
            StrokeWidth = 2f,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true,
            PathEffect = SKPathEffect.CreateDash(new float[] { 1f, 3f }, 0f)
        };

        SKPaint blackStrokePaint = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.DimGray,
            StrokeWidth = 2f,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true
        };

        SKPaint blackFillPaint = new SKPaint
        {
            Style = SKPaintStyle.Fill,
            Color = SKColors.DimGray
        };


        /// <summary>
        /// Fill for the last point in exports.
        /// </summary>
        SKPaint highlightOnWhiteFillPaint = new SKPaint
        {
            Style = SKPaintStyle.Fill,
            Color = new SKColor(0, 164, 130)
        };

        SKPaint lastLegOnWhiteStrokePaint = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.DarkGray,
            StrokeWidth = 2f,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true,
            PathEffect = SKPathEffect.CreateDash(new float[] { 1f, 3f }, 0f)
        };

        SKPaint greenStrokePaint = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.GreenYellow,
            StrokeWidth = 2f,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true
        };

        SKPaint redStrokePaint = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.Red,
            StrokeWidth = 2f,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true
        };

        SKPaint yellowStrokePaint = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.Yellow,
            StrokeWidth = 2f,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true
        };
        /// <summary>
        /// Stroke for a selected leg. It starts identical to yellowStrokePaint but is drawn
        /// thicker, 0.0125 instead of 0.008 units divided by zoom.
        /// </summary>
        SKPaint yellowThickStrokePaint = new SKPaint
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.Yellow,
            StrokeWidth = 2f,
            StrokeCap = SKStrokeCap.Round,
            IsAntialias = true
        };

        /// <summary>
        /// Draws the measurement into any canvas: the screen, the PNG bitmap or a PDF page. size
        /// and scale give the target size and pixels per unit; showOnScreen picks colours and
        /// enables selection marks, showValue adds the result banner, and showDistances adds leg
        /// labels. It also refills PointTapLocs.
        /// </summary>
        void SkiaCanvas_Draw_NormCanvas(SKCanvas canvas, SKSize size, float scale,
                bool showOnScreen = true, bool showValue = false, bool showDistances = false)
        {
            // On screen, the background is a resource colour with white strokes and fills; exports
            // use a white background, DimGray strokes and fills, and a darker highlight.
            SKColor c = (showOnScreen ? new SKColor((uint)GetColor(Resource.Color.bravodexWhiteSmoke)) : SKColors.White);
            SKPaint st = (showOnScreen ? whiteStrokePaint : blackStrokePaint);
            SKPaint fi = (showOnScreen ? whiteFillPaint : blackFillPaint);
            SKPaint hi = (showOnScreen ? highlightFillPaint : highlightOnWhiteFillPaint);
            SKPaint la = (showOnScreen ? lastLegStrokePaint : lastLegOnWhiteStrokePaint);

            // The origin moves to the canvas centre and one unit becomes scale pixels. Save marks
            // this state, so the Restore below drops the pan and zoom but keeps the centring for
            // the overlays.
            canvas.Clear(c);
            canvas.Translate(size.Width / 2, size.Height / 2);
            canvas.Scale((float)scale);
            canvas.Save();
            // Concat the pan/zoom/rotate matrix
            if (vmDM == null) return;
            // The lock on vmDM.Points is held for the whole draw, so code that locks the same list
            // cannot change it while lines and dots are drawn.
            lock (vmDM.Points)
            {
                float s;
                // The committed matrix of the active projection is applied, and s is the total
                // zoom including the gesture in progress.
                if (vmDM.mProjMode==ProjectionModeEnum.Free3D)
                {
                    canvas.Concat(ref mMatrix3D);
                    s = mScaleTot3D * (float)mScale;
                }
                else
                {
                    canvas.Concat(ref mMatrix);
                    s = mScaleTot2D * (float)mScale;
                }
                // The in-progress gesture is applied as scale, then rotation (flat views only),
                // then translation, the same order used to commit it on release.
                canvas.Scale((float)mScale, (float)mScale, mScaleCentre.X, mScaleCentre.Y);   // on this gesture
                if (vmDM.mProjMode != ProjectionModeEnum.Free3D)
                {
                    canvas.RotateDegrees(mRotation, mRotationCentre.X, mRotationCentre.Y);
                }
                canvas.Translate(mTranslation.X, mTranslation.Y);                     // on this gesture

                // Widths are divided by zoom so lines look the same at any zoom: 0.01 units is
                // 10.8 px on a 1080 px short side at zoom 1, and still 10.8 px at zoom 2, where
                // the width becomes 0.005.
                st.StrokeWidth = 0.01f / s;
                la.StrokeWidth = 0.01f / s;
                // The closing leg's dash intervals are 0.5 and 1.5 stroke widths, rebuilt on each
                // draw because the width changes.
                float gap = la.StrokeWidth * 0.5f;
                float on = la.StrokeWidth * 1.5f;
                la.PathEffect = SKPathEffect.CreateDash(new float[] { gap, on }, 0.0f);
                greenStrokePaint.StrokeWidth = 0.01f / s;
                redStrokePaint.StrokeWidth = 0.01f / s;
                yellowStrokePaint.StrokeWidth = 0.008f / s;
                yellowThickStrokePaint.StrokeWidth = 0.0125f / s;

                // Dots shrink once there are 8 or more points: radius 0.012 instead of 0.020 and
                // selection ring 0.018 instead of 0.026, both divided by zoom.
                float rad = ((vmDM.Points.Count >= 8) ? 0.012f : 0.020f) / s;
                float rad2 = ((vmDM.Points.Count >= 8) ? 0.018f : 0.026f) / s;

                // Index of the drawn selected point
                int ip = -1;

                // Record the location for connection points and draw the thick line for the last leg if relevant
                PointTapLocs.Clear();

                // Without a projection object nothing is drawn beyond the cleared background.
                if (vmDM == null) return;
                if (vmDM.mBravodexProj == null) return;

                if (vmDM.Points != null)
                {
                    if (vmDM.Points.Count > 0)
                    {
                        // Only XYZ[0] and XYZ[1] are drawn, with Y negated because canvas y grows
                        // downward.
                        int iLast = vmDM.Points.Count - 1;
                        // iCon counts Connect points so that SelectedPoint, an index into
                        // PointTapLocs, can be matched to a point.
                        int iCon = -1;

                        // Draw the closing leg between last and first point if enabled
                        if (((GlobalItems.BravodexMode == BravodexModes.Traj3D && GlobalItems.S.Flag3DPointsLastLeg) || (GlobalItems.BravodexMode == BravodexModes.PolyCam && GlobalItems.S.FlagPolygonLastLeg)))
                        {
                            // The closing leg is drawn only for Traj3D with Flag3DPointsLastLeg or
                            // PolyCam with FlagPolygonLastLeg. On screen it turns thick yellow
                            // when leg 0 is selected.
                            if (showOnScreen && SelectedLine == 0)
                                canvas.DrawLine((float)vmDM.Points[0].XYZ[0], -(float)vmDM.Points[0].XYZ[1], (float)vmDM.Points[iLast].XYZ[0], -(float)vmDM.Points[iLast].XYZ[1], yellowThickStrokePaint);
                            else
                                canvas.DrawLine((float)vmDM.Points[0].XYZ[0], -(float)vmDM.Points[0].XYZ[1], (float)vmDM.Points[iLast].XYZ[0], -(float)vmDM.Points[iLast].XYZ[1], la);
                        }
                        // Every consecutive pair is joined whatever the point type; leg i runs
                        // from point i-1 to point i.
                        for (int i = 1; i < vmDM.Points.Count; i++)
                        {
                            if (showOnScreen && i == SelectedLine)
                                canvas.DrawLine((float)vmDM.Points[i].XYZ[0], -(float)vmDM.Points[i].XYZ[1], (float)vmDM.Points[i - 1].XYZ[0], -(float)vmDM.Points[i - 1].XYZ[1], yellowThickStrokePaint);
                            else 
                                canvas.DrawLine((float)vmDM.Points[i].XYZ[0], -(float)vmDM.Points[i].XYZ[1], (float)vmDM.Points[i - 1].XYZ[0], -(float)vmDM.Points[i - 1].XYZ[1], st);
                        
                        }

                        // Only Connect points get a dot and a tap location. The last point uses
                        // the highlight fill, the selected one gets a ring, and ip keeps its index
                        // in Points.
                        for (int i = 0; i < vmDM.Points.Count; i++)
                        {
                            if (vmDM.Points[i].BravodexPointType == BravodexPoint.BravodexPointTypeEnum.Connect)
                            {
                                // beginning of this leg
                                iCon++;
                                // record all these points ready to give touch coordinate for highlighting
                                PointTapLocs.Add(new double[] { vmDM.Points[i].XYZ[0], -(vmDM.Points[i].XYZ[1]) });

                                // Base circle
                                canvas.DrawCircle((float)vmDM.Points[i].XYZ[0], -(float)vmDM.Points[i].XYZ[1], rad, (i == iLast ? hi : fi));

                                // circle around the selected one
                                if (SelectedPoint == iCon & showOnScreen)
                                {
                                    canvas.DrawCircle((float)vmDM.Points[i].XYZ[0], -(float)vmDM.Points[i].XYZ[1], rad2, yellowStrokePaint);
                                    ip = i;
                                }
                            }
                        }
                    }
                }

                // Back to the centred, unzoomed canvas. Later overlays sit at fixed screen
                // positions, and leg labels map their anchors through their own matrix.
                canvas.Restore();

                // Arrows (to illustrate gestures) in onscreen mode
                if (vmDM.mDisplayGestureGuideLevel > 0)
                {
                    // With a gesture guide level above 0, a translucent square from -0.6 to 0.6
                    // units covers the drawing and the matching arrows and finger images are
                    // drawn. Every level returns early, so selection text, leg labels and value
                    // banner are skipped meanwhile.
                    SKBitmap imgFingers = Android.Graphics.BitmapFactory.DecodeResource(Resources, Resource.Drawable.fingers).ToSKBitmap();
                    SKPaint dotPaint = new SKPaint()
                    {
                        Style = SKPaintStyle.Fill,
                        Color = c.WithAlpha(228)
                    };
                    canvas.DrawRect(-0.6f, -0.6f, 1.2f, 1.2f, dotPaint);

                    greenStrokePaint.StrokeWidth = 0.01f / s;
                    redStrokePaint.StrokeWidth = 0.01f / s;

                    var idx = vmDM.mDisplayGestureGuideLevel;

                    switch (idx)
                    {
                        // Level 1: green arrows point outward along the diagonal at ±0.35, red
                        // ones point inward near the centre, with finger images between them.
                        case 1:   // left/right rotate
                            canvas.DrawLine(-0.35f, 0.35f, -0.27f, 0.27f, greenStrokePaint);
                            canvas.DrawLine(-0.35f, 0.35f, -0.35f, 0.32f, greenStrokePaint);
                            canvas.DrawLine(-0.35f, 0.35f, -0.32f, 0.35f, greenStrokePaint);

                            canvas.DrawLine(0.35f, -0.35f, 0.27f, -0.27f, greenStrokePaint);
                            canvas.DrawLine(0.35f, -0.35f, 0.35f, -0.32f, greenStrokePaint);
                            canvas.DrawLine(0.35f, -0.35f, 0.32f, -0.35f, greenStrokePaint);

                            canvas.DrawLine(-0.05f, 0.05f, -0.13f, 0.13f, redStrokePaint);
                            canvas.DrawLine(-0.05f, 0.05f, -0.05f, 0.08f, redStrokePaint);
                            canvas.DrawLine(-0.05f, 0.05f, -0.08f, 0.05f, redStrokePaint);

                            canvas.DrawLine(0.05f, -0.05f, 0.13f, -0.13f, redStrokePaint);
                            canvas.DrawLine(0.05f, -0.05f, 0.05f, -0.08f, redStrokePaint);
                            canvas.DrawLine(0.05f, -0.05f, 0.08f, -0.05f, redStrokePaint);

                            canvas.DrawBitmap(imgFingers, new SKRect(-0.27f, 0.13f, -0.13f, 0.27f), null);
                            canvas.DrawBitmap(imgFingers, new SKRect(0.13f, -0.27f, 0.27f, -0.13f), null);

                            return; // end of this draw

                        // Level 2: two green 25-degree arcs near the left and right of a circle of
                        // radius 0.275, and two red ones near the top and bottom, each with
                        // arrowheads.
                        case 2:   // left/right rotate via tilt
                            canvas.DrawBitmap(imgFingers, new SKRect(-0.27f, 0.13f, -0.13f, 0.27f), null);
                            canvas.DrawBitmap(imgFingers, new SKRect(0.13f, -0.27f, 0.27f, -0.13f), null);

                            SKRect rarc = new SKRect(-0.275f, -0.275f, 0.275f, 0.275f); // where arc fits in
                            using (SKPath arc = new SKPath())
                            {
                                arc.AddArc(rarc, (float)(155 + 0), (float)(25));
                                arc.AddArc(rarc, (float)(-25 + 0), (float)(25));
                                canvas.DrawPath(arc, greenStrokePaint);
                            }

                            canvas.DrawLine(-0.275f, 0f, -0.305f, 0.03f, greenStrokePaint);
                            canvas.DrawLine(-0.275f, 0f, -0.245f, 0.03f, greenStrokePaint);
                            canvas.DrawLine(0.275f, 0f, 0.305f, -0.03f, greenStrokePaint);
                            canvas.DrawLine(0.275f, 0f, 0.245f, -0.03f, greenStrokePaint);

                            using (SKPath arc = new SKPath())
                            {
                                arc.AddArc(rarc, (float)(115), (float)(-25));
                                arc.AddArc(rarc, (float)(-65), (float)(-25));
                                canvas.DrawPath(arc, redStrokePaint);
                            }
                            canvas.DrawLine(0f, -0.275f, 0.03f, -0.305f, redStrokePaint);
                            canvas.DrawLine(0f, -0.275f, 0.03f, -0.245f, redStrokePaint);
                            canvas.DrawLine(0f, 0.275f, -0.03f, 0.305f, redStrokePaint);
                            canvas.DrawLine(0f, 0.275f, -0.03f, 0.245f, redStrokePaint);
                            return;

                        // Level 3: four green arrows from 0.1 to 0.21 units out along both axes
                        // around one finger image. Levels 4 and 5 keep only the vertical or the
                        // horizontal pair; level 6 draws all four further out, 0.16 to 0.27, with
                        // two finger images.
                        case 3: // swipe in '+'
                            canvas.DrawLine(0f, -0.100f, 0f, -0.210f, greenStrokePaint);
                            canvas.DrawLine(0f, -0.210f, -0.03f, -0.180f, greenStrokePaint);
                            canvas.DrawLine(0f, -0.210f, 0.03f, -0.180f, greenStrokePaint);
                            canvas.DrawLine(0f, 0.100f, 0f, 0.210f, greenStrokePaint);
                            canvas.DrawLine(0f, 0.210f, -0.03f, 0.180f, greenStrokePaint);
                            canvas.DrawLine(0f, 0.210f, 0.03f, 0.180f, greenStrokePaint);
                            canvas.DrawLine(-0.100f, 0f, -0.210f, 0f, greenStrokePaint);
                            canvas.DrawLine(-0.210f, 0f, -0.180f, -0.03f, greenStrokePaint);
                            canvas.DrawLine(-0.210f, 0f, -0.180f, 0.03f, greenStrokePaint);
                            canvas.DrawLine(0.100f, 0f, 0.210f, 0f, greenStrokePaint);
                            canvas.DrawLine(0.210f, 0f, 0.180f, -0.03f, greenStrokePaint);
                            canvas.DrawLine(0.210f, 0f, 0.180f, 0.03f, greenStrokePaint);

                            canvas.DrawBitmap(imgFingers, new SKRect(-0.07f, -0.07f, 0.07f, 0.07f), null);

                            return;

                        case 4: // swipe up/down
                            canvas.DrawLine(0f, -0.100f, 0f, -0.210f, greenStrokePaint);
                            canvas.DrawLine(0f, -0.210f, -0.03f, -0.180f, greenStrokePaint);
                            canvas.DrawLine(0f, -0.210f, 0.03f, -0.180f, greenStrokePaint);
                            canvas.DrawLine(0f, 0.100f, 0f, 0.210f, greenStrokePaint);
                            canvas.DrawLine(0f, 0.210f, -0.03f, 0.180f, greenStrokePaint);
                            canvas.DrawLine(0f, 0.210f, 0.03f, 0.180f, greenStrokePaint);

                            canvas.DrawBitmap(imgFingers, new SKRect(-0.07f, -0.07f, 0.07f, 0.07f), null);

                            return;

                        case 5: // swipe left/right
                            canvas.DrawLine(-0.100f, 0f, -0.210f, 0f, greenStrokePaint);
                            canvas.DrawLine(-0.210f, 0f, -0.180f, -0.03f, greenStrokePaint);
                            canvas.DrawLine(-0.210f, 0f, -0.180f, 0.03f, greenStrokePaint);
                            canvas.DrawLine(0.100f, 0f, 0.210f, 0f, greenStrokePaint);
                            canvas.DrawLine(0.210f, 0f, 0.180f, -0.03f, greenStrokePaint);
                            canvas.DrawLine(0.210f, 0f, 0.180f, 0.03f, greenStrokePaint);

                            canvas.DrawBitmap(imgFingers, new SKRect(-0.07f, -0.07f, 0.07f, 0.07f), null);

                            return;

                        case 6: // diagonal
                            canvas.DrawLine(0f, -0.160f, 0f, -0.270f, greenStrokePaint);
                            canvas.DrawLine(0f, -0.270f, -0.03f, -0.240f, greenStrokePaint);
                            canvas.DrawLine(0f, -0.270f, 0.03f, -0.240f, greenStrokePaint);
                            canvas.DrawLine(0f, 0.160f, 0f, 0.270f, greenStrokePaint);
                            canvas.DrawLine(0f, 0.270f, -0.03f, 0.240f, greenStrokePaint);
                            canvas.DrawLine(0f, 0.270f, 0.03f, 0.240f, greenStrokePaint);
                            canvas.DrawLine(-0.160f, 0f, -0.270f, 0f, greenStrokePaint);
                            canvas.DrawLine(-0.270f, 0f, -0.240f, -0.03f, greenStrokePaint);
                            canvas.DrawLine(-0.270f, 0f, -0.240f, 0.03f, greenStrokePaint);
                            canvas.DrawLine(0.160f, 0f, 0.270f, 0f, greenStrokePaint);
                            canvas.DrawLine(0.270f, 0f, 0.240f, -0.03f, greenStrokePaint);
                            canvas.DrawLine(0.270f, 0f, 0.240f, 0.03f, greenStrokePaint);

                            canvas.DrawBitmap(imgFingers, new SKRect(-0.14f, 0f, -0.0f, 0.14f), null);
                            canvas.DrawBitmap(imgFingers, new SKRect(0.0f, -0.14f, 0.14f, -0.0f), null);

                            return;

                        // Any other level draws only the translucent square.
                        default:
                            return;
                    }

                }

                // Draw the coordinates of the selected point
                if (showOnScreen && ip >= 0)
                {
                    // Text overlays use a scale of 0.005, giving 200 text units per drawing unit,
                    // and heightFine is half the canvas height in those units. On a 1080 x 1920
                    // canvas with scale 1080 that is 177.8; the right edge sits at 100, so x = 99
                    // - width leaves one unit of margin.
                    canvas.Save();
                    canvas.Scale(0.005f);
                    float heightFine = (float)size.Height / ((float)scale * 2 * 0.005f);

                    SKPaint textPaint = new SKPaint
                    {
                        Color = SKColors.Black,
                        Style = SKPaintStyle.Fill,
                        TextAlign = SKTextAlign.Left,
                        TextSize = 10,
                        Typeface = typeface
                    };

                    // Measure text
                    SKRect b0 = new SKRect(); SKRect b1 = new SKRect(); SKRect firstBounds = new SKRect();
                    // Each line is measured so the lines stack upward from the bottom edge, third
                    // line lowest when present. Without a third line firstBounds stays empty, so
                    // the stack starts right at the bottom.
                    textPaint.MeasureText(SP_CoordinateStrings[0], ref b0);
                    textPaint.MeasureText(SP_CoordinateStrings[1], ref b1);
                    // Measure overall block
                    float width = Math.Max(b0.Width, b1.Width);
                    float height = b0.Height + b1.Height;
                    if (!string.IsNullOrEmpty(SP_CoordinateStrings[2]))
                    {
                        textPaint.MeasureText(SP_CoordinateStrings[2], ref firstBounds);
                        width = Math.Max(width, firstBounds.Width);
                        height += firstBounds.Height;
                    }

                    //Print from right text top left
                    // Find X of text
                    float x = 99 - width;
                    // Find Y of first text
                    float y = heightFine - firstBounds.Height * 0.2f;

                    // Flat/2D 3 lines of coordinates
                    if (!string.IsNullOrEmpty(SP_CoordinateStrings[2]))
                    {
                        // Bounds.Top is negative, so y minus (Height + Top) is y minus the text
                        // bottom; the lowest pixel of the text then sits on y. Each line then
                        // moves up 1.2 times its height.
                        float yy = y - (firstBounds.Height + firstBounds.Top);
                        canvas.DrawText(SP_CoordinateStrings[2], x, yy, textPaint);
                        y -= firstBounds.Height * 1.2f;
                    }
                    float yyy = y - (b1.Height + b1.Top);
                    canvas.DrawText(SP_CoordinateStrings[1], x, yyy, textPaint);
                    y -= b1.Height * 1.2f;
                    float yyyy = y - (b0.Height + b0.Top);
                    canvas.DrawText(SP_CoordinateStrings[0], x, yyyy, textPaint);

                    canvas.Restore();
                }

                // Draw the side length of the selected line
                if (showOnScreen && SelectedLine >= 0)
                {
                    // The selected leg length goes in the same bottom-right spot as point
                    // coordinates, with the same baseline rule.
                    canvas.Save();
                    canvas.Scale(0.005f);
                    float heightFine = (float)size.Height / ((float)scale * 2 * 0.005f);

                    SKPaint textPaint = new SKPaint
                    {
                        Color = SKColors.Black,
                        Style = SKPaintStyle.Fill,
                        TextAlign = SKTextAlign.Left,
                        TextSize = 10,
                        Typeface = typeface
                    };

                    // Measure text
                    SKRect bounds = new SKRect();
                    textPaint.MeasureText(SelectedLineString, ref bounds);

                    //Print from right text top left
                    // Find X of text
                    float x = 99 - bounds.Width;
                    // Find Y of text
                    float y = heightFine - bounds.Height * 0.2f - (bounds.Height+bounds.Top);

                    canvas.DrawText(SelectedLineString, x, y, textPaint);

                    canvas.Restore();
                }


                // Draw the distances between points
                if (showDistances && !mGestureInProgress && GlobalItems.S.PrintDimensionsOrLabels>0 && GlobalItems.BravodexMode!=BravodexModes.TrajectoryCart)
                {
                    // Leg labels appear only when requested, with no gesture in progress,
                    // PrintDimensionsOrLabels above 0 and the mode not TrajectoryCart.
                    // GetSidesText receives the negated close-path flag, and a true last argument
                    // when that setting is 2.
                    bool closePathEnds = false;
                    if (GlobalItems.BravodexMode == BravodexModes.Traj3D)
                        closePathEnds = GlobalItems.S.Flag3DPointsClosePathEnds;
                    else if (GlobalItems.BravodexMode == BravodexModes.TrajectoryCart)
                        closePathEnds = GlobalItems.S.Flag3DTrajClosePathEnds;
                    else if (GlobalItems.BravodexMode == BravodexModes.PolyCam)
                        closePathEnds = GlobalItems.S.FlagPolygonClosePathEnds;

                    List<string> strings = vmDM.mMeasurement.GetSidesText(vmDM.mProjMode == ProjectionModeEnum.PlanView, !closePathEnds, false, (GlobalItems.S.PrintDimensionsOrLabels == 2));

                    if (strings.Count > 0)
                    {
                        if (PointTapLocs.Count > 0)
                        {
                            canvas.Save();
                            // dMatrix rebuilds the full drawing transform: committed matrix, then
                            // gesture scale, rotation and translation. Anchors in PointTapLocs can
                            // then be mapped into the centred canvas and divided by 0.005 into
                            // text units.
                            SKMatrix dMatrix = SKMatrix.MakeIdentity();
                            if (vmDM.mProjMode == ProjectionModeEnum.Free3D)
                            {
                                SKMatrix.PreConcat(ref dMatrix, mMatrix3D);
                            }
                            else
                            {
                                SKMatrix.PreConcat(ref dMatrix, mMatrix);
                            }
                            SKMatrix matrixScale = SKMatrix.MakeScale((float)mScale, (float)mScale, mScaleCentre.X, mScaleCentre.Y);
                            SKMatrix.PreConcat(ref dMatrix, matrixScale);
                            
                            if (vmDM.mProjMode != ProjectionModeEnum.Free3D)
                            {
                                SKMatrix matrixRotation = SKMatrix.MakeRotation(mRotation, mRotationCentre.X, mRotationCentre.Y);
                                SKMatrix.PreConcat(ref dMatrix, matrixRotation);
                            }
                            SKMatrix matrixTranslation = SKMatrix.MakeTranslation(mTranslation.X, mTranslation.Y);
                            SKMatrix.PreConcat(ref dMatrix, matrixTranslation);
                            SKMatrix dMatrixInv = SKMatrix.MakeIdentity();
                            dMatrix.TryInvert(out dMatrixInv);

                            canvas.Scale(0.005f);
                            int idx = 0;
                            SKPaint textPaint = new SKPaint
                            {
                                Color = SKColors.Black,
                                Style = SKPaintStyle.Fill,
                                TextAlign = SKTextAlign.Left,
                                TextSize = showOnScreen ? (7) : 6,
                                Typeface = typeface                               
                            };
                            // Label text size is 7 on screen and 6 in exports, or 5 in exports
                            // when the setting is 2.
                            if (GlobalItems.S.PrintDimensionsOrLabels == 2 && !showOnScreen)
                            {
                                textPaint.TextSize = 5;
                            }
                            double[] rA = new double[2];
                            double[] rB = new double[2];

                            foreach (string text in strings)
                            {
                                SKRect bounds = new SKRect();
                                textPaint.MeasureText(text, ref bounds);
                                // Find location of a
                                int idxNxt = (idx + 1 < PointTapLocs.Count) ? (idx + 1) : 0;
                                // Label i belongs to the leg from anchor i to anchor i+1. The last
                                // label wraps to anchor 0, the closing leg, and the loop stops
                                // there when the mode hides its closing leg.
                                if (idxNxt == 0)
                                {
                                    // Don't draw the last leg if it is according to the flags in use
                                    if (GlobalItems.BravodexMode == BravodexModes.PolyCam && !GlobalItems.S.FlagPolygonLastLeg) break;
                                    if (GlobalItems.BravodexMode == BravodexModes.Traj3D && !GlobalItems.S.Flag3DPointsLastLeg) break;
                                }

                                double[] centre = new double[2];
                                float X, Y, x, y;

                                SKPoint point = dMatrix.MapPoint((float)PointTapLocs[idx][0], (float)PointTapLocs[idx][1]);

                                X = point.X;
                                Y = point.Y;

                                // Anchors are converted to text units to match the canvas's 0.005
                                // scale.
                                x = X / (0.005f);
                                y = Y / (0.005f);
                                rA[0] = x;
                                rA[1] = y;

                                point = dMatrix.MapPoint((float)PointTapLocs[idxNxt][0], (float)PointTapLocs[idxNxt][1]);

                                X = point.X;
                                Y = point.Y;

                                x = X / (0.005f);
                                y = Y / (0.005f);
                                rB[0] = x;
                                rB[1] = y;

                                for (int i = 0; i < 2; i++) { centre[i] = (rA[i] + rB[i]) / 2.0; }

                                double dy = (rB[1] - rA[1]);
                                double dx = (rB[0] - rA[0]);
                                double xt, yt, cc, dd;

                                // Placement depends on screen slope. When |dy| exceeds 12 |dx|,
                                // the text starts half a line height right of the midpoint; dx 2
                                // with dy 30 takes this branch, since 30 > 24.
                                if (Math.Abs(dy) > 12 * Math.Abs(dx))  // rel horizontal
                                {
                                    xt = centre[0] + bounds.Height / 2;
                                    yt = centre[1];
                                }
                                else if (Math.Abs(dx) > 12 * Math.Abs(dy))  // rel vertical
                                {
                                    // When |dx| exceeds 12 |dy|, the text is centred horizontally
                                    // with its baseline half a line above the midpoint.
                                    xt = centre[0] - bounds.Width / 2;
                                    yt = centre[1] - bounds.Height / 2;
                                }
                                else if (dy / dx > 0)    // top left to bottom right
                                {
                                    // Positive dy/dx means the segment runs down to the right on
                                    // screen; the text sits above and to the right of the
                                    // midpoint, its bottom a third of a line up.
                                    xt = centre[0] + bounds.Height / 3 - bounds.Left;
                                    yt = centre[1] - bounds.Height / 3 - (bounds.Height + bounds.Top);
                                }
                                else    // bottom left to top right
                                {
                                    // Negative slope: the text sits below and to the right, its
                                    // top a third of a line down.
                                    xt = centre[0] + bounds.Height / 3 - bounds.Left;
                                    yt = centre[1] + bounds.Height / 3 - bounds.Top;
                                }

                                // cc is the squared segment length and dd the squared text
                                // diagonal. A 30 x 7 label gives dd 949, so on a 100-unit segment
                                // (cc 10000) it is drawn only when DimLineFactor is at least about
                                // 0.095.
                                cc = dx * dx + dy * dy;
                                dd = bounds.Width * bounds.Width + bounds.Height * bounds.Height;

                                // Only draw if text won't overlay the line
                                if (dd <= GlobalItems.DimLineFactor * cc)
                                {
                                    canvas.DrawText(text, (float)xt, (float)yt, textPaint);
                                }

                                idx++;
                            }
                            canvas.Restore();
                        }

                    }
                }
                // Draw value onscreen
                if (showValue)
                {
                    // Value banner: a bar along the bottom edge with an icon at the left and the
                    // result text ending near 0.49 of the width. On the 1024 x 1200 PNG at scale
                    // 1200, heightFine is 100 and widthFine about 170.7.
                    canvas.Save();
                    canvas.Scale(0.005f);
                    float heightFine = (float)size.Height / ((float)scale * 2 * 0.005f);
                    float widthFine = (float)size.Width / ((float)scale * 0.005f);

                    SKPaint textPaint = new SKPaint
                    {
                        Color = SKColors.Black,
                        Style = SKPaintStyle.Fill,
                        TextAlign = SKTextAlign.Left,
                        TextSize = 6,
                        Typeface = typeface

                    };
                    string str = vmDM.mMeasurement.GetText(false).ToString() + " " ;
                    float width = textPaint.MeasureText(str);
                    SKRect _textBounds = new SKRect(0f, 0f, 1f, 1f);
                    textPaint.MeasureText(str, ref _textBounds);

                    // Bar height is text height plus 2, but at least 11 text units.
                    float heightText = _textBounds.Height + 2f;
                    if (heightText < 11) { heightText = 11; }

                    // Text wider than two thirds of the canvas has its size cut in proportion; on
                    // a width of 170.7, text 150 units wide shrinks by 114.4 / 150, about 0.76.
                    if (width > widthFine * 0.67)
                    {
                        textPaint.TextSize = textPaint.TextSize * (widthFine * 0.67f) / width;
                        textPaint.MeasureText(str, ref _textBounds);
                    }

                    // The icon is scaled to the bar height, with its width capped at a quarter of
                    // the canvas width, and centred in the left 30 percent strip.
                    SKBitmap imgTriangle = Android.Graphics.BitmapFactory.DecodeResource(Resources, Resource.Drawable.pt_total).ToSKBitmap();
                    float heightBMP = heightText;
                    float ratioBMP = heightBMP / imgTriangle.Height;
                    float xBMP = imgTriangle.Width * ratioBMP;
                    if (xBMP > widthFine * 0.25f)
                    {
                        xBMP = widthFine * 0.25f;
                        heightBMP = ratioBMP * imgTriangle.Height;
                    }
                    float xLeftBMP = (widthFine * 0.3f - xBMP) / 2 - widthFine / 2;

                    // The icon's top and bottom are centred vertically in the bar.
                    float yBMPtop = heightFine - (heightText - heightBMP) / 2;
                    float yBMPbtm = yBMPtop - heightBMP;

                    float yText = heightFine - (heightText / 2) + _textBounds.Height / 2 - (_textBounds.Height + _textBounds.Top);

                    SKPaint backgroundPaint = new SKPaint()
                    {
                        Style = SKPaintStyle.Fill,
                        Color = new SKColor((uint)GetColor(Resource.Color.earthAzure)).WithAlpha(200)
                    };
                    // DrawRect takes x, y, width and height; the bar starts at the left edge and
                    // spans the full width.
                    canvas.DrawRect(-widthFine / 2, heightFine - heightText, widthFine, heightText, backgroundPaint);
                    canvas.DrawBitmap(imgTriangle, new SKRect(xLeftBMP, yBMPbtm, xLeftBMP + xBMP, yBMPtop), null);

                    // The text ends at 0.49 of the width from the centre: the measured width is
                    // subtracted and the bounds' Left added to align the glyphs.
                    canvas.DrawText(str, widthFine * 0.49f - width + _textBounds.Left, yText, textPaint);
                    canvas.Restore();

                }
            }
        }

        /// <summary>
        /// Draws one PDF page of leg strings: the header text in a bottom bar laid out like the
        /// value banner, then two columns from the top. Returns the index of the first string not
        /// drawn, which the caller passes in for the next page.
        /// </summary>
        int SkiaCanvas_DrawSideLengths(SKCanvas canvas, int Width, int Height, int Scale, List<string> strings, int idxZero)
        {
            SKColor c = SKColors.White;

            canvas.Clear(c);
            canvas.Translate(Width / 2, Height / 2);
            canvas.Scale((float)Scale);
            canvas.Scale(0.005f);
            // On the 1024 x 1200 PDF page at scale 1024, heightFine is about 117.2, diamFine 234.4
            // and widthFine 200.
            float heightFine = (float)(Height) / ((float)(Scale) * 2 * 0.005f);
            float diamFine = heightFine * 2f;
            float widthFine = (float)(Width) / ((float)(Scale) * 0.005f);

            SKPaint textPaint = new SKPaint
            {
                Color = SKColors.Black,
                Style = SKPaintStyle.Fill,

                TextAlign = SKTextAlign.Left,
                TextSize = 6,
                Typeface = typeface

            };
            string str = this.GetString(Resource.String.Measurement_Polygon_Each);
            float width = textPaint.MeasureText(str);
            SKRect _textBounds = new SKRect(0f, 0f, 1f, 1f);
            textPaint.MeasureText(str, ref _textBounds);

            if (width > widthFine * 0.67)
            {
                textPaint.TextSize = textPaint.TextSize * (widthFine * 0.67f) / width;
                textPaint.MeasureText(str, ref _textBounds);
            }

            float heightText = _textBounds.Height + 2f;
            if (heightText < 11) { heightText = 11; }

            SKBitmap imgTriangle = Android.Graphics.BitmapFactory.DecodeResource(Resources, Resource.Drawable.pt_total).ToSKBitmap();
            float heightBMP = heightText;
            float ratioBMP = heightBMP / imgTriangle.Height;
            float xBMP = imgTriangle.Width * ratioBMP;
            if (xBMP > widthFine * 0.25f)
            {
                xBMP = widthFine * 0.25f;
                heightBMP = ratioBMP * imgTriangle.Height;
            }
            float xLeftBMP = (widthFine * 0.3f - xBMP) / 2 - widthFine / 2;
            float yBMPtop = heightFine - (heightText - heightBMP) / 2;
            float yBMPbtm = yBMPtop - heightBMP;

            float yText = heightFine - (heightText / 2) + _textBounds.Height / 2 - (_textBounds.Height + _textBounds.Top);

            SKPaint backgroundPaint = new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = new SKColor((uint)GetColor(Resource.Color.earthAzure)).WithAlpha(200)
            };
            canvas.DrawRect(-widthFine / 2, heightFine - heightText, widthFine, heightText, backgroundPaint);
            canvas.DrawBitmap(imgTriangle, new SKRect(xLeftBMP, yBMPbtm, xLeftBMP + xBMP, yBMPtop), null);

            canvas.DrawText(str, widthFine * 0.49f - width + _textBounds.Left, yText, textPaint);

            // Rows per column leave one bar height at top and bottom; with bar height 11 that is
            // (234.4 - 22) / 11, truncated to 19, so 38 strings fit on a page.
            int CountInColumn = (int)((diamFine - 2 * heightText) / heightText);
            int ColumnCount = 2;
            int visCount = CountInColumn * ColumnCount;

            // The last page draws only the strings that remain.
            int ctrRemain = (strings.Count - idxZero);
            if (ctrRemain < visCount)
                visCount = ctrRemain;

            // Column 1 starts at -0.4 of the width and column 2 at 0.1; with width 200 these are
            // -80 and 20.
            float cdY = -heightFine + heightText; // top
            float cX = -widthFine * 0.4f; // column 1
            float cdX = widthFine * 0.1f; // column 2

            float x = cX;
            float y = cdY;

            for (int i = 0; i < visCount; i++)
            {
                textPaint.MeasureText(strings[i + idxZero], ref _textBounds);
                yText = y + heightText * 0.67f;

                canvas.DrawText(strings[i + idxZero], x, yText, textPaint);

                y += heightText;
                // Once the first column is full, drawing jumps to the top of the second.
                if (i + 1 == CountInColumn)
                {
                    x = cdX;
                    y = cdY;
                }
            }
            return (idxZero + visCount);
        }


        /// <summary>
        /// Offers Learn More, which opens the subscriptions page, or a free trial of the given
        /// feature; both keep the model for the return.
        /// </summary>
        private void ShowModeRequiresSubscriptionDialog(string subscriptionFeature)
        {
            var builder = new Android.Support.V7.App.AlertDialog.Builder(this);
            builder.SetTitle(Resource.String.Mode_Requires_Subscription);
            builder.SetMessage(Resource.String.To_access_this_mode_you_need_a_subscription);
            builder.SetPositiveButton(Resource.String.Learn_More, (s, e) => {
                keepVMDM = true;
                OpenLearnMoreURL(GlobalItems.BravodexMode);
            });
            builder.SetNeutralButton(Resource.String.Start_Free_Trial, (s, e) => {
                keepVMDM = true;
                RequestFreeTrial(subscriptionFeature);
            });
            builder.Create().Show();
        }

        /// <summary>
        /// Requests a free trial on a background task. If the task does not confirm that the
        /// feature is now enabled, a failure dialog is shown on the UI thread.
        /// </summary>
        private void RequestFreeTrial(string subscription)
        {
            var t = new System.Threading.Tasks.Task(() =>
            {
                bool didGetFeature = false;

                try
                {
                    // Connect to the WebService
                    PhoneAppWebService.PhoneAppWebService appService = new PhoneAppWebService.PhoneAppWebService();

                    int moduleid = 0;
                    // The module is looked up by the saved device name in the known module list;
                    // with no match, the id stays 0.
                    var module = GlobalItems.Bravodexs.Find(item => item.Name == GlobalItems.S.BleDeviceName);

                    try
                    {
                        // A module that is not found leaves module null. Reading its id throws and
                        // the catch falls back to moduleid 0.
                        moduleid = module.ModuleID;
                    }
                    catch (Exception)
                    {
                        moduleid = 0;
                    }
                    // IMPORTANT: if we don't know the moduleid (e.g. we didn't register this phone as a module, or (ModuleID=0 was in DB)), then look it up before registering the free trial on this module 
                    if (module?.ModuleID < 22)
                    {
                        // When module is null, the lifted comparison above is false and this
                        // lookup is skipped. Otherwise the id found by serial number and user is
                        // stored on the module and the list is exported.
                        JObject jCheckModuleRet = appService.CheckModule(module.SerialNumber, (int)GlobalItems.S.UserID_DB);
                        if (jCheckModuleRet != null)
                        {
                            try
                            {
                                moduleid = (int)jCheckModuleRet["result"]["id"];
                                module.ModuleID = moduleid; // Add it now!
                                BravodexModuleExtensions.Export(GlobalItems.Bravodexs);
                            }
                            catch (Exception) { }
                        }
                    }

                    // Success needs result 1 in the reply, then a feature refresh after which
                    // TestBravodexFeature passes.
                    JObject jsonObject = appService.RequestFreeTrial((int)GlobalItems.S.UserID_DB, subscription, moduleid);

                    if (jsonObject != null)
                    {
                        if ((int)jsonObject["result"] == 1)
                        {
                            GlobalItems.UpdateBravodexFeaturesForUser(true);

                            if (GlobalItems.TestBravodexFeature(subscription))
                            {
                                didGetFeature = true;
                                RunOnUiThread(() =>
                                {
                                    Toast.MakeText(this, Resource.String.Start_Free_Trial_Succeed, ToastLength.Long).Show();
                                });
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception is logged and didGetFeature stays false, so the failure dialog
                    // follows.
                    BravodexAnalytics.HandleException("MainActivity", "RequestFreeTrial", e);
                }

                if (!didGetFeature)
                {
                    RunOnUiThread(() =>
                    {
                        var builder = new Android.Support.V7.App.AlertDialog.Builder(this);
                        builder.SetTitle(Resource.String.Start_Free_Trial);
                        // The SUPPORT placeholder in the message is replaced by the support phone
                        // string.
                        var str = this.GetString(Resource.String.Start_Free_Trial_Failed_Message).Replace("SUPPORT", this.GetString(Resource.String.PhoneNumber_Support));
                        builder.SetMessage(str);
                        builder.SetPositiveButton(Resource.String.OK, (s, e) => {});
                        builder.SetCancelable(true);
                        builder.Create().Show();
                    });
                }
            });
            t.Start();
        }

        /// <summary>
        /// Pushes the promotion date 7 days ahead and saves it, then opens the subscriptions page.
        /// If no app resolves the view intent a chooser is tried, and a null chooser plays the
        /// cancel sound.
        /// </summary>
        private void OpenLearnMoreURL(SyraVel.BravodexModes Mode)
        {
            GlobalItems.S.ShowAdBravodexOneAfterDate = DateTime.Now.AddDays(7);
            GlobalItems.S.Save();

            string RetURL = this.GetString(Resource.String.URL_Subscriptions);
            var uri = Android.Net.Uri.Parse(RetURL);

            var intent = new Intent(Intent.ActionView, uri);
            if (intent.ResolveActivity(PackageManager) != null)
            {
                StartActivity(intent);
            }
            else
            {
                var intent1 = Intent.CreateChooser(intent, RetURL);
                if (intent1 != null)
                {
                    StartActivity(intent1);
                }
                else
                {
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                }
            }
        }

        #endregion

        #region GuideView

        /// <summary>
        /// One overlay guide step: Setup runs when the step becomes current and Cleanup when it is
        /// left. Option holds a flag fixed when the guide is built, which handlers use to reveal a
        /// hidden button for the step and hide it again.
        /// </summary>
        internal class GuideStepSetup
        {
            internal bool TapThrough { get; set; }
            internal bool ForceTap { get; set; }
            public event EventHandler<EventArgs> Setup;
            public event EventHandler<EventArgs> Cleanup;

            public bool Option;

            public void ElementSetup()
            {
                Setup?.Invoke(this, new EventArgs());
            }
            public void ElementCleanup()
            {
                Cleanup?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Got It ends the guide from any step, cleaning up the current step first.
        /// </summary>
        private void GuideGotIt(object sender, EventArgs ea)
        {
            if (FlagGuideActive)
            {
                _guideSteps[GuideStep].ElementCleanup();
                _guideView.FadeAway();
                FlagGuideActive = false;
                _guideSteps.Clear();
                _guideSteps = null;
            }
        }
        /// <summary>
        /// Back cleans up the current step before moving, so that step's temporary changes are
        /// undone; going back from the first step ends the guide.
        /// </summary>
        private void GuideBack(object sender, EventArgs ea)
        {
            if (FlagGuideActive)
            {
                _guideSteps[GuideStep].ElementCleanup();
                GuideStep--;
                if (GuideStep < 0)
                {
                    _guideView.FadeAway();
                    FlagGuideActive = false;
                    _guideSteps.Clear();
                    _guideSteps = null;
                    return;
                }
                UpdateGuide();
            }
        }
        /// <summary>
        /// Next past the last step ends the guide.
        /// </summary>
        private void GuideNext(object sender, EventArgs ea)
        {
            if (FlagGuideActive)
            {
                _guideSteps[GuideStep].ElementCleanup();
                GuideStep++;
                if (GuideStep >= _guideSteps.Count)
                {
                    _guideView.FadeAway();
                    FlagGuideActive = false;
                    _guideSteps.Clear();
                    _guideSteps = null;
                    return;
                }
                UpdateGuide();
            }
        }
        /// <summary>
        /// After the fade, the guide view is hidden, UpdateUI_Setup reapplies the button rules, and
        /// orientation follows the sensor again.
        /// </summary>
        private void GuideFaded(object sender, EventArgs ea)
        {
            RunOnUiThread(() => {
                _guideView.Visibility = ViewStates.Invisible;
                UpdateUI_Setup();
                skiaCanvas.Invalidate();
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Sensor;
                FlagGuideActive = false;
            });

        }

        /// <summary>
        /// Builds the guide steps in display order and shows the first. Nineteen steps are always
        /// built, plus a final help-button step when auto is true. Orientation stays locked until
        /// GuideFaded releases it.
        /// </summary>
        private void StartOverlayGuide(bool auto = true)
        {
            FlagGuideActive = true;
            RequestedOrientation = Android.Content.PM.ScreenOrientation.Locked;
            _guideView.Visibility = ViewStates.Visible;
            _guideSteps = new List<GuideStepSetup>();

            var setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                _guideView.SetTarget(_buttonModeBack, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_BACK), 90, 85, 1f, false, false, 16, (int)GuideView.BelowAboveEnum.BAE_ABOVE);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
            };
            _guideSteps.Add(setupItem);


            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                var s = this.GetString(Resource.String.MEASUREPOINTS_GUIDE_TARGET);
                s = s.Replace("%1", this.GetString(Resource.String.Bravodex_Start));
                _guideView.SetTarget(buttonBravodex, s, 50, 90, 1f, false, false, 16, (int)GuideView.BelowAboveEnum.BAE_ABOVE);

                // Reaching this step sets FlagTutStartM1.
                GlobalItems.S.FlagTutStartM1 = true;
            };

            setupItem.Cleanup += (ss, ee) =>
            {

            };
            _guideSteps.Add(setupItem);

            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                _guideView.SetTarget(_textResult, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_RESULT), 50, 50, 1f, false, false, 4, (int)GuideView.BelowAboveEnum.BAE_BELOW);
            };
            setupItem.Cleanup += (ss, ee) =>
            {

            };
            _guideSteps.Add(setupItem);


            // Option is true when the model has no warnings, so the warnings button is then shown
            // for this step only. When the measurement carries a warning, tutorial feedback comes
            // before the guide text.
            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false, Option = !vmDM.FlagWarnings };
            setupItem.Setup += (ss, ee) => {
                if ((ss as GuideStepSetup).Option)
                    buttonWarnings.Visibility = ViewStates.Visible;
                var s = "";
                if (vmDM.mMeasurement != null)
                    if (vmDM.mMeasurement.FlagWarning)
                    {
                        s = PrepTutmeasurementFeedback();
                    }
                s += this.GetString(Resource.String.MEASUREPOINTS_GUIDE_WARNING);
                _guideView.SetTarget(buttonWarnings, s, 50, 50, 1f, false, false, 4, (int)GuideView.BelowAboveEnum.BAE_BELOW);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
                if ((ss as GuideStepSetup).Option)
                    buttonWarnings.Visibility = ViewStates.Gone;
            };
            _guideSteps.Add(setupItem);

            // OPTION Export
            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false, Option = (buttonExport.Visibility != ViewStates.Visible) };
            // The export and save buttons are revealed for their steps only if they were not
            // visible when the guide started, and set back to Invisible afterwards.
            setupItem.Setup += (ss, ee) => {
                if ((ss as GuideStepSetup).Option)
                {
                    buttonExport.Visibility = ViewStates.Visible;
                }
                _guideView.SetTarget(buttonExport, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_EXPORT), 50, 50, 1f, false, false, 4, (int)GuideView.BelowAboveEnum.BAE_BELOW);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
                if ((ss as GuideStepSetup).Option)
                    buttonExport.Visibility = ViewStates.Invisible;
            };
            _guideSteps.Add(setupItem);


            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                _guideView.SetTarget(buttonMMO, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_MMO), 50, 50, 1f, false, false, 4, (int)GuideView.BelowAboveEnum.BAE_BELOW);

            };
            setupItem.Cleanup += (ss, ee) =>
            {
            };
            _guideSteps.Add(setupItem);

            // OPTION Save
            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false, Option = (buttonSaveNew.Visibility != ViewStates.Visible) };
            setupItem.Setup += (ss, ee) => {
                if ((ss as GuideStepSetup).Option)
                {
                    buttonSaveNew.Visibility = ViewStates.Visible;
                }
                _guideView.SetTarget(buttonSaveNew, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_SAVE_NEW), 50, 50, 1f, false, false, 4, (int)GuideView.BelowAboveEnum.BAE_BELOW);

            };
            setupItem.Cleanup += (ss, ee) =>
            {
                if ((ss as GuideStepSetup).Option)
                    buttonSaveNew.Visibility = ViewStates.Invisible;
            };
            _guideSteps.Add(setupItem);


            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                _guideView.SetTarget(buttonSavedMeasurements, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_SAVED), 50, 50, 1f, false, false, 4, (int)GuideView.BelowAboveEnum.BAE_BELOW);

            };
            setupItem.Cleanup += (ss, ee) =>
            {
            };
            _guideSteps.Add(setupItem);


            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                _guideView.SetTarget(skiaCanvas, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_DRAWING), 50, 50, 1f, false, false, 0, (int)GuideView.BelowAboveEnum.BAE_BELOW);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
            };
            _guideSteps.Add(setupItem);


            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                _guideView.SetTarget(buttonPlanView, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_PLAN), 50, 50, .8f, false, false, 16, (int)GuideView.BelowAboveEnum.BAE_ABOVE);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
            };
            _guideSteps.Add(setupItem);

            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                _guideView.SetTarget(buttonBestFit, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_BESTFIT), 50, 50, .8f, false, false, 16, (int)GuideView.BelowAboveEnum.BAE_ABOVE);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
            };
            _guideSteps.Add(setupItem);

            // The Free 3D button is shown for this step if it was hidden at the start. Cleanup
            // makes it Invisible, and UpdateUI_Setup in GuideFaded applies Gone again where the
            // mode lacks Free 3D.
            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false, Option = (buttonFree3D.Visibility != ViewStates.Visible) };
            setupItem.Setup += (ss, ee) => {
                if ((ss as GuideStepSetup).Option)
                    buttonFree3D.Visibility = ViewStates.Visible;
                _guideView.SetTarget(buttonFree3D, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_3D), 50, 50, .8f, false, false, 16, (int)GuideView.BelowAboveEnum.BAE_ABOVE);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
                if ((ss as GuideStepSetup).Option)
                    buttonFree3D.Visibility = ViewStates.Invisible;
            };
            _guideSteps.Add(setupItem);

            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                skiaCanvas.Invalidate();
                _guideView.SetTarget(skiaCanvas, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_DRAWING_2), 50, 50, 1f, false, false, 0, (int)GuideView.BelowAboveEnum.BAE_BELOW);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
                // Cleanup clears any gesture guide level so the canvas draws normally again.
                vmDM.mDisplayGestureGuideLevel = 0;
                skiaCanvas.Invalidate();
            };
            _guideSteps.Add(setupItem);

            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                // The gesture steps colour the projection buttons to match the view shown and set
                // canvas levels 2 to 6. Each cleanup restores the colours from vmDM.mProjMode and
                // sets the level back to 0.
                buttonFree3D.SetBackgroundColor(vmDM.colorBravodex);
                buttonBestFit.SetBackgroundColor(vmDM.colorBravodex);
                buttonPlanView.SetBackgroundColor(vmDM.colorGreen);
                vmDM.mDisplayGestureGuideLevel = 2;
                skiaCanvas.Invalidate();
                _guideView.SetTarget(skiaCanvas, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_DRAWING_3), 50, 50, 1f, false, false, 0, (int)GuideView.BelowAboveEnum.BAE_BELOW);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
                buttonFree3D.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.Free3D ? vmDM.colorGreen : vmDM.colorBravodex);
                buttonBestFit.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.BestFit ? vmDM.colorGreen : vmDM.colorBravodex);
                buttonPlanView.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.PlanView ? vmDM.colorGreen : vmDM.colorBravodex);
                vmDM.mDisplayGestureGuideLevel = 0;
                skiaCanvas.Invalidate();
            };
            _guideSteps.Add(setupItem);


            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                buttonFree3D.SetBackgroundColor(vmDM.colorBravodex);
                buttonBestFit.SetBackgroundColor(vmDM.colorGreen);
                buttonPlanView.SetBackgroundColor(vmDM.colorGreen);
                // Level 3 shows best fit and plan view both green.
                vmDM.mDisplayGestureGuideLevel = 3;
                skiaCanvas.Invalidate();
                _guideView.SetTarget(skiaCanvas, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_DRAWING_4), 50, 50, 1f, false, false, 0, (int)GuideView.BelowAboveEnum.BAE_BELOW);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
                buttonFree3D.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.Free3D ? vmDM.colorGreen : vmDM.colorBravodex);
                buttonBestFit.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.BestFit ? vmDM.colorGreen : vmDM.colorBravodex);
                buttonPlanView.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.PlanView ? vmDM.colorGreen : vmDM.colorBravodex);
                vmDM.mDisplayGestureGuideLevel = 0;
                skiaCanvas.Invalidate();
            };
            _guideSteps.Add(setupItem);

            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false, Option = (buttonFree3D.Visibility != ViewStates.Visible) };
            setupItem.Setup += (ss, ee) => {
                buttonFree3D.SetBackgroundColor(vmDM.colorGreen);
                buttonBestFit.SetBackgroundColor(vmDM.colorBravodex);
                buttonPlanView.SetBackgroundColor(vmDM.colorBravodex);
                if ((ss as GuideStepSetup).Option)
                    buttonFree3D.Visibility = ViewStates.Visible;
                // Levels 4, 5 and 6 show Free 3D green and reveal its button if it is hidden.
                vmDM.mDisplayGestureGuideLevel = 4;
                skiaCanvas.Invalidate();
                _guideView.SetTarget(skiaCanvas, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_DRAWING_5), 50, 50, 1f, false, false, 0, (int)GuideView.BelowAboveEnum.BAE_BELOW);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
                buttonFree3D.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.Free3D ? vmDM.colorGreen : vmDM.colorBravodex);
                buttonBestFit.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.BestFit ? vmDM.colorGreen : vmDM.colorBravodex);
                buttonPlanView.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.PlanView ? vmDM.colorGreen : vmDM.colorBravodex);
                if ((ss as GuideStepSetup).Option)
                    buttonFree3D.Visibility = ViewStates.Invisible;
                vmDM.mDisplayGestureGuideLevel = 0;
                skiaCanvas.Invalidate();
            };
            _guideSteps.Add(setupItem);


            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false, Option = (buttonFree3D.Visibility != ViewStates.Visible) };
            setupItem.Setup += (ss, ee) => {
                buttonFree3D.SetBackgroundColor(vmDM.colorGreen);
                buttonBestFit.SetBackgroundColor(vmDM.colorBravodex);
                buttonPlanView.SetBackgroundColor(vmDM.colorBravodex);
                if ((ss as GuideStepSetup).Option)
                    buttonFree3D.Visibility = ViewStates.Visible;
                vmDM.mDisplayGestureGuideLevel = 5;
                skiaCanvas.Invalidate();
                _guideView.SetTarget(skiaCanvas, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_DRAWING_6), 50, 50, 1f, false, false, 0, (int)GuideView.BelowAboveEnum.BAE_BELOW);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
                buttonFree3D.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.Free3D ? vmDM.colorGreen : vmDM.colorBravodex);
                buttonBestFit.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.BestFit ? vmDM.colorGreen : vmDM.colorBravodex);
                buttonPlanView.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.PlanView ? vmDM.colorGreen : vmDM.colorBravodex);
                if ((ss as GuideStepSetup).Option)
                    buttonFree3D.Visibility = ViewStates.Invisible;
                vmDM.mDisplayGestureGuideLevel = 0;
                skiaCanvas.Invalidate();
            };
            _guideSteps.Add(setupItem);

            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false, Option = (buttonFree3D.Visibility != ViewStates.Visible) };
            setupItem.Setup += (ss, ee) => {
                buttonFree3D.SetBackgroundColor(vmDM.colorGreen);
                buttonBestFit.SetBackgroundColor(vmDM.colorBravodex);
                buttonPlanView.SetBackgroundColor(vmDM.colorBravodex);
                if ((ss as GuideStepSetup).Option)
                    buttonFree3D.Visibility = ViewStates.Visible;
                vmDM.mDisplayGestureGuideLevel = 6;
                skiaCanvas.Invalidate();
                _guideView.SetTarget(skiaCanvas, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_DRAWING_7), 50, 50, 1f, false, false, 0, (int)GuideView.BelowAboveEnum.BAE_BELOW);
            };
            setupItem.Cleanup += (ss, ee) =>
            {
                buttonFree3D.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.Free3D ? vmDM.colorGreen : vmDM.colorBravodex);
                buttonBestFit.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.BestFit ? vmDM.colorGreen : vmDM.colorBravodex);
                buttonPlanView.SetBackgroundColor(vmDM.mProjMode == ProjectionModeEnum.PlanView ? vmDM.colorGreen : vmDM.colorBravodex);
                if ((ss as GuideStepSetup).Option)
                    buttonFree3D.Visibility = ViewStates.Invisible;
                vmDM.mDisplayGestureGuideLevel = 0;
                skiaCanvas.Invalidate();
            };
            _guideSteps.Add(setupItem);

            setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
            setupItem.Setup += (ss, ee) => {
                // The options step saves the seen flag only when the guide was opened from the
                // help menu. An automatic run saves it at the final help step, so ending early
                // leaves the flag unset and the guide runs again on a later tutorial resume.
                _guideView.SetTarget(_logoBanner.buttonRight, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_OPTIONS), 0, 85, 1f, false, false, 16, (int)GuideView.BelowAboveEnum.BAE_ABOVE);
                if (!GlobalItems.S.FlagDrawMeasurementOverlayGuide && !auto)
                {
                    GlobalItems.S.FlagDrawMeasurementOverlayGuide = true;
                    GlobalItems.S.Save();
                }
            };
            setupItem.Cleanup += (ss, ee) =>
            {
            };
            _guideSteps.Add(setupItem);

            // The help-button step is added only for automatic runs.
            if (auto)
            {
                setupItem = new GuideStepSetup() { ForceTap = false, TapThrough = false };
                setupItem.Setup += (ss, ee) => {
                    _guideView.SetTarget(_logoBanner.buttonLeft, this.GetString(Resource.String.MEASUREPOINTS_GUIDE_HELP), 100, 85, 1f, false, false, 16, (int)GuideView.BelowAboveEnum.BAE_ABOVE);
                    if (!GlobalItems.S.FlagDrawMeasurementOverlayGuide)
                    {
                        GlobalItems.S.FlagDrawMeasurementOverlayGuide = true;
                        GlobalItems.S.Save();
                    }
                };
                setupItem.Cleanup += (ss, ee) =>
                {
                };
                _guideSteps.Add(setupItem);
            }

            // Starting at step 0 runs that step's Setup.
            GuideStep = 0;
            UpdateGuide();
        }

        private void UpdateGuide()
        {
            _guideSteps[GuideStep].ElementSetup();
        }

        /// <summary>
        /// Builds the tutorial feedback text from the first stored measurement's critiques: a
        /// header saying whether any were found, then one bullet per matched warning code or slow
        /// movement. GlobalItems.Measurements must be non-empty and its first entry must have a
        /// Result.
        /// </summary>
        private string PrepTutmeasurementFeedback()
        {
            string res = "";

            List<MeasurementCritique> qListCrit = GlobalItems.Measurements[0].CritiqueList;

            if (qListCrit == null) qListCrit = new List<MeasurementCritique>(); // safety for nocrits

            if (qListCrit.Count > 0)
            {
                var s = this.GetString(Resource.String.Starting_leg_errors_detected);
                s += "\r\n";
                res += s;
            }
            else
            {
                var s = this.GetString(Resource.String.Starting_leg_no_errors_detected);
                s += "\r\n";
                res += s;
            }

            // Find any relevant crits with tips
            // 1. Level not held
            bool qFlagLevelNotHeld = true;
            // qFlagLevelNotHeld becomes false when code 710 is present, and a false value adds the
            // bullet below.
            foreach (MeasurementCritique qCrit in qListCrit)
            {
                if (qCrit.WarningCode == 710) { qFlagLevelNotHeld = false; break; }
            }
            if (!qFlagLevelNotHeld)
            {
                var s = "• " + this.GetString(Resource.String.Starting_leg_measured_vertical) + ". " + this.GetString(Resource.String.Starting_leg_fix_level);
                s += "\r\n";
                res += s;
            }


            // 2. Lines not flat
            bool qFlagLinesFlat = true;
            // Codes 720 to 722 inclusive add one bullet, however many of them appear.
            foreach (MeasurementCritique qCrit in qListCrit)
            {
                if (qCrit.WarningCode >= 720 && qCrit.WarningCode <= 722) { qFlagLinesFlat = false; break; }
            }
            if (!qFlagLinesFlat)
            {
                var s = "• " + this.GetString(Resource.String.Starting_leg_apparently_not_flat) + ". ";
                s += "\r\n";
                res += s;
            }

            // 3. Movement time too long ( over x sec)
            // Different feedback for non-multistep and multistep

            if (GlobalItems.Measurements[0].IsMultiStep())
            {
                // The movement threshold is 8 with BLE and 4 otherwise. Multi-step measurements
                // test their longest step, others the whole movement time, and the same number
                // replaces %1 in the text.
                if (GlobalItems.Measurements[0].Result.MaxStepTime >= (GlobalItems.S.FlagUseBLE ? 8 : 4))
                {
                    var s = "• " + this.GetString(Resource.String.Starting_leg_did_you_move_too_long).Replace("%1", GlobalItems.S.FlagUseBLE ? "8" : "4");
                    s += " " + this.GetString(Resource.String.Starting_leg_each_step_of_the_measurement_allow) + "\r\n";
                    res += s;
                }
            }
            else
            {
                if (GlobalItems.Measurements[0].Result.MovementTime >= (GlobalItems.S.FlagUseBLE ? 8 : 4))
                {
                    var s = "• " + this.GetString(Resource.String.Starting_leg_moved_too_long).Replace("%1", GlobalItems.S.FlagUseBLE ? "8" : "4");
                    s += " " + this.GetString(Resource.String.Starting_leg_wait_until_prompted_before_starting) + "\r\n";
                    res += s;
                }
            }

            //5. Wrong hold
            if (qListCrit.Any(x => x.WarningCode == 750))
            {
                // Codes 750 and 740 each add one bullet when present.
                var s = "• " + this.GetString(Resource.String.Starting_leg_required_to_hold_with_iphone_home_button) + "\r\n";
                res += s;
            }

            //6. Not touching roof
            if (qListCrit.Any(x => x.WarningCode == 740))
            {
                var s = "• " + this.GetString(Resource.String.Starting_leg_not_touching_the_ceiling) + "\r\n";
                res += s;
            }
            return res;
        }


        #endregion


    }
}
