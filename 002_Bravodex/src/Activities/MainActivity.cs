/*
 * Runs the app's main screen: a portrait, scrollable menu of measuring modes grouped into six
 * cards that expand and collapse, each entry showing a rotating example picture. OnCreate binds
 * the 28 menu slots by fixed index and wires clicks. OnResume reapplies saved state, asks for
 * permissions, starts a four-second timer that swaps the pictures, and shows at most one prompt
 * (what's new, promotion, achievements, then the rating chain). OnPause and OnLowMemory release
 * the timer and preloaded pictures, and OnPause writes the expand flags back to GlobalItems.S for
 * the next OnResume. ExpectLosingFocus is set before this activity opens another screen or URL, so
 * OnWindowFocusChanged only stops the BLE link when focus is lost unexpectedly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.Design.Widget;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables;
using Uri = Android.Net.Uri;

using Newtonsoft.Json.Linq;
using Bravodex.Classes;
using Bravodex.Model;
using Bravodex.Views;
using PhoneAppWebService;
using Android.Runtime;
using Android.Provider;
using IO = System.IO;
using Java.Interop;

using Android.Animation;
using Android.Support.V7.Widget;
using Android.Support.Transitions;
using Android.Content.Res;

namespace Bravodex.Activities
{
	/// <summary>
	/// The activity is its own listener for menu and arrow clicks, arrow long clicks, and the
	/// promotion banner's fade animation, so OnClick, OnLongClick and the Animator callbacks below
	/// are shared by every view that registers this.
	/// </summary>
	[Activity(Label = "MainActivity", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainActivity : AppCompatActivity, View.IOnClickListener, View.IOnLongClickListener, Animator.IAnimatorListener
	{
		/// <summary>
		/// Scroll arrows: a click scrolls one step, a long click jumps to the top or bottom (see
		/// OnClick and OnLongClick).
		/// </summary>
		View vArrowUp, vArrowDown;
        ScrollView _scrollView;
        LogoBannerView _logoBanner;
        /// <summary>
        /// Holds 28 slots at fixed positions that match the layout ids bound in OnCreate. Other
        /// methods use these indices directly (for example 25 for data exchange and 12, 21, 22, 5
        /// and 26 for the hidden modes), so reordering the array means updating every index below.
        /// </summary>
        ModeMenuItem[] _menuItems;
        /// <summary>
        /// Fires every 4000 ms on a thread-pool thread to call SwitchExampleImages. It is created
        /// in OnResume and stopped, disposed and set to null in OnPause and OnLowMemory.
        /// </summary>
        System.Timers.Timer timerImageFade;
        /// <summary>
        /// Parallel to _menuItems: entry i holds the picture cycle for menu slot i, so both arrays
        /// must keep the same length and order.
        /// </summary>
        Pictograms[] mPictograms;
        /// <summary>
        /// Set only at the end of a full OnCreate. When startup prep returns early this stays
        /// false, and OnResume, OnStart and OnPause then skip their work because no layout or
        /// fields exist.
        /// </summary>
        bool flagCreated;
        /// <summary>
        /// Ensures the promotion banner's button handlers are attached once, however many times
        /// ShowAdBravodexONE shows the banner.
        /// </summary>
        bool flagAdHandlersSet;
        /// <summary>
        /// Request code passed to RequestPermissions. OnRequestPermissionsResult does not check it
        /// and only looks at the permission names.
        /// </summary>
        const int ReqPermId = 0;
        /// <summary>
        /// True while this activity has knowingly started another screen or URL.
        /// OnWindowFocusChanged then leaves the BLE connection running, and the flag resets when
        /// focus comes back.
        /// </summary>
        bool ExpectLosingFocus = false;
        /// <summary>
        /// Holds only the happy-question dialog from DecideShowHappyDialog. OnHappyOption dismisses
        /// it and OnStop cancels it. Other dialogs in this class are kept in locals with the same
        /// name and never reach this field.
        /// </summary>
        Android.Support.V7.App.AlertDialog ad;
        /// <summary>
        /// Target view and final visibility of the running AnimateView call. OnAnimationEnd applies
        /// the visibility, so a fade-out finishes as Gone rather than as a transparent view.
        /// </summary>
        private View _animatorView;
        private ViewStates _animatorVisibility;

        CardView cvDistance, cvAngle, cvLevel, cvGradient, cv2D, cv3D;
        TextView mTV_Expand_Distance, mTV_Expand_Angle, mTV_Expand_Level, mTV_Expand_Gradient, mTV_Expand_2D, mTV_Expand_3D;
        /// <summary>
        /// Expanded state of each of the six category cards, index 0 to 5 in the order Distance,
        /// Angle, Level, Gradient, 2D, 3D. OnResume loads these from GlobalItems.S.FlagsMenuExpand
        /// and OnPause saves them back.
        /// </summary>
        bool mExpanded_Distance, mExpanded_Angle, mExpanded_Level, mExpanded_Gradient, mExpanded_2D, mExpanded_3D;
        LinearLayout mLL_Content_Distance, mLL_Content_Angle, mLL_Content_Level, mLL_Content_Gradient, mLL_Content_2D, mLL_Content_3D;

        /// <summary>
        /// Builds the menu once per activity instance. It returns before SetContentView when global
        /// settings are not loaded yet, leaving flagCreated false.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
		{
            base.OnCreate(bundle);

            // A null GlobalItems.S means the process started here without the app's normal
            // startup. StartupPrep is handed this activity and nothing else is set up, which the
            // flagCreated checks elsewhere rely on.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }

            // Standard sizes are prepared here from the display metrics when the global flag asks
            // for it. The sizes must exist before any WidthDP-based height below is computed.
            if (GlobalItems.FlagPrepStandardSizes)
            {
                UtilityClass.PrepStandardSizes(Resources.DisplayMetrics);
            }

            SetContentView(Resource.Layout.activity_main);

            _logoBanner = FindViewById<LogoBannerView>(Resource.Id.logoBanner);
            // The right banner button opens the settings screen. The left button is cleared
            // because the main screen has nothing to go back to.
            _logoBanner.LogoBannerButtonRight += delegate { StartActivity(typeof(ActivitySettingsMain)); };
            _logoBanner.ClearButtonLeft();

            _scrollView = FindViewById<ScrollView>(Resource.Id.scrollView);
            // Each visible mode entry below follows the same steps: bind by layout id, set its
            // mode, title and icon, route clicks to OnClick, and set the row height to 0.55 ×
            // GlobalItems.WidthDP. For example, a WidthDP of 360 gives 198, which
            // ConvertDpToPixels turns into pixels with the display density.
            _menuItems = new ModeMenuItem[28];

            _menuItems[0] = FindViewById<ModeMenuItem>(Resource.Id.miRulerRigid);
            _menuItems[0].Mode = SyraVel.BravodexModes.Ruler;
            _menuItems[0].Title = GetString(Resource.String.mi_Ruler);
            _menuItems[0].Icon = Resource.Drawable.iconRuler50;
            _menuItems[0].SetOnClickListener(this);

            // The cast assumes the menu item sits directly inside a LinearLayout. Setting
            // LayoutParameters again after changing Height makes the view lay out with the new
            // height.
            LinearLayout.LayoutParams rl = _menuItems[0].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[0].LayoutParameters = rl;

            _menuItems[1] = FindViewById<ModeMenuItem>(Resource.Id.miRulerTape);
            _menuItems[1].Mode = SyraVel.BravodexModes.RulerTape;
            _menuItems[1].Title = GetString(Resource.String.mi_RulerTape);
            _menuItems[1].Icon = Resource.Drawable.iconRulerTape50;
            _menuItems[1].SetOnClickListener(this);

            rl = _menuItems[1].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[1].LayoutParameters = rl;

            _menuItems[2] = FindViewById<ModeMenuItem>(Resource.Id.miCaliper);
            _menuItems[2].Mode = SyraVel.BravodexModes.Caliper;
            _menuItems[2].Title = GetString(Resource.String.mi_Caliper);
            _menuItems[2].Icon = Resource.Drawable.iconCaliper50;
            _menuItems[2].SetOnClickListener(this);

            rl = _menuItems[2].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[2].LayoutParameters = rl;

            _menuItems[3] = FindViewById<ModeMenuItem>(Resource.Id.miMeasuringWheel);
            _menuItems[3].Mode = SyraVel.BravodexModes.MeasuringWheel;
            _menuItems[3].Title = GetString(Resource.String.mi_Wheel);
            _menuItems[3].Icon = Resource.Drawable.iconWheel50;
            _menuItems[3].SetOnClickListener(this);

            rl = _menuItems[3].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[3].LayoutParameters = rl;

            _menuItems[4] = FindViewById<ModeMenuItem>(Resource.Id.miLevel);
            _menuItems[4].Mode = SyraVel.BravodexModes.Level;
            _menuItems[4].Title = GetString(Resource.String.mi_Level);
            _menuItems[4].Icon = Resource.Drawable.iconLevel50;
            _menuItems[4].SetOnClickListener(this);

            rl = _menuItems[4].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[4].LayoutParameters = rl;

            _menuItems[5] = FindViewById<ModeMenuItem>(Resource.Id.miDigitalLevel);
            _menuItems[5].Mode = SyraVel.BravodexModes.DigitalLevel;
            _menuItems[5].Title = GetString(Resource.String.mi_DigitalLevel);
            _menuItems[5].Icon = Resource.Drawable.iconDigitalLevel50;
            _menuItems[5].SetOnClickListener(this);

            rl = _menuItems[5].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[5].LayoutParameters = rl;

            _menuItems[6] = FindViewById<ModeMenuItem>(Resource.Id.miSquare);
            _menuItems[6].Mode = SyraVel.BravodexModes.RightAngle;
            _menuItems[6].Title = GetString(Resource.String.mi_RightAngle);
            _menuItems[6].Icon = Resource.Drawable.iconSquare50;
            _menuItems[6].SetOnClickListener(this);

            rl = _menuItems[6].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[6].LayoutParameters = rl;

            _menuItems[7] = FindViewById<ModeMenuItem>(Resource.Id.miLaserLevel);
            _menuItems[7].Mode = SyraVel.BravodexModes.LaserLevel;
            _menuItems[7].Title = GetString(Resource.String.mi_Laser);
            _menuItems[7].Icon = Resource.Drawable.iconLaserLevel50;
            _menuItems[7].SetOnClickListener(this);

            rl = _menuItems[7].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[7].LayoutParameters = rl;

            _menuItems[8] = FindViewById<ModeMenuItem>(Resource.Id.miLineMeasure);
            _menuItems[8].Mode = SyraVel.BravodexModes.LineMeasure;
            _menuItems[8].Title = GetString(Resource.String.mi_LineMeasure);
            _menuItems[8].Icon = Resource.Drawable.iconLineMeasure50;
            _menuItems[8].SetOnClickListener(this);

            rl = _menuItems[8].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[8].LayoutParameters = rl;

            _menuItems[9] = FindViewById<ModeMenuItem>(Resource.Id.miCrossSection);
            _menuItems[9].Mode = SyraVel.BravodexModes.CrossSection;
            _menuItems[9].Title = GetString(Resource.String.mi_CrossSection);
            _menuItems[9].Icon = Resource.Drawable.iconCrossSection50;
            _menuItems[9].SetOnClickListener(this);

            rl = _menuItems[9].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[9].LayoutParameters = rl;

            _menuItems[10] = FindViewById<ModeMenuItem>(Resource.Id.miMapMeasure);
            _menuItems[10].Mode = SyraVel.BravodexModes.MapMeasure;
            _menuItems[10].Title = GetString(Resource.String.mi_MapMeasure);
            _menuItems[10].Icon = Resource.Drawable.iconMap50;
            _menuItems[10].SetOnClickListener(this);

            rl = _menuItems[10].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[10].LayoutParameters = rl;

            _menuItems[11] = FindViewById<ModeMenuItem>(Resource.Id.miSurfaceArea);
            _menuItems[11].Mode = SyraVel.BravodexModes.SurfaceArea;
            _menuItems[11].Title = GetString(Resource.String.mi_SurfaceArea);
            _menuItems[11].Icon = Resource.Drawable.iconSurfaceArea50;
            _menuItems[11].SetOnClickListener(this);

            rl = _menuItems[11].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[11].LayoutParameters = rl;

            _menuItems[12] = FindViewById<ModeMenuItem>(Resource.Id.miThreadGauge);
            _menuItems[12].Mode = SyraVel.BravodexModes.ThreadGauge;
            _menuItems[12].Title = GetString(Resource.String.mi_ThreadGauge);
            _menuItems[12].Icon = Resource.Drawable.iconThreadGuage50;
            _menuItems[12].SetOnClickListener(this);

            rl = _menuItems[12].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[12].LayoutParameters = rl;

            _menuItems[13] = FindViewById<ModeMenuItem>(Resource.Id.miGradientDegrees);
            _menuItems[13].Mode = SyraVel.BravodexModes.GradientDegrees;
            _menuItems[13].Title = GetString(Resource.String.mi_GradientDegrees);
            _menuItems[13].Icon = Resource.Drawable.iconGradientDegrees50;
            _menuItems[13].SetOnClickListener(this);

            rl = _menuItems[13].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[13].LayoutParameters = rl;

            _menuItems[14] = FindViewById<ModeMenuItem>(Resource.Id.miGradientDegPerMeter);
            _menuItems[14].Mode = SyraVel.BravodexModes.GradientDegreesPerMeter;
            _menuItems[14].Title = GetString(Resource.String.mi_GradientDegPM);
            _menuItems[14].Icon = Resource.Drawable.iconGradientDegreesPM50;
            _menuItems[14].SetOnClickListener(this);

            rl = _menuItems[14].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[14].LayoutParameters = rl;

            _menuItems[15] = FindViewById<ModeMenuItem>(Resource.Id.miProtractor);
            _menuItems[15].Mode = SyraVel.BravodexModes.Protractor;
            _menuItems[15].Title = GetString(Resource.String.mi_Protractor);
            _menuItems[15].Icon = Resource.Drawable.iconProtractor50;
            _menuItems[15].SetOnClickListener(this);

            rl = _menuItems[15].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[15].LayoutParameters = rl;

            _menuItems[16] = FindViewById<ModeMenuItem>(Resource.Id.miOpenAngle);
            _menuItems[16].Mode = SyraVel.BravodexModes.OpenAngle;
            _menuItems[16].Title = GetString(Resource.String.mi_OpenAngle);
            _menuItems[16].Icon = Resource.Drawable.iconAngle50;
            _menuItems[16].SetOnClickListener(this);

            rl = _menuItems[16].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[16].LayoutParameters = rl;

            _menuItems[17] = FindViewById<ModeMenuItem>(Resource.Id.miOpenAngle3D);
            _menuItems[17].Mode = SyraVel.BravodexModes.OpenAngle3D;
            _menuItems[17].Title = GetString(Resource.String.mi_OpenAngle3D);
            _menuItems[17].Icon = Resource.Drawable.iconOpenAngle50;
            _menuItems[17].SetOnClickListener(this);

            rl = _menuItems[17].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[17].LayoutParameters = rl;

            _menuItems[18] = FindViewById<ModeMenuItem>(Resource.Id.miProtractor3D);
            _menuItems[18].Mode = SyraVel.BravodexModes.Protractor3D;
            _menuItems[18].Title = GetString(Resource.String.mi_Protractor3D);
            _menuItems[18].Icon = Resource.Drawable.iconProtractor350;
            _menuItems[18].SetOnClickListener(this);

            rl = _menuItems[18].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[18].LayoutParameters = rl;

            _menuItems[19] = FindViewById<ModeMenuItem>(Resource.Id.miAerialPhoto);
            _menuItems[19].Mode = SyraVel.BravodexModes.AerialPhotography;
            _menuItems[19].Title = GetString(Resource.String.mi_AerialPhotography);
            _menuItems[19].Icon = Resource.Drawable.iconAerialPhotography50;
            _menuItems[19].SetOnClickListener(this);

            rl = _menuItems[19].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[19].LayoutParameters = rl;

            // Slots 20, 24 and 27 are separators with no mode, title or click handler. They stay
            // Gone but are still looped over in OnResume and PrepExampleImages.
            _menuItems[20] = FindViewById<ModeMenuItem>(Resource.Id.miSep01);
            _menuItems[20].Visibility = ViewStates.Gone;

            _menuItems[21] = FindViewById<ModeMenuItem>(Resource.Id.miPondVolume);
            _menuItems[21].Mode = SyraVel.BravodexModes.Pond;
            _menuItems[21].Title = GetString(Resource.String.mi_Pond);
            _menuItems[21].Icon = Resource.Drawable.iconPond50;
            _menuItems[21].SetOnClickListener(this);

            rl = _menuItems[21].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[21].LayoutParameters = rl;

            _menuItems[22] = FindViewById<ModeMenuItem>(Resource.Id.miIrregularArea);
            _menuItems[22].Mode = SyraVel.BravodexModes.IrregularArea;
            _menuItems[22].Title = GetString(Resource.String.mi_IrregularArea);
            _menuItems[22].Icon = Resource.Drawable.iconIrregularArea50;
            _menuItems[22].SetOnClickListener(this);

            rl = _menuItems[22].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[22].LayoutParameters = rl;

            _menuItems[23] = FindViewById<ModeMenuItem>(Resource.Id.miHeight);
            _menuItems[23].Mode = SyraVel.BravodexModes.Height;
            _menuItems[23].Title = GetString(Resource.String.mi_Height);
            _menuItems[23].Icon = Resource.Drawable.iconHeight50;
            _menuItems[23].SetOnClickListener(this);

            rl = _menuItems[23].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[23].LayoutParameters = rl;

            _menuItems[24] = FindViewById<ModeMenuItem>(Resource.Id.miSep02);
            _menuItems[24].Visibility = ViewStates.Gone;

            _menuItems[25] = FindViewById<ModeMenuItem>(Resource.Id.miDataExchange);
            _menuItems[25].Mode = SyraVel.BravodexModes.DataExchange;
            _menuItems[25].Title = GetString(Resource.String.mi_DataExport);
            _menuItems[25].Icon = Resource.Drawable.iconDataExchange50;
            _menuItems[25].SetOnClickListener(this);

            rl = _menuItems[25].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[25].LayoutParameters = rl;

            _menuItems[26] = FindViewById<ModeMenuItem>(Resource.Id.miSendFeedback);
            _menuItems[26].Mode = SyraVel.BravodexModes.SendFeedback;
            _menuItems[26].Title = GetString(Resource.String.mi_Feedback);
            _menuItems[26].Icon = Resource.Drawable.iconFeedback50;
            _menuItems[26].SetOnClickListener(this);

            rl = _menuItems[26].LayoutParameters as LinearLayout.LayoutParams;
            rl.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
            _menuItems[26].LayoutParameters = rl;

            _menuItems[27] = FindViewById<ModeMenuItem>(Resource.Id.miSep03);
            _menuItems[27].Visibility = ViewStates.Gone;

            // These five modes are hidden from the menu. OnResume hides the same five again on
            // every resume, so showing one of them means changing both places.
            _menuItems[12].Visibility = ViewStates.Gone;                 //Thread Gauge Mode
            _menuItems[22].Visibility = ViewStates.Gone;                 //Irregular Area Mode
            _menuItems[21].Visibility = ViewStates.Gone;                 //Pond Mode
            _menuItems[5].Visibility = ViewStates.Gone;                  //DigitalLevel Mode
            _menuItems[26].Visibility = ViewStates.Gone;                 //Send Mode

            //new expanding menu screen
            cvDistance = FindViewById<CardView>(Resource.Id.cvDistance);
            cvAngle = FindViewById<CardView>(Resource.Id.cvAngle);
            cvLevel = FindViewById<CardView>(Resource.Id.cvLevel);
            cvGradient = FindViewById<CardView>(Resource.Id.cvGradient);
            cv2D = FindViewById<CardView>(Resource.Id.cv2D);
            cv3D = FindViewById<CardView>(Resource.Id.cv3D);

            // Each card toggles its own section. The click inverts the stored flag and passes the
            // card's fixed index (0 to 5) to ChangeExpand, which updates the flag, the content
            // visibility and the +/- label together.
            mTV_Expand_Distance = (TextView)FindViewById(Resource.Id.tvExpand01);
            mLL_Content_Distance = FindViewById<LinearLayout>(Resource.Id.llExpandableContainer01);
            cvDistance.Click += (s, e) =>
            {
                ChangeExpand(0, !mExpanded_Distance);
            };

            mTV_Expand_Angle = (TextView)FindViewById(Resource.Id.tvExpand02);
            mLL_Content_Angle = FindViewById<LinearLayout>(Resource.Id.llExpandableContainer02);
            cvAngle.Click += (s, e) =>
            {
                ChangeExpand(1, !mExpanded_Angle);
            };

            mTV_Expand_Level = (TextView)FindViewById(Resource.Id.tvExpand03);
            mLL_Content_Level = FindViewById<LinearLayout>(Resource.Id.llExpandableContainer03);
            cvLevel.Click += (s, e) =>
            {
                ChangeExpand(2, !mExpanded_Level);
            };

            mTV_Expand_Gradient = (TextView)FindViewById(Resource.Id.tvExpand04);
            mLL_Content_Gradient = FindViewById<LinearLayout>(Resource.Id.llExpandableContainer04);
            cvGradient.Click += (s, e) =>
            {
                ChangeExpand(3, !mExpanded_Gradient);
            };

            mTV_Expand_2D = (TextView)FindViewById(Resource.Id.tvExpand05);
            mLL_Content_2D = FindViewById<LinearLayout>(Resource.Id.llExpandableContainer05);
            cv2D.Click += (s, e) =>
            {
                ChangeExpand(4, !mExpanded_2D);
            };

            mTV_Expand_3D = (TextView)FindViewById(Resource.Id.tvExpand06);
            mLL_Content_3D = FindViewById<LinearLayout>(Resource.Id.llExpandableContainer06);
            cv3D.Click += (s, e) =>
            {
                ChangeExpand(5, !mExpanded_3D);
            };

            //arrow up / down
            vArrowUp = FindViewById<View>(Resource.Id.vArrowUp);
            // Both arrows use this activity for short and long clicks. OnClick and OnLongClick
            // tell them apart from the menu items by comparing view ids.
            vArrowUp.SetOnClickListener(this);
            vArrowUp.SetOnLongClickListener(this);
            vArrowDown = FindViewById<View>(Resource.Id.vArrowDown);
            vArrowDown.SetOnClickListener(this);
            vArrowDown.SetOnLongClickListener(this);

            // The "select mode" heading uses the shared Avenir Black typeface that GlobalItems
            // holds.
            FindViewById<TextView>(Resource.Id.tv_SelectMode).SetTypeface(GlobalItems.tfAvenirBlack, TypefaceStyle.Normal);

            // Clears the one-shot flags so a fresh main screen does not right away show the
            // achievement dialog or act as if it came back from the universal screen.
            BravodexAnalytics.Identify(null);
            GlobalItems.FlagBackFromUniversal = false;
            GlobalItems.FlagNewAchievement = false;
            GlobalItems.FlagNewSkillName = false;;
            // Marks the activity as fully built. Every lifecycle override below checks this before
            // touching views.
            flagCreated = true;
        }

        /// <summary>
        /// Sets one card section open or closed with a 500 ms fade and returns nothing. The item is
        /// 0 Distance, 1 Angle, 2 Level, 3 Gradient, 4 2D, 5 3D, and any other value changes
        /// nothing. Called from card clicks and from OnResume to restore saved state.
        /// </summary>
        private void ChangeExpand(int item, bool state)
        {
            // The fade targets only the section's content container by id. BeginDelayedTransition
            // on the card then animates the visibility change made right after it, so the
            // transition must start before Visibility is set.
            Transition fade = new Fade();
            fade.SetDuration(500);

            switch (item)
            {
                case 0:
                    mExpanded_Distance = state;
                    fade.AddTarget(mLL_Content_Distance.Id);
                    TransitionManager.BeginDelayedTransition(cvDistance, fade);
                    if (mExpanded_Distance)
                    {
                        mLL_Content_Distance.Visibility = ViewStates.Visible;
                        mTV_Expand_Distance.Text = "-";
                        // When a section opens, the scroll view is asked to bring the card into
                        // view so the revealed entries are not left below the visible area.
                        // Closing does not scroll.
                        _scrollView.RequestChildFocus(cvDistance, cvDistance);
                    }
                    else
                    {
                        mLL_Content_Distance.Visibility = ViewStates.Gone;
                        mTV_Expand_Distance.Text = "+";
                    }
                    break;

                case 1:
                    mExpanded_Angle = state;
                    fade.AddTarget(mLL_Content_Angle.Id);
                    TransitionManager.BeginDelayedTransition(cvAngle, fade);
                    if (mExpanded_Angle)
                    {
                        mLL_Content_Angle.Visibility = ViewStates.Visible;
                        mTV_Expand_Angle.Text = "-";
                        _scrollView.RequestChildFocus(cvAngle, cvAngle);
                    }
                    else
                    {
                        mLL_Content_Angle.Visibility = ViewStates.Gone;
                        mTV_Expand_Angle.Text = "+";
                    }
                    break;

                case 2:
                    mExpanded_Level = state;
                    fade.AddTarget(mLL_Content_Level.Id);
                    TransitionManager.BeginDelayedTransition(cvLevel, fade);
                    if (mExpanded_Level)
                    {
                        mLL_Content_Level.Visibility = ViewStates.Visible;
                        mTV_Expand_Level.Text = "-";
                        _scrollView.RequestChildFocus(cvLevel, cvLevel);
                    }
                    else
                    {
                        mLL_Content_Level.Visibility = ViewStates.Gone;
                        mTV_Expand_Level.Text = "+";
                    }
                    break;

                case 3:
                    mExpanded_Gradient = state;
                    fade.AddTarget(mLL_Content_Gradient.Id);
                    TransitionManager.BeginDelayedTransition(cvGradient, fade);
                    if (mExpanded_Gradient)
                    {
                        mLL_Content_Gradient.Visibility = ViewStates.Visible;
                        mTV_Expand_Gradient.Text = "-";
                        _scrollView.RequestChildFocus(cvGradient, cvGradient);
                    }
                    else
                    {
                        mLL_Content_Gradient.Visibility = ViewStates.Gone;
                        mTV_Expand_Gradient.Text = "+";
                    }
                    break;

                case 4:
                    mExpanded_2D = state;
                    fade.AddTarget(mLL_Content_2D.Id);
                    TransitionManager.BeginDelayedTransition(cv2D, fade);
                    if (mExpanded_2D)
                    {
                        mLL_Content_2D.Visibility = ViewStates.Visible;
                        mTV_Expand_2D.Text = "-";
                        _scrollView.RequestChildFocus(cv2D, cv2D);
                    }
                    else
                    {
                        mLL_Content_2D.Visibility = ViewStates.Gone;
                        mTV_Expand_2D.Text = "+";
                    }
                    break;

                case 5:
                    mExpanded_3D = state;
                    fade.AddTarget(mLL_Content_3D.Id);
                    TransitionManager.BeginDelayedTransition(cv3D, fade);
                    if (mExpanded_3D)
                    {
                        mLL_Content_3D.Visibility = ViewStates.Visible;
                        mTV_Expand_3D.Text = "-";
                        _scrollView.RequestChildFocus(cv3D, cv3D);
                    }
                    else
                    {
                        mLL_Content_3D.Visibility = ViewStates.Gone;
                        mTV_Expand_3D.Text = "+";
                    }
                    break;
            }
        }
        /// <summary>
        /// Stops the BLE link when the window loses focus for a reason this activity did not start.
        /// Focus lost while ExpectLosingFocus is set, such as when opening a mode or a URL, keeps
        /// the connection.
        /// </summary>
        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);

            // Stop and the null assignment are in one try. If Stop throws, mBLE keeps its
            // reference and the exception is only reported through analytics.
            if ((!hasFocus) && (!ExpectLosingFocus))
            {
                if (GlobalItems.mBLE != null)
                {
                    try
                    {
                        GlobalItems.mBLE.Stop();
                        GlobalItems.mBLE = null;
                    }
                    catch (Exception ex)
                    {
                        BravodexAnalytics.HandleException("MainActivity", "OnWindowsFocusChanged", ex, null);
                    }
                }
            }

            // Regaining focus ends the expected absence, so the next unexpected focus loss stops
            // BLE again.
            if (hasFocus)
                ExpectLosingFocus = false;
        }
        /// <summary>
        /// permissions and grantResults are parallel arrays. GPS is started only when fine location
        /// is among them and granted, and every other result is ignored. An empty array runs the
        /// loop zero times.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            var i = 0;
            while (i != permissions.Length)
            {
                if ((permissions[i] == Android.Manifest.Permission.AccessFineLocation) && (grantResults[i] == Permission.Granted))
                {
                    GlobalItems.mLH.StartGPS(this);
                }

                i++;
            }
        }

        /// <summary>
        /// Does nothing before a full OnCreate. Otherwise it either redirects to a screen that was
        /// left mid-measurement, or refreshes the menu, pictures, prompts and scroll position.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            Android.Util.Log.Debug("Bravodex", "MainActivity.OnResume()");

            if (flagCreated)
            {
                // A saved return target other than Main means a measurement was left in progress.
                // Universal or DrawMeasurement restart that screen and return, and any other
                // non-Main value returns with the menu left untouched.
                if (GlobalItems.eSavedMeasurementReturnTo != GlobalItems.MeasureUsingReturnTo.Main) //returning from universal or drawings in partial progress?
                {
                    if (GlobalItems.eSavedMeasurementReturnTo == GlobalItems.MeasureUsingReturnTo.Universal)
                    {
                        StartActivity(typeof(UniversalBravodexActivity));
                        return;
                    }
                    else if (GlobalItems.eSavedMeasurementReturnTo == GlobalItems.MeasureUsingReturnTo.DrawMeasurement)
                    {
                        StartActivity(typeof(ActivityDrawMeasurement));
                        return;
                    }
                    return;
                }

                GlobalItems.eSavedMeasurementReturnTo = GlobalItems.MeasureUsingReturnTo.Main;

                // With the return target back at Main, the stored measuring choice is checked
                // before the menu overlays below read FlagUseBLE.
                GlobalItems.CheckValidMeasureUsing();

                // Restores each card's open or closed state from settings. OnPause writes these
                // six flags, so expand choices survive leaving the screen.
                for (int i = 0; i < 6; i++)
                    ChangeExpand(i, GlobalItems.S.FlagsMenuExpand[i]);

                // The data exchange entry is always made visible here, and the five hidden modes
                // are hidden again in case something else changed their visibility.
                _menuItems[25].Visibility = ViewStates.Visible;

                _menuItems[12].Visibility = ViewStates.Gone;                 //Thread Gauge Mode
                _menuItems[26].Visibility = ViewStates.Gone;                 //Send Mode
                _menuItems[21].Visibility = ViewStates.Gone;                 //Pond Mode
                _menuItems[5].Visibility = ViewStates.Gone;                  //DigitalLevel Mode
                _menuItems[22].Visibility = ViewStates.Gone;                 //Irregular Area Mode

                // Object-only is cleared before the loop, so on this pass the overlays follow the
                // BLE choice below.
                GlobalItems.S.FlagObjectOnly = false;
                // For each slot, separators included: items that AllowPhone accepts get their
                // Bravodex icon hidden and skip the BLE rule. With object-only set, every item but
                // the ruler gets the overlay. Otherwise items still showing the icon lose the
                // overlay when FlagUseBLE is set and gain it when it is clear.
                foreach (ModeMenuItem item in _menuItems)
                {
                    bool bravodexIconHidden = false;
                    if (item.AllowPhone())
                    {
                        bravodexIconHidden = true;
                        item.SetBravodexIconHidden(true);
                    }

                    if (GlobalItems.S.FlagObjectOnly)
                    {
                        if (item.Mode != SyraVel.BravodexModes.Ruler)
                            item.EnableOverlay();
                    }
                    else if (!bravodexIconHidden)
                    {
                        if (GlobalItems.S.FlagUseBLE)
                            item.DisableOverlay();
                        else
                            item.EnableOverlay();
                    }

                }

                // On first launch the how-it-works screen is opened instead of the normal setup.
                // The timer, pictures, permission request and prompts are then skipped until a
                // later resume.
                if (GlobalItems.S.FlagFirstTime)
                {
                    GlobalItems.FlagModeBackTap = true;

                    StartActivity(typeof(HowWorksActivity));
                }
                else
                {
                    // Permissions are requested on every normal resume. CheckAndGetPermissions
                    // also starts GPS right away when location is already granted.
                    _logoBanner.RunAnimation(true);
                    CheckAndGetPermissions();

                    // The picture arrays are rebuilt on every resume because the entries made
                    // visible above decide which slots get image lists. PrepExampleImages must run
                    // before the first SwitchExampleImages.
                    mPictograms = new Pictograms[_menuItems.Length];
                    PrepExampleImages();
                    SwitchExampleImages();
                    // A new timer is made on each resume because OnPause disposes the previous
                    // one. Its Elapsed handler runs off the UI thread, which is why
                    // SwitchExampleImages moves view updates onto it.
                    timerImageFade = new System.Timers.Timer();
                    timerImageFade.Interval = 4000; // 4 seconds passed
                    timerImageFade.Elapsed += delegate
                    {
                        SwitchExampleImages();
                    };
                    timerImageFade.Start(); //timer used to switch images

                    // At most one prompt is shown per resume, in priority order: what's new, then
                    // the promotion banner, then achievements, then the happy or rating dialog.
                    // Each later step runs only while displayed is still false.
                    bool displayed = false;
                    if (GlobalItems.S.FlagShowWhatsNew)
                    {
                        ShowWhatsNew();
                        displayed = true;
                    }

                    if (!displayed)
                    {
                        displayed = ShowAdBravodexONE();
                    }

                    if (!displayed)
                    {
                        if ((GlobalItems.FlagNewAchievement) || (GlobalItems.FlagNewSkillName))
                        {
                            ShowAchievementDialog();
                            displayed = true;
                        }
                    }

                    // DecideShowHappyDialog shows nothing and returns false until its measurement
                    // count is reached, so most resumes end with no prompt.
                    if (!displayed)
                    {
                        displayed = DecideShowHappyDialog();
                    }

                    GlobalItems.FlagBackFromUniversal = false;
                }

                // Leaving tutorial mode here also clears its collected measurement data, so a
                // tutorial cannot carry over into a normal session started from the menu.
                GlobalItems.FlagTutorialMode = false;
                GlobalItems.TutMon.Clear(); //empty tutorial measure info array

                // The saved scroll position is restored after a 50 ms pause on a background task,
                // with the scroll itself sent back to the UI thread. This way it runs after the
                // layout changes that ChangeExpand queued above.
                new Task(() =>
                {
                    System.Threading.Thread.Sleep(50);
                    this.RunOnUiThread(() => {
                        _scrollView.SmoothScrollTo(0, GlobalItems.MainScrollY);     //returning to main scroll position
                    });
                }).Start();

                // Other code can read MainActivityShown to tell whether the menu is in front.
                // OnStop clears it.
                GlobalItems.MainActivityShown = true;
                GlobalItems.UpdateBravodexFeaturesForUser(false);

                // Old export files are removed on each resume of the menu.
                UtilityClass.RemoveOldExportFiles();
            }
        }

        /// <summary>
        /// Recomputes the skill level each time the activity becomes visible. Any failure is
        /// reported and swallowed so the screen still starts.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            if (flagCreated)
            {
                try
                {
                    GlobalItems.CalcSkillLevel();
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("MainActivity", "OnStart", ex, null);
                }
            }
        }
        /// <summary>
        /// Saves the scroll position, releases the picture timer and preloaded drawables, and
        /// copies the six expand flags into settings for OnResume. Each group is in its own try so
        /// a failure in the first still lets the expand flags be saved.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            if (flagCreated)
            {
                try
                {
                    GlobalItems.MainScrollY = _scrollView.ScrollY;
                    // Stopping and disposing the timer ends the background picture swaps while the
                    // screen is hidden. Setting it to null means a later OnLowMemory call throws
                    // inside its own empty catch.
                    timerImageFade.Stop();
                    timerImageFade.Dispose();
                    timerImageFade = null;
                    // Dropping the preloaded drawables lets their bitmaps be freed while the
                    // screen is paused. OnResume builds new Pictograms anyway.
                    foreach (Pictograms pict in mPictograms)
                        pict.PreppedDrawable = null;
                }
                catch (Exception) { }

                try
                {
                    // The flag array indices match ChangeExpand's item numbers: 0 Distance through
                    // 5 3D.
                    GlobalItems.S.FlagsMenuExpand[0] = mExpanded_Distance;
                    GlobalItems.S.FlagsMenuExpand[1] = mExpanded_Angle;
                    GlobalItems.S.FlagsMenuExpand[2] = mExpanded_Level;
                    GlobalItems.S.FlagsMenuExpand[3] = mExpanded_Gradient;
                    GlobalItems.S.FlagsMenuExpand[4] = mExpanded_2D;
                    GlobalItems.S.FlagsMenuExpand[5] = mExpanded_3D;
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Releases the same picture resources as OnPause. Any exception, including one caused by
        /// the timer already being null, is ignored.
        /// </summary>
        public override void OnLowMemory()
        {
            base.OnLowMemory();

            try
            {
                timerImageFade.Stop();
                timerImageFade.Dispose();
                timerImageFade = null;
                foreach (Pictograms pict in mPictograms)
                    pict.PreppedDrawable = null;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Cancels and disposes the happy-question dialog, the only dialog kept in the field, so it
        /// does not outlive the stopped activity. Dialogs created into local variables are not
        /// touched here.
        /// </summary>
        protected override void OnStop()
        {
            if (ad != null)
            {
                try
                {
                    ad.Cancel();
                    ad.Dispose();
                    ad = null;
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("MainActivity", "OnStop", ex, null);
                }
            }

            GlobalItems.MainActivityShown = false;

            base.OnStop();
        }

        /// <summary>
        /// Decides whether to show the rating chain and returns true if a dialog was shown. It
        /// needs at least one single measurement and no earlier rating, and the count must have
        /// reached NextRateEventAt. Users not yet marked happy get the happy question, while happy
        /// users go straight to the rate dialog.
        /// </summary>
        bool DecideShowHappyDialog()
        {
            bool result = false;

            // With zero measurements there is nothing to ask about, and FlagRated stops the chain
            // for good once the user has gone to the review page.
            if (GlobalItems.S.NumSingleMeasurements == 0)
                return result;

            if (GlobalItems.S.FlagRated) //in case of lost upgrade/settings
                return result;

            // The two blocks depend on opposite FlagHappy values, and nothing in between changes
            // it (the dialog answer comes later), so a single call shows at most one dialog.
            if ((GlobalItems.S.NumSingleMeasurements >= GlobalItems.S.NextRateEventAt) && (!GlobalItems.S.FlagHappy))
            {
                Android.Support.V7.App.AlertDialog.Builder builder1 = new Android.Support.V7.App.AlertDialog.Builder(this);
                builder1.SetTitle(Resource.String.title_HappyQuestion);
                string[] listItems = { GetString(Resource.String.happy_Yes), GetString(Resource.String.happy_Meh), GetString(Resource.String.happy_No) };     //alert control here - -
                // No item is preselected (-1). Choosing an item calls OnHappyOption with its
                // index, 0 yes, 1 meh or 2 no, and that index is passed on unchanged.
                builder1.SetSingleChoiceItems(listItems, -1, OnHappyOption);
                builder1.SetNegativeButton(Resource.String.option_later, OnHappyLater);
                // Not cancelable, so the user must pick an answer or press later, and one of the
                // two handlers always runs.
                builder1.SetCancelable(false);

                ad = builder1.Create();
                ad.Show();

                result = true;
            }

            if ((GlobalItems.S.NumSingleMeasurements >= GlobalItems.S.NextRateEventAt) && (GlobalItems.S.FlagHappy))
            {
                ShowRateOrSupportDialog(0);
                result = true;
            }

            // Pushes the next prompt 10 measurements past the current count. For example, with 12
            // measurements and NextRateEventAt 10, the dialog shows now and NextRateEventAt
            // becomes 22.
            if (result)
            {
                //wait another 10 or upgrade prompt
                GlobalItems.S.NextRateEventAt = GlobalItems.S.NumSingleMeasurements + 10;
            }

            return result;
        }
        /// <summary>
        /// Builds the follow-up to the happy question. The what value picks the message and
        /// buttons: 0 marks the user happy, enables rating and offers the review page, while 1 and
        /// 2 offer the support screen. Settings are saved in each case. Values other than 0 to 2
        /// show a dialog with no message or buttons.
        /// </summary>
        void ShowRateOrSupportDialog(int what)
        {
            Android.Support.V7.App.AlertDialog.Builder builder1 = new Android.Support.V7.App.AlertDialog.Builder(this);

            switch (what)
            {
                // Case 0 stores FlagHappy before showing anything. DecideShowHappyDialog therefore
                // skips the happy question from then on and opens this case directly.
                case 0: //OnHappyOptionYes
                    GlobalItems.S.FlagHappy = true;
                    GlobalItems.S.FlagRateReviewAllowed = true;
                    GlobalItems.S.Save();

                    string msg = GetString(Resource.String.marketing_please_use_again) + "\r\n\r\n";
                    // The second paragraph names the fraction or the decimal display, depending on
                    // the high-precision units setting.
                    if (!GlobalItems.S.FlagHighPrecisionUnits) //"Standard": 
                        msg += GetString(Resource.String.marketing_with_fraction);
                    else                                       //"Precision": plugin, fine, fine-shallow"
                        msg += GetString(Resource.String.marketing_with_decimal);

                    builder1.SetMessage(msg);
                    builder1.SetNegativeButton(Resource.String.option_later, OnRateLater);
                    builder1.SetPositiveButton(Resource.String.happy_RateBravodex, OnRateBravodex);
                    break;
                case 1:
                    GlobalItems.S.Save();
                    string supportMsg = GetString(Resource.String.support_oh_no) + "\r\n\r\n";
                    supportMsg = supportMsg + GetString(Resource.String.support_need_ideas);

                    builder1.SetMessage(supportMsg);
                    builder1.SetNegativeButton(Resource.String.option_later, OnRateLater);  //just uses the same event then OnRateLater
                    builder1.SetPositiveButton(Resource.String.support_SupportBravodex, OnSupport);
                    break;
                case 2:
                    GlobalItems.S.Save();
                    string rateMsg = GetString(Resource.String.rate_its_great) + "\r\n\r\n";
                    rateMsg = rateMsg + GetString(Resource.String.rate_shout_praises);

                    builder1.SetMessage(rateMsg);
                    builder1.SetNegativeButton(Resource.String.option_later, OnRateLater);  //just uses the same event then OnRateLater
                    builder1.SetPositiveButton(Resource.String.support_SupportBravodex, OnSupport);
                    break;
            }

            // These dialogs are not cancelable, so the later or action button always runs, and
            // each of those saves settings.
            builder1.SetCancelable(false);
            // A local dialog that shadows the ad field, so OnStop does not cancel it.
            Android.Support.V7.App.AlertDialog ad = builder1.Create();
            ad.Show();
        }
        /// <summary>
        /// Handles a choice in the happy question. It closes that dialog, logs the chosen index and
        /// opens the matching follow-up from ShowRateOrSupportDialog.
        /// </summary>
        void OnHappyOption(object sender, DialogClickEventArgs ea)
        {
            // A null field (dialog already released by OnStop) is tolerated. The field is cleared
            // either way so OnStop will not try to cancel it again.
            try { ad.Dismiss(); }
            catch (NullReferenceException) { }
            finally { ad = null; }

            BravodexAnalytics.TrackUserFeeling(ea.Which);
            ShowRateOrSupportDialog(ea.Which);
        }
        /// <summary>
        /// The later button logs 99 as the feeling, a value outside the 0 to 2 choice indices, and
        /// saves the NextRateEventAt that DecideShowHappyDialog just advanced.
        /// </summary>
        void OnHappyLater(object sender, EventArgs ea)
        {
            BravodexAnalytics.TrackUserFeeling(99);
            GlobalItems.S.Save();
        }

        /// <summary>
        /// Shows the promotion banner and returns true when it is due. It needs at least 8 single
        /// measurements, a ShowAdBravodexOneAfterDate already in the past, and no paired device in
        /// GlobalItems.Bravodexs.
        /// </summary>
        bool ShowAdBravodexONE()
        {
            bool FlagAdToShow = false;

            // CompareTo below zero means the stored date is earlier than now. Each banner button
            // pushes that date forward to delay the next showing.
            if (GlobalItems.S.NumSingleMeasurements >= 8) //reached 8, show promotion for Bravodex ONE
            {
                if (GlobalItems.S.ShowAdBravodexOneAfterDate.CompareTo(DateTime.Now) < 0) //after date to show ad
                {
                    FlagAdToShow = true;
                }
            }

            if (FlagAdToShow)
            {
                if (GlobalItems.Bravodexs.Count > 0) //if we have a device paired, no ad
                    FlagAdToShow = false;
            }

            if (FlagAdToShow)
            {
                // The banner fades in to full opacity over 800 ms after a 300 ms delay, through
                // AnimateView and this activity's animator callbacks.
                FrameLayout adlayout = FindViewById<FrameLayout>(Resource.Id.ad_bravodex_one_layout);
                AnimateView(adlayout, ViewStates.Visible, 1f, 800, 300);
                // Later showings return here so the click handlers are not attached a second time.
                // A duplicate handler would run the postpone and save twice for one tap.
                if (flagAdHandlersSet)
                    return FlagAdToShow;
                flagAdHandlersSet = true;

                ImageButton btnClose = FindViewById<ImageButton>(Resource.Id.btnAdBravodexOneClose);
                // Closing fades the banner out over 300 ms, which ends as Gone in OnAnimationEnd,
                // and postpones the next showing by 7 days.
                btnClose.Click += (s, e) =>
                {
                    AnimateView(adlayout, ViewStates.Gone, 0f, 300, 0);
                    GlobalItems.S.ShowAdBravodexOneAfterDate = DateTime.Now.AddDays(7);
                    GlobalItems.S.Save();
                };

                Button btnWebPrem = FindViewById<Button>(Resource.Id.btnAdBravodexOneWebPrem);
                // Opening the info page postpones the banner by 30 days, hides it at once without
                // animation, and marks the focus loss as expected so BLE keeps running.
                btnWebPrem.Click += (s, e) =>
                {
                    GlobalItems.S.ShowAdBravodexOneAfterDate = DateTime.Now.AddDays(30);
                    GlobalItems.S.Save();

                    Uri uri = Uri.Parse(GetString(Resource.String.URL_info_1));
                    Intent intent = new Intent(Intent.ActionView, uri);
                    StartActivity(intent);

                    adlayout.Visibility = ViewStates.Gone;
                    ExpectLosingFocus = true;
                };
            }

            return FlagAdToShow;
        }

        /// <summary>
        /// Fades a view in or out through ViewPropertyAnimator with this activity as the listener.
        /// Only the last call's view and target visibility are remembered, so overlapping
        /// animations on two views would leave only the later one's visibility applied at the end.
        /// </summary>
        public void AnimateView(View view, ViewStates toVisibility, float toAlpha, int duration, int delay = 0)
        {
            // A fade-in starts from alpha 0 so the view does not flash at full opacity before the
            // delay ends.
            bool show = toVisibility == ViewStates.Visible;
            if (show)
            {
                view.Alpha = 0;
            }

            // The view is made visible even for a fade-out, so the fade can be seen. The target
            // visibility, such as Gone, is applied only when the animation ends.
            view.Visibility = ViewStates.Visible;
            // Cancelling first stops an earlier fade on the same view before the listener fields
            // are pointed at the new animation.
            view.Animate().Cancel();
            _animatorVisibility = toVisibility;
            _animatorView = view;
            // Fade-outs always go to alpha 0 whatever toAlpha is, and toAlpha applies only when
            // showing.
            view.Animate()
                    .SetDuration(duration)
                    .SetStartDelay(delay)
                    .Alpha(show ? toAlpha : 0)
                    .SetListener(this);
        }
        /// <summary>
        /// Shows the what's-new notes once. The message's BUTTON placeholder is replaced with the
        /// learn-more label so the text names the button. The flag is cleared and saved right after
        /// showing, so the notes do not come back even if the dialog is cancelled.
        /// </summary>
        void ShowWhatsNew()
        {
            Android.Support.V7.App.AlertDialog.Builder builder1 = new Android.Support.V7.App.AlertDialog.Builder(this);
            builder1.SetTitle(Resource.String.title_whatsnew);

            string strSupport = GetString(Resource.String.option_learnmore);
            string strReplaced = GetString(Resource.String.whatsnew_message).Replace("BUTTON", strSupport);
            builder1.SetMessage(strReplaced);
            builder1.SetNegativeButton(Resource.String.option_cancel, delegate { });
            builder1.SetPositiveButton(strSupport, delegate
            {
                //go to youtube sessions list
                string url = GetString(Resource.String.URL_youtubeSessions);
                Uri uri2 = Uri.Parse(url);
                Intent intent2 = new Intent(Intent.ActionView, uri2);
                // If no app resolves the link, a chooser is tried. If that also gives null, a
                // cancel sound plays instead of opening anything. ExpectLosingFocus is set only
                // when the direct launch path is taken.
                if (intent2.ResolveActivity(PackageManager) != null)
                {
                    StartActivity(intent2);
                    ExpectLosingFocus = true;
                }
                else
                {
                    Intent intent3 = Intent.CreateChooser(intent2, url);
                    if (intent3 != null)
                    {
                        StartActivity(intent3);
                    }
                    else
                        GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                }
            });

            Android.Support.V7.App.AlertDialog ad = builder1.Create();
            ad.Show();

            GlobalItems.S.FlagShowWhatsNew = false;
            GlobalItems.S.Save();
        }
        /// <summary>
        /// Tells the user about a new achievement or skill name, with OK opening the achievements
        /// screen. Both flags are cleared as soon as the dialog shows, so it appears once per new
        /// event whichever button is pressed.
        /// </summary>
        void ShowAchievementDialog()
        {
            Android.Support.V7.App.AlertDialog.Builder builder1 = new Android.Support.V7.App.AlertDialog.Builder(this);
            builder1.SetTitle(Resource.String.title_achievements);
            builder1.SetMessage(Resource.String.dialogue_new_achievement);
            builder1.SetNegativeButton(Resource.String.option_later, OnAchievementsLater);
            builder1.SetPositiveButton(Resource.String.option_ok, OnAchievementsNow);

            Android.Support.V7.App.AlertDialog ad = builder1.Create();
            ad.Show();

            GlobalItems.FlagNewAchievement = false;
            GlobalItems.FlagNewSkillName = false;
        }
        /// <summary>
        /// Shown when a mode needs a subscription. Learn more opens the mode's page and free trial
        /// asks the web service for a trial of the item's SubscriptionFeature. The dialog has no
        /// negative button and stays cancelable.
        /// </summary>
        void ShowModeRequiresSubscriptionDialog(ModeMenuItem Item)
        {
            Android.Support.V7.App.AlertDialog.Builder builder1 = new Android.Support.V7.App.AlertDialog.Builder(this);
            builder1.SetTitle(Resource.String.title_mode_requires_access);
            builder1.SetMessage(Resource.String.message_mode_requires_access);
            builder1.SetPositiveButton(Resource.String.option_learnmore, delegate
            {
                OpenLearnMoreURL(Item.Mode);
            });
            builder1.SetNeutralButton(Resource.String.option_free_trial, delegate
            {
                RequestFreeTrial(Item.SubscriptionFeature);
            });

            Android.Support.V7.App.AlertDialog ad = builder1.Create();
            ad.Show();
        }

        /// <summary>
        /// Requests a free trial on a background task, since it makes web service calls. It finds
        /// the module whose name matches the stored BLE device name, refreshes its id from the
        /// server when needed, then asks for the trial. Success means the server returned 1 and the
        /// refreshed features include the subscription. Any other outcome, including an exception,
        /// shows an explanatory dialog on the UI thread.
        /// </summary>
        void RequestFreeTrial(string subscription)
        {
            new Task(() =>
            {
                bool FlagFreeTrialGranted = false;
                try
                {
                    PhoneAppWebService.PhoneAppWebService ws = new PhoneAppWebService.PhoneAppWebService();

                    //first look up module ID
                    int mId = 0;
                    //get selected bravodex/module
                    BravodexModule mo = GlobalItems.Bravodexs.Find(item => (item.Name == GlobalItems.S.BleDeviceName));
                    // A missing module makes the property access throw, which leaves mId at 0 and
                    // sends the trial request without a module id.
                    try
                    {
                        mId = mo.ModuleID;
                    }
                    catch (Exception) { mId = 0; }

                    // With no module, the null-conditional gives a null that does not compare as
                    // less than 22, so the server lookup is skipped. A module below that id is
                    // looked up by serial number, and its new id is stored and exported.
                    if (mo?.ModuleID < 22)
                    {
                        JObject j = ws.CheckModule(mo.SerialNumber, (int)GlobalItems.S.UserID_DB);
                        if (j != null)
                        {
                            try
                            {
                                mId = (int)j["result"]["id"];
                                mo.ModuleID = mId;
                                GlobalItems.Bravodexs.Export();
                            }
                            catch (Exception) {}
                        }
                    }

                    JObject joFreeTrial = ws.RequestFreeTrial((int)GlobalItems.S.UserID_DB, subscription, mId);
                    if (joFreeTrial != null)
                    {
                        // A result of 1 alone is not enough. Features are reloaded from the server
                        // and the subscription is tested again before the trial counts as granted.
                        if ((int)joFreeTrial["result"] == 1)
                        {
                            //if it worked, call check api again to confirm
                            GlobalItems.UpdateBravodexFeaturesForUser(true);

                            if (GlobalItems.TestBravodexFeature(subscription))
                            {
                                FlagFreeTrialGranted = true;
                                this.RunOnUiThread(() =>
                                {
                                    // View updates must happen on the UI thread. The overlay is
                                    // removed only from the data exchange entry at index 25.
                                    _menuItems[25].DisableOverlay();
                                    Toast.MakeText(this, Resource.String.info_free_trial, ToastLength.Long).Show();
                                });
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("MainActivity", "RequestFreeTrial", ex, null);
                }

                if (!FlagFreeTrialGranted)
                {
                    this.RunOnUiThread(() =>
                    {
                        Android.Support.V7.App.AlertDialog.Builder builder1 = new Android.Support.V7.App.AlertDialog.Builder(this);
                        builder1.SetTitle(Resource.String.option_free_trial);

                        string strSupport = GetString(Resource.String.support_button);
                        // The SUPPORT placeholder in the message is replaced with the support
                        // button's label.
                        string strReplaced = GetString(Resource.String.message_free_trial).Replace("SUPPORT", strSupport);
                        builder1.SetMessage(strReplaced);
                        builder1.SetPositiveButton(Resource.String.option_ok, delegate 
                        {
                        });
                        builder1.SetCancelable(true);

                        Android.Support.V7.App.AlertDialog ad = builder1.Create();
                        ad.Show();
                    });
                }
            }).Start();
        }

        /// <summary>
        /// Opens the learn-more page for a mode and delays the promotion banner by 7 days. The URL
        /// is the learn-more base plus a per-mode suffix. Data exchange instead replaces the whole
        /// path, and both gradient modes share one suffix. Ruler, RulerTape, Caliper, RightAngle,
        /// LaserLevel, ThreadGauge and IrregularArea have no case and open the bare base URL.
        /// </summary>
        void OpenLearnMoreURL(SyraVel.BravodexModes Mode)
        {
            GlobalItems.S.ShowAdBravodexOneAfterDate = DateTime.Now.AddDays(7);
            GlobalItems.S.Save();

            string path = GetString(Resource.String.URL_learnmore);
            switch (Mode)
            {
                case SyraVel.BravodexModes.LineMeasure:
                    path += GetString(Resource.String.m_n_lineMeasure);
                    break;
                case SyraVel.BravodexModes.Height:
                    path += GetString(Resource.String.m_n_Height);
                    break;
                case SyraVel.BravodexModes.SurfaceArea:
                    path += GetString(Resource.String.m_n_SurfaceArea);
                    break;
                case SyraVel.BravodexModes.Level:
                    path += GetString(Resource.String.m_n_Level);
                    break;
                case SyraVel.BravodexModes.DigitalLevel:
                    path += GetString(Resource.String.m_n_DigitalLevel);
                    break;
                case SyraVel.BravodexModes.MapMeasure:
                    path += GetString(Resource.String.m_n_MapMeasure);
                    break;
                case SyraVel.BravodexModes.Pond:
                    path += GetString(Resource.String.m_n_PondVolume);
                    break;
                case SyraVel.BravodexModes.CrossSection:
                    path += GetString(Resource.String.m_n_CrossSection);
                    break;
                case SyraVel.BravodexModes.MeasuringWheel:
                    path += GetString(Resource.String.m_n_Wheel);
                    break;
                case SyraVel.BravodexModes.DataExchange:
                    path = GetString(Resource.String.m_n_DataExchange);
                    break;
                case SyraVel.BravodexModes.GradientDegrees:
                    path += GetString(Resource.String.m_n_GradientDegree);
                    break;
                case SyraVel.BravodexModes.GradientDegreesPerMeter:
                    path += GetString(Resource.String.m_n_GradientDegree);
                    break;
                case SyraVel.BravodexModes.AerialPhotography:
                    path += GetString(Resource.String.m_n_AerialPhotography);
                    break;
                case SyraVel.BravodexModes.Protractor:
                    path += GetString(Resource.String.m_n_Protractor);
                    break;
                case SyraVel.BravodexModes.OpenAngle:
                    path += GetString(Resource.String.m_n_OpenAngle);
                    break;
                case SyraVel.BravodexModes.SendFeedback:
                    path += GetString(Resource.String.m_n_Feedback);
                    break;
                case SyraVel.BravodexModes.OpenAngle3D:
                    path += GetString(Resource.String.m_n_OpenAngle3D);
                    break;
                case SyraVel.BravodexModes.Protractor3D:
                    path += GetString(Resource.String.m_n_Protractor3D);
                    break;
            }

            Uri uri = Uri.Parse(path);
            Intent intent = new Intent(Intent.ActionView, uri);
            // Same fallback as the what's-new link: direct launch with expected focus loss, else a
            // chooser, else a cancel sound.
            if (intent.ResolveActivity(PackageManager) != null)
            {
                StartActivity(intent);
                ExpectLosingFocus = true;
            }
            else
            {
                Intent intent2 = Intent.CreateChooser(intent, path);
                if (intent2 != null)
                {
                    StartActivity(intent2);
                }
                else
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
            }
        }

        //event after dismissing it
        public void OnRateLater(object sender, DialogClickEventArgs e) { GlobalItems.S.Save(); }
        /// <summary>
        /// Opens the store review page in its own task without keeping it in history, and records
        /// the share. FlagRated and FlagHighPrecisionUnits are set and saved even if the launch
        /// throws, so DecideShowHappyDialog never prompts again after this button.
        /// </summary>
        public void OnRateBravodex(object sender, DialogClickEventArgs e)
        { 
            try
            {
                Intent intent = new Intent(Intent.ActionView, Uri.Parse(GetString(Resource.String.URL_review)));
                intent.AddFlags(ActivityFlags.NoHistory | ActivityFlags.NewDocument | ActivityFlags.MultipleTask);
                StartActivity(intent);
                BravodexAnalytics.TrackShare(@"RateReview", 0);
                ExpectLosingFocus = true; 
            }
            catch (Exception ex) { BravodexAnalytics.HandleException("MainActivity", "OnRateBravodex", ex, new List<string>() { GetString(Resource.String.URL_review) }); }

            GlobalItems.S.FlagRated = true;
            GlobalItems.S.FlagHighPrecisionUnits = true; //now has some Pro features
            GlobalItems.S.Save();
        }

        /// <summary>
        /// Saves settings before leaving for the send-data screen, and marks the focus loss as
        /// expected so BLE stays connected.
        /// </summary>
        public void OnSupport(object sender, DialogClickEventArgs e)
        {
            GlobalItems.S.Save();
            StartActivity(typeof(SendDataMenuActivity));
            ExpectLosingFocus = true; 
        }
        /// <summary>
        /// The later button has nothing to do. ShowAchievementDialog already cleared the flags that
        /// would show the dialog again.
        /// </summary>
        public void OnAchievementsLater(object sender, DialogClickEventArgs e) { }
        public void OnAchievementsNow(object sender, DialogClickEventArgs e)
        {
            StartActivity(typeof(AchievementsActivity));
            ExpectLosingFocus = true;
        }

        /// <summary>
        /// Advances the example picture on every menu entry and is called once from OnResume and
        /// then on each timer tick. It uses a preloaded drawable when one is ready, otherwise the
        /// resource id at ImageCtr. Entries with a single picture are set only once. ImageCtr then
        /// advances and wraps: a ruler with 6 pictures goes 0 to 5 and back to 0.
        /// </summary>
        private void SwitchExampleImages()
        {
            int l = _menuItems.Length;

            // The timer calls this from a pool thread, so view changes are posted to the UI
            // thread. Called from OnResume on the UI thread, the block runs right away, before the
            // preload below starts.
            this.RunOnUiThread(() =>
            {
                try
                {
                    for (int i = 0; i < l; i++)
                    {
                        Pictograms p = mPictograms[i];
                        if (p.PreppedDrawable != null)
                        {
                            // A one-picture entry is drawn the first time and then left alone, so
                            // a tick does not reassign the same image every 4 seconds.
                            if ((p.ImageResourceIds.Count > 1) || (!p.FlagHasBeenDrawn))
                            {
                                _menuItems[i].Image2 = p.PreppedDrawable;
                                p.FlagHasBeenDrawn = true;
                            }
                        }
                        else if (p.ImageResourceIds.Count > 0)
                        {
                            if ((p.ImageResourceIds.Count > 1) || (!p.FlagHasBeenDrawn))
                            {
                                _menuItems[i].Image = p.ImageResourceIds[p.ImageCtr];
                                p.FlagHasBeenDrawn = true;
                            }
                        }

                        p.ImageCtr++;
                        if (p.ImageCtr >= p.ImageResourceIds.Count)
                            p.ImageCtr = 0;
                    }
                }
                catch (Java.Lang.OutOfMemoryError oom)
                {
                    // Out of memory stops further swaps for this resume. OnResume creates a new
                    // timer next time.
                    timerImageFade.Stop();

                    BravodexAnalytics.HandleException("MainActivity", "SwitchExampleImages", oom, null);
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("MainActivity", "SwitchExampleImages", ex, null);
                }
            });

            ///--- use a thread to load the drawables BEFORE needing to display them - - -
            foreach (Pictograms pict in mPictograms)
                pict.PreppedDrawable = null;

            // Preloads each entry's drawable at its current ImageCtr on a separate thread, so a
            // later call can assign a ready Drawable through Image2 instead of loading the
            // resource on the UI thread. Errors are only reported.
            System.Threading.Thread prepDrawablesThread = new System.Threading.Thread(delegate ()
            {
                try
                {
                    for (int i = 0; i < l; i++)
                    {
                        Pictograms p = mPictograms[i];
                        if (p.ImageResourceIds.Count > 0)
                            p.PreppedDrawable = GetDrawable(p.ImageResourceIds[p.ImageCtr]);
                    }
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("MainActivity", "prepDrawablesThread", ex, null);
                }
            });
            prepDrawablesThread.Start();
        }

        /// <summary>
        /// Builds one Pictograms per menu slot, in the same order. Only slots visible at that
        /// moment get an image list, filled from the slot's mode, and the counter starts at 0.
        /// Hidden and separator slots keep a bare Pictograms.
        /// </summary>
        private void PrepExampleImages()
        {
            int l = _menuItems.Length;

            for (int i = 0; i < l; i++)
            {
                mPictograms[i] = new Pictograms();
                if (_menuItems[i].Visibility == ViewStates.Visible)
                {
                    mPictograms[i].ImageResourceIds = new List<int>();

                    switch (_menuItems[i].Mode)
                    {
                        case SyraVel.BravodexModes.Ruler:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRuler00);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRulerA00);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRuler01);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRulerA01);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRuler02);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRulerA02);
                            break;
                        case SyraVel.BravodexModes.RulerTape:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRulerTape00);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRulerTapeA00);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRulerTape01);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRulerTapeA01);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRulerTape02);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgRulerTapeA02);
                            break;
                        case SyraVel.BravodexModes.Caliper:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgCaliper00);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgCaliper01);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgCaliper02);
                            break;
                        case SyraVel.BravodexModes.ThreadGauge:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgThreadGauge00);
                            break;
                        case SyraVel.BravodexModes.Level:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgLevel00);
                            break;
                        case SyraVel.BravodexModes.RightAngle:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgSquare00);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgSquare01);
                            break;
                        case SyraVel.BravodexModes.LaserLevel:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgLaser00);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgLaser01);
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgLaser02);
                            break;
                        case SyraVel.BravodexModes.DigitalLevel:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgDigitalLevel00);
                            break;
                        case SyraVel.BravodexModes.MeasuringWheel:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgWheel00);
                            break;
                        case SyraVel.BravodexModes.GradientDegrees:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgGradDeg00);
                            break;
                        case SyraVel.BravodexModes.GradientDegreesPerMeter:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgGradDegM00);
                            break;
                        case SyraVel.BravodexModes.Protractor:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgProtractor00);
                            break;
                        case SyraVel.BravodexModes.OpenAngle:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgAngle00);
                            break;
                        case SyraVel.BravodexModes.Protractor3D:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgOpenAngle300);
                            break;
                        case SyraVel.BravodexModes.OpenAngle3D:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgOpenAngle00);
                            break;
                        case SyraVel.BravodexModes.LineMeasure:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgLineMeasure00);
                            break;
                        case SyraVel.BravodexModes.CrossSection:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgCrossSection00);
                            break;
                        case SyraVel.BravodexModes.SurfaceArea:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgSurfaceArea00);
                            break;
                        case SyraVel.BravodexModes.IrregularArea:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgIrregularArea00);
                            break;
                        case SyraVel.BravodexModes.Height:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgHeight00);
                            break;
                        case SyraVel.BravodexModes.SendFeedback:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgFeedback00);
                            break;
                        case SyraVel.BravodexModes.AerialPhotography:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgAerialPhotography00);
                            break;
                        case SyraVel.BravodexModes.MapMeasure:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgMapMeasure00);
                            break;
                        case SyraVel.BravodexModes.Pond:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgPondVolume00);
                            break;
                        case SyraVel.BravodexModes.DataExchange:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.imgDataExchange00);
                            break;
                        // A visible slot whose mode has no case gets a single placeholder image,
                        // so its list is never empty.
                        default:
                            mPictograms[i].ImageResourceIds.Add(Resource.Drawable.images0000); //default empty image
                            break;
                    }

                    mPictograms[i].ImageCtr = 0;
                }
            }
        }

        /// <summary>
        /// Routes clicks: the arrows scroll by one step, and a menu item starts its mode through
        /// ClickModeItem, whose code chooses the follow-up. Values above 0 mean another screen is
        /// opening, -4 needs a subscription, -2 opens the learn-more page, and -3 asks whether the
        /// user has the required device. Any other value does nothing here.
        /// </summary>
        public void OnClick(View v)
        {
            if (v.Id == vArrowUp.Id)
            {
                // The scroll step is 0.6 × WidthDP plus 20, converted to pixels. For example,
                // WidthDP 360 gives 236, a bit more than the 198 row height set in OnCreate.
                _scrollView.SmoothScrollBy(0, -UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.6f) + 20, Resources.DisplayMetrics.Density));
            }
            else if (v.Id == vArrowDown.Id)
            {
                _scrollView.SmoothScrollBy(0, UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.6f) + 20, Resources.DisplayMetrics.Density));
            }
            else
            {
                foreach (ModeMenuItem mi in _menuItems)
                { 
                    if (v.Id == mi.Id)
                    {
                        // The false argument is passed to ClickModeItem unchanged. The loop
                        // returns after the first item whose id matches.
                        int ret = mi.ClickModeItem(false);
                        if (ret > 0)
                        {
                            ExpectLosingFocus = true;
                        }
                        else if (ret == -4)
                        {
                            ShowModeRequiresSubscriptionDialog(mi);
                        }
                        else if (ret == -2)
                        {
                            OpenLearnMoreURL(mi.Mode);
                        }
                        else if (ret == -3)
                        {
                            Android.Support.V7.App.AlertDialog.Builder builder1 = new Android.Support.V7.App.AlertDialog.Builder(this);
                            builder1.SetTitle(Resource.String.title_mode_requires_zigbee);
                            builder1.SetMessage(Resource.String.message_mode_requires_zigbee_non_phone);
                            builder1.SetNegativeButton(Resource.String.option_zigbee_none, OnSelectBravodexNo);
                            builder1.SetPositiveButton(Resource.String.option_zigbee_have, OnSelectBravodexYes);

                            Android.Support.V7.App.AlertDialog ad = builder1.Create();
                            ad.Show();
                        }
                        return;
                    }
                }
            }
        }
        public void OnSelectBravodexNo(object sender, DialogClickEventArgs e) { }
        /// <summary>
        /// Yes opens the measure-using screen, telling it to return to the main screen, and marks
        /// the focus loss as expected.
        /// </summary>
        public void OnSelectBravodexYes(object sender, DialogClickEventArgs e)
        {
            GlobalItems.eMeasureUsingReturnTo = GlobalItems.MeasureUsingReturnTo.Main;
            StartActivity(typeof(ActivityMeasureUsing));

            ExpectLosingFocus = true;
        }

        /// <summary>
        /// Long-pressing an arrow jumps to the top or bottom of the scroll view. It always returns
        /// true so the long press is consumed and no click follows it.
        /// </summary>
        public bool OnLongClick(View v)
        {
            if (v.Id == vArrowUp.Id)
            {
                _scrollView.FullScroll(FocusSearchDirection.Up);
            }
            else if (v.Id == vArrowDown.Id)
            {
                _scrollView.FullScroll(FocusSearchDirection.Down);
            }
            return true;
        }

        /// <summary>
        /// Collects every permission not yet granted out of fine location, external storage write,
        /// Bluetooth admin and internet, and starts GPS at once if location is already allowed. It
        /// returns true only when nothing is missing. When the system says any of the four needs an
        /// explanation, a dialog explains and requests on OK; otherwise the request is made
        /// directly. The result then arrives in OnRequestPermissionsResult.
        /// </summary>
        bool CheckAndGetPermissions()
        {
            List<string> permissions = new List<string>();

            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) != Permission.Granted)
                permissions.Add(Android.Manifest.Permission.AccessFineLocation);
            else
                GlobalItems.mLH.StartGPS(this);

            if (CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) != Permission.Granted)
                permissions.Add(Android.Manifest.Permission.WriteExternalStorage);

            if (CheckSelfPermission(Android.Manifest.Permission.BluetoothAdmin) != Permission.Granted)
                permissions.Add(Android.Manifest.Permission.BluetoothAdmin);

            if (CheckSelfPermission(Android.Manifest.Permission.Internet) != Permission.Granted)
                permissions.Add(Android.Manifest.Permission.Internet);

            int l = permissions.Count;

            if (l == 0)
            {
                return true;
            }

            // The rationale check covers all four permissions, including ones already granted. If
            // any needs an explanation, the dialog is shown for the whole missing list.
            bool BtnFlag = false;
            if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation) || 
                        ShouldShowRequestPermissionRationale(Android.Manifest.Permission.WriteExternalStorage) ||
                        ShouldShowRequestPermissionRationale(Android.Manifest.Permission.BluetoothAdmin) ||
                        ShouldShowRequestPermissionRationale(Android.Manifest.Permission.Internet))
                {
                    BtnFlag = true;

                }
            if (BtnFlag)

            {
                Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(this);
                builder.SetMessage(Resource.String.info_for_permissions);
                builder.SetNegativeButton(Resource.String.option_cancel, delegate
                {
                });
                builder.SetPositiveButton(Resource.String.option_ok, delegate
                {
                    RequestPermissions(permissions.ToArray(), ReqPermId);
                });

                var ad = builder.Create();
                ad.Show();

                return false;
            }
            else
            {
                this.RequestPermissions(permissions.ToArray(), ReqPermId);
            }

            return false; //ret true means permission doesn't matter at all on this device
        }

        public void OnAnimationCancel(Animator animation)
        {
        }

        /// <summary>
        /// Applies the visibility stored by the last AnimateView call, so a fade-out ends as Gone
        /// and a fade-in stays Visible.
        /// </summary>
        public void OnAnimationEnd(Animator animation)
        {
            _animatorView.Visibility = _animatorVisibility;
        }

        public void OnAnimationRepeat(Animator animation)
        {
        }

        public void OnAnimationStart(Animator animation)
        {
        }
    }
}
