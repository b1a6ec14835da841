/*
 * Shows a portrait tutorial screen that lists measurement modes as ModeMenuItem tiles next to six
 * collapsible cards, and each tile cycles through example pictures. OnCreate binds the 28 tiles by
 * fixed array index, sizes them from the screen width, hides several of them, and wires up the
 * cards, scroll arrows and buttons. OnResume reapplies the expand state saved in GlobalItems.S,
 * adjusts tile visibility and overlays, builds one Pictograms entry per tile and starts a 4-second
 * timer that swaps the pictures. Swapping is split between the UI thread, which assigns images,
 * and a short-lived background thread, which preloads the drawable for each tile's advanced
 * counter into the shared Pictograms entries. OnPause and OnLowMemory dispose the timer and drop
 * the preloaded drawables, and a tile tap is routed through ModeMenuItem.ClickModeItem, whose
 * negative return codes lead to a dialog, an external link or ActivityMeasureUsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Widget;
using Android.Support.V7.App;

using Bravodex.Views;
using Bravodex.Classes;

namespace Bravodex.Activities
{
   /// <summary>
   /// The screen is locked to portrait, so layout values such as tile heights and scroll steps are
   /// computed once from GlobalItems.WidthDP and are not recomputed for a landscape width.
   /// </summary>
   [Activity(Label = "TutMenuActivity", ScreenOrientation = ScreenOrientation.Portrait)]
   public class TutMenuActivity : AppCompatActivity, View.IOnClickListener, View.IOnLongClickListener
   {
      LogoBannerView _logoBanner;
      /// <summary>
      /// The tiles are held by fixed positions 0 to 27, and later code refers to some of them by
      /// number (5, 12, 20, 21, 22, 24, 25, 26, 27). Moving an entry therefore changes which tile
      /// those visibility rules hit.
      /// </summary>
      ModeMenuItem[] _menuItems;
      /// <summary>
      /// The scroll view is used by the arrow views for stepwise and full scrolling, and by
      /// ChangeExpand to bring a newly expanded card into view.
      /// </summary>
      ScrollView _scrollView;

      /// <summary>
      /// Both arrow views are registered for click and long click. A short tap scrolls one step and
      /// a long press jumps to the top or bottom.
      /// </summary>
      View vArrowUp, vArrowDown;

      /// <summary>
      /// Each of these six cards acts as a header. Tapping it toggles the content layout and the
      /// "+"/"-" text that share its suffix, and ChangeExpand selects the card by number (Distance
      /// 0, Angle 1, Level 2, Gradient 3, 2D 4, 3D 5).
      /// </summary>
      Android.Support.V7.Widget.CardView cvDistance;
      Android.Support.V7.Widget.CardView cvAngle;
      Android.Support.V7.Widget.CardView cvLevel;
      Android.Support.V7.Widget.CardView cvGradient;
      Android.Support.V7.Widget.CardView cv2D;
      Android.Support.V7.Widget.CardView cv3D;

      /// <summary>
      /// These text views only show "+" when their section is collapsed and "-" when it is
      /// expanded. ChangeExpand sets them.
      /// </summary>
      TextView mTV_Expand_Distance;
      TextView mTV_Expand_Angle;
      TextView mTV_Expand_Level;
      TextView mTV_Expand_Gradient;
      TextView mTV_Expand_2D;
      TextView mTV_Expand_3D;

      /// <summary>
      /// Each expanded flag must stay in step with the Visibility of its content layout. Only
      /// ChangeExpand changes both, and OnPause copies the six flags into
      /// GlobalItems.S.FlagsMenuExpand in the same 0 to 5 order.
      /// </summary>
      bool mExpanded_Distance = false;
      LinearLayout mLL_Content_Distance;

      bool mExpanded_Angle = false;
      LinearLayout mLL_Content_Angle;

      bool mExpanded_Level = false;
      LinearLayout mLL_Content_Level;

      bool mExpanded_Gradient = false;
      LinearLayout mLL_Content_Gradient;

      bool mExpanded_2D = false;
      LinearLayout mLL_Content_2D;

      bool mExpanded_3D = false;
      LinearLayout mLL_Content_3D;

      /// <summary>
      /// A new timer is created on every OnResume. OnPause and OnLowMemory stop it, dispose it and
      /// set it back to null.
      /// </summary>
      System.Timers.Timer timerImageFade = null;
      /// <summary>
      /// This array runs parallel to _menuItems: entry i holds the picture list, counter and
      /// preloaded drawable for tile i. It is rebuilt on each resume.
      /// </summary>
      Pictograms[] mPictograms;

      /// <summary>
      /// This flag is set only when OnCreate gets past the startup check. OnResume and OnPause test
      /// it so they never touch views that were never bound.
      /// </summary>
      bool flagCreated = false;

      /// <summary>
      /// Builds the whole screen unless global state is missing. When it is missing, it hands over
      /// to startup preparation and leaves every field unset.
      /// </summary>
      protected override void OnCreate(Bundle savedInstanceState)
      {
         base.OnCreate(savedInstanceState);

         // When GlobalItems.S is null, UtilityClass.StartupPrep is called and OnCreate returns
         // before SetContentView. flagCreated then stays false, so the later lifecycle methods
         // return early.
         if (GlobalItems.S == null)
         {
            UtilityClass.StartupPrep(this);
            return;
         }

         flagCreated = true;
         SetContentView(Resource.Layout.layout_tutmenu);

         _logoBanner = FindViewById<LogoBannerView>(Resource.Id.logobanner_tutmenu);
         _logoBanner.ClearButtonRight();
         _logoBanner.SetButtonleftBack();
         // The banner's left button works as a back button and simply finishes this activity.
         _logoBanner.LogoBannerButtonLeft += (sender, e) =>
         {
            Finish();
         };

         _scrollView = FindViewById<ScrollView>(Resource.Id.scroll_tutmenu);
         // There are 28 slots, and every one is filled by a FindViewById below. OnResume and
         // PrepExampleImages iterate all of them, including tiles that are hidden.
         _menuItems = new ModeMenuItem[28];

         // Each visible tile gets the same setup: a mode, a localized title, a gray icon and this
         // activity as its click listener. Tiles 20, 24 and 27 get none of these because they are
         // only bound and hidden.
         _menuItems[0] = FindViewById<ModeMenuItem>(Resource.Id.mmi_distance_r3);
         _menuItems[0].Mode = SyraVel.BravodexModes.Distance;
         _menuItems[0].Title = GetString(Resource.String.item_distance);
         _menuItems[0].Icon = Resource.Drawable.ic_gray_distance;
         _menuItems[0].SetOnClickListener(this);
         // The tile's existing LinearLayout parameters are reused with a new height and assigned
         // back, because the new height only takes effect once LayoutParameters is set again. The
         // cast assumes the tile sits directly in a LinearLayout.
         LinearLayout.LayoutParams llp0 = _menuItems[0].LayoutParameters as LinearLayout.LayoutParams;
         // The height is 55 percent of the screen width in dp, converted with the display density.
         // For example, with a WidthDP of 360 every tile is 198 dp tall.
         llp0.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[0].LayoutParameters = llp0;

         _menuItems[1] = FindViewById<ModeMenuItem>(Resource.Id.mmi_angle_r4);
         _menuItems[1].Mode = SyraVel.BravodexModes.Angle;
         _menuItems[1].Title = GetString(Resource.String.item_angle);
         _menuItems[1].Icon = Resource.Drawable.ic_gray_angle;
         _menuItems[1].SetOnClickListener(this);
         LinearLayout.LayoutParams llp1 = _menuItems[1].LayoutParameters as LinearLayout.LayoutParams;
         llp1.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[1].LayoutParameters = llp1;

         _menuItems[2] = FindViewById<ModeMenuItem>(Resource.Id.mmi_height_r3);
         _menuItems[2].Mode = SyraVel.BravodexModes.Height;
         _menuItems[2].Title = GetString(Resource.String.item_height);
         _menuItems[2].Icon = Resource.Drawable.ic_gray_height;
         _menuItems[2].SetOnClickListener(this);
         LinearLayout.LayoutParams llp2 = _menuItems[2].LayoutParameters as LinearLayout.LayoutParams;
         llp2.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[2].LayoutParameters = llp2;

         _menuItems[3] = FindViewById<ModeMenuItem>(Resource.Id.mmi_scale_r3);
         _menuItems[3].Mode = SyraVel.BravodexModes.ObjectScale;
         _menuItems[3].Title = GetString(Resource.String.item_scale);
         _menuItems[3].Icon = Resource.Drawable.ic_gray_scale;
         _menuItems[3].SetOnClickListener(this);
         LinearLayout.LayoutParams llp3 = _menuItems[3].LayoutParameters as LinearLayout.LayoutParams;
         llp3.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[3].LayoutParameters = llp3;

         _menuItems[4] = FindViewById<ModeMenuItem>(Resource.Id.mmi_elevationangle_r3);
         _menuItems[4].Mode = SyraVel.BravodexModes.ElevationAngle;
         _menuItems[4].Title = GetString(Resource.String.item_elevation_angle);
         _menuItems[4].Icon = Resource.Drawable.ic_gray_elevation_angle;
         _menuItems[4].SetOnClickListener(this);
         LinearLayout.LayoutParams llp4 = _menuItems[4].LayoutParameters as LinearLayout.LayoutParams;
         llp4.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[4].LayoutParameters = llp4;

         _menuItems[5] = FindViewById<ModeMenuItem>(Resource.Id.mmi_collectpoints_r3_area);
         _menuItems[5].Mode = SyraVel.BravodexModes.Area;
         _menuItems[5].Title = GetString(Resource.String.item_area);
         _menuItems[5].Icon = Resource.Drawable.ic_gray_area;
         _menuItems[5].SetOnClickListener(this);
         LinearLayout.LayoutParams llp5 = _menuItems[5].LayoutParameters as LinearLayout.LayoutParams;
         llp5.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[5].LayoutParameters = llp5;

         _menuItems[6] = FindViewById<ModeMenuItem>(Resource.Id.mmi_collectpoints_r3_volume);
         _menuItems[6].Mode = SyraVel.BravodexModes.Volume;
         _menuItems[6].Title = GetString(Resource.String.item_volume);
         _menuItems[6].Icon = Resource.Drawable.ic_gray_volume;
         _menuItems[6].SetOnClickListener(this);
         LinearLayout.LayoutParams llp6 = _menuItems[6].LayoutParameters as LinearLayout.LayoutParams;
         llp6.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[6].LayoutParameters = llp6;

         _menuItems[7] = FindViewById<ModeMenuItem>(Resource.Id.mmi_collectpoints_r3_path);
         _menuItems[7].Mode = SyraVel.BravodexModes.Path;
         _menuItems[7].Title = GetString(Resource.String.item_path);
         _menuItems[7].Icon = Resource.Drawable.ic_gray_path;
         _menuItems[7].SetOnClickListener(this);
         LinearLayout.LayoutParams llp7 = _menuItems[7].LayoutParameters as LinearLayout.LayoutParams;
         llp7.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[7].LayoutParameters = llp7;

         _menuItems[8] = FindViewById<ModeMenuItem>(Resource.Id.mmi_decliningangle_r3);
         _menuItems[8].Mode = SyraVel.BravodexModes.DecliningAngle;
         _menuItems[8].Title = GetString(Resource.String.item_declining_angle);
         _menuItems[8].Icon = Resource.Drawable.ic_gray_declining_angle;
         _menuItems[8].SetOnClickListener(this);
         LinearLayout.LayoutParams llp8 = _menuItems[8].LayoutParameters as LinearLayout.LayoutParams;
         llp8.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[8].LayoutParameters = llp8;

         _menuItems[9] = FindViewById<ModeMenuItem>(Resource.Id.mmi_gradient_r3);
         _menuItems[9].Mode = SyraVel.BravodexModes.Gradient;
         _menuItems[9].Title = GetString(Resource.String.item_gradient);
         _menuItems[9].Icon = Resource.Drawable.ic_gray_gradient;
         _menuItems[9].SetOnClickListener(this);
         LinearLayout.LayoutParams llp9 = _menuItems[9].LayoutParameters as LinearLayout.LayoutParams;
         llp9.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[9].LayoutParameters = llp9;

         _menuItems[10] = FindViewById<ModeMenuItem>(Resource.Id.mmi_parallelline_r3);
         _menuItems[10].Mode = SyraVel.BravodexModes.ParallelLine;
         _menuItems[10].Title = GetString(Resource.String.item_parallel_line);
         _menuItems[10].Icon = Resource.Drawable.ic_gray_parallel_line;
         _menuItems[10].SetOnClickListener(this);
         LinearLayout.LayoutParams llp10 = _menuItems[10].LayoutParameters as LinearLayout.LayoutParams;
         llp10.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[10].LayoutParameters = llp10;

         _menuItems[11] = FindViewById<ModeMenuItem>(Resource.Id.mmi_levelplane_r3);
         _menuItems[11].Mode = SyraVel.BravodexModes.LevelPlane;
         _menuItems[11].Title = GetString(Resource.String.item_level_plane);
         _menuItems[11].Icon = Resource.Drawable.ic_gray_level_plane;
         _menuItems[11].SetOnClickListener(this);
         LinearLayout.LayoutParams llp11 = _menuItems[11].LayoutParameters as LinearLayout.LayoutParams;
         llp11.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[11].LayoutParameters = llp11;

         _menuItems[12] = FindViewById<ModeMenuItem>(Resource.Id.mmi_levelpoint_r3);
         _menuItems[12].Mode = SyraVel.BravodexModes.LevelPoint;
         _menuItems[12].Title = GetString(Resource.String.item_level_point);
         _menuItems[12].Icon = Resource.Drawable.ic_gray_level_point;
         _menuItems[12].SetOnClickListener(this);
         LinearLayout.LayoutParams llp12 = _menuItems[12].LayoutParameters as LinearLayout.LayoutParams;
         llp12.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[12].LayoutParameters = llp12;

         // This tile is set up like the others. Its CollectPoints mode later picks one picture in
         // PrepExampleImages and a professional-features link suffix in OnClick.
         _menuItems[13] = FindViewById<ModeMenuItem>(Resource.Id.mmi_collectpoints_r3);
         _menuItems[13].Mode = SyraVel.BravodexModes.CollectPoints;

         _menuItems[13].Title = GetString(Resource.String.item_collectpoints);
         _menuItems[13].Icon = Resource.Drawable.ic_gray_collect_points;
         _menuItems[13].SetOnClickListener(this);
         LinearLayout.LayoutParams llp13 = _menuItems[13].LayoutParameters as LinearLayout.LayoutParams;
         llp13.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[13].LayoutParameters = llp13;

         _menuItems[14] = FindViewById<ModeMenuItem>(Resource.Id.mmi_3dpoints_r3);
         _menuItems[14].Mode = SyraVel.BravodexModes.ThreeDPoints;
         _menuItems[14].Title = GetString(Resource.String.item_3dpoints);
         _menuItems[14].Icon = Resource.Drawable.ic_gray_3dpoints;
         _menuItems[14].SetOnClickListener(this);
         LinearLayout.LayoutParams llp14 = _menuItems[14].LayoutParameters as LinearLayout.LayoutParams;
         llp14.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[14].LayoutParameters = llp14;

         _menuItems[15] = FindViewById<ModeMenuItem>(Resource.Id.mmi_reclineangle_r3);
         _menuItems[15].Mode = SyraVel.BravodexModes.ReclineAngle;
         _menuItems[15].Title = GetString(Resource.String.item_recline_angle);
         _menuItems[15].Icon = Resource.Drawable.ic_gray_recline_angle;
         _menuItems[15].SetOnClickListener(this);
         LinearLayout.LayoutParams llp15 = _menuItems[15].LayoutParameters as LinearLayout.LayoutParams;
         llp15.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[15].LayoutParameters = llp15;

         _menuItems[16] = FindViewById<ModeMenuItem>(Resource.Id.mmi_heightatslopedistance_r3);
         _menuItems[16].Mode = SyraVel.BravodexModes.HeightAtSlopedDistance;
         _menuItems[16].Title = GetString(Resource.String.item_height_at_sloped_distance);
         _menuItems[16].Icon = Resource.Drawable.ic_gray_height_at_sloped_distance;
         _menuItems[16].SetOnClickListener(this);
         LinearLayout.LayoutParams llp16 = _menuItems[16].LayoutParameters as LinearLayout.LayoutParams;
         llp16.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[16].LayoutParameters = llp16;

         _menuItems[17] = FindViewById<ModeMenuItem>(Resource.Id.mmi_slopeparallelline_r3);
         _menuItems[17].Mode = SyraVel.BravodexModes.SlopeParallelLine;
         _menuItems[17].Title = GetString(Resource.String.item_slope_parallel_line);
         _menuItems[17].Icon = Resource.Drawable.ic_gray_slope_parallel_line;
         _menuItems[17].SetOnClickListener(this);
         LinearLayout.LayoutParams llp17 = _menuItems[17].LayoutParameters as LinearLayout.LayoutParams;
         llp17.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[17].LayoutParameters = llp17;

         _menuItems[18] = FindViewById<ModeMenuItem>(Resource.Id.mmi_hornheightdifference_r3);
         _menuItems[18].Mode = SyraVel.BravodexModes.HightDiff;
         _menuItems[18].Title = GetString(Resource.String.item_horn_height_difference);
         _menuItems[18].Icon = Resource.Drawable.ic_gray_height_difference;
         _menuItems[18].SetOnClickListener(this);
         LinearLayout.LayoutParams llp18 = _menuItems[18].LayoutParameters as LinearLayout.LayoutParams;
         llp18.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[18].LayoutParameters = llp18;

         _menuItems[19] = FindViewById<ModeMenuItem>(Resource.Id.mmi_canopydepth_r3);
         _menuItems[19].Mode = SyraVel.BravodexModes.CanopyDepth;
         _menuItems[19].Title = GetString(Resource.String.item_canopy_depth);
         _menuItems[19].Icon = Resource.Drawable.ic_gray_canopy_depth;
         _menuItems[19].SetOnClickListener(this);
         LinearLayout.LayoutParams llp19 = _menuItems[19].LayoutParameters as LinearLayout.LayoutParams;
         llp19.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[19].LayoutParameters = llp19;

         // Tile 20 is only bound and hidden. Its Mode, title, icon and listener are left as they
         // were, so it never gets a picture list and cannot be tapped.
         _menuItems[20] = FindViewById<ModeMenuItem>(Resource.Id.mmi_classicbravodex_r3);
         _menuItems[20].Visibility = ViewStates.Gone;

         _menuItems[21] = FindViewById<ModeMenuItem>(Resource.Id.mmi_collectflightpoints_r3);
         _menuItems[21].Mode = SyraVel.BravodexModes.FlightPoints;
         _menuItems[21].Title = GetString(Resource.String.item_flightpoints);
         _menuItems[21].Icon = Resource.Drawable.ic_gray_flightpoints;
         _menuItems[21].SetOnClickListener(this);
         LinearLayout.LayoutParams llp21 = _menuItems[21].LayoutParameters as LinearLayout.LayoutParams;
         llp21.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[21].LayoutParameters = llp21;

         _menuItems[22] = FindViewById<ModeMenuItem>(Resource.Id.mmi_corridor_r3);
         _menuItems[22].Mode = SyraVel.BravodexModes.Corridor;
         _menuItems[22].Title = GetString(Resource.String.item_corridor);
         _menuItems[22].Icon = Resource.Drawable.ic_gray_corridor;
         _menuItems[22].SetOnClickListener(this);
         LinearLayout.LayoutParams llp22 = _menuItems[22].LayoutParameters as LinearLayout.LayoutParams;
         llp22.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[22].LayoutParameters = llp22;

         _menuItems[23] = FindViewById<ModeMenuItem>(Resource.Id.mmi_averagepoints_r3);
         _menuItems[23].Mode = SyraVel.BravodexModes.AveragePoints;
         _menuItems[23].Title = GetString(Resource.String.item_averagepoints);
         _menuItems[23].Icon = Resource.Drawable.ic_gray_averagepoints;
         _menuItems[23].SetOnClickListener(this);
         LinearLayout.LayoutParams llp23 = _menuItems[23].LayoutParameters as LinearLayout.LayoutParams;
         llp23.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[23].LayoutParameters = llp23;

         // Tile 24 is handled the same way as tile 20: bound, left unconfigured and hidden.
         _menuItems[24] = FindViewById<ModeMenuItem>(Resource.Id.mmi_collect3dpoints_r3);
         _menuItems[24].Visibility = ViewStates.Gone;

         _menuItems[25] = FindViewById<ModeMenuItem>(Resource.Id.mmi_levelpointpoint_r3);
         _menuItems[25].Mode = SyraVel.BravodexModes.LevelPointPoint;
         _menuItems[25].Title = GetString(Resource.String.item_level_point_point);
         _menuItems[25].Icon = Resource.Drawable.ic_gray_level_point_point;
         _menuItems[25].SetOnClickListener(this);
         LinearLayout.LayoutParams llp25 = _menuItems[25].LayoutParameters as LinearLayout.LayoutParams;
         llp25.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[25].LayoutParameters = llp25;

         _menuItems[26] = FindViewById<ModeMenuItem>(Resource.Id.mmi_selectpoints_r3);
         _menuItems[26].Mode = SyraVel.BravodexModes.SelectPoints;
         _menuItems[26].Title = GetString(Resource.String.item_selectpoints);
         _menuItems[26].Icon = Resource.Drawable.ic_gray_selectpoints;
         _menuItems[26].SetOnClickListener(this);
         LinearLayout.LayoutParams llp26 = _menuItems[26].LayoutParameters as LinearLayout.LayoutParams;
         llp26.Height = UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.55f), Resources.DisplayMetrics.Density);
         _menuItems[26].LayoutParameters = llp26;

         // Tile 27, the last slot, is also bound only to be hidden, which keeps the 28-slot array
         // fully populated.
         _menuItems[27] = FindViewById<ModeMenuItem>(Resource.Id.mmi_measurewheel_r3);
         _menuItems[27].Visibility = ViewStates.Gone;

         // These five tiles are fully configured above but hidden here. Of them, only tile 25 can
         // become visible again, through the 3d_points test in OnResume; tiles 5, 21 and 26 are
         // hidden again there on every resume.
         _menuItems[12].Visibility = ViewStates.Gone;
         _menuItems[22].Visibility = ViewStates.Gone;
         _menuItems[21].Visibility = ViewStates.Gone;
         _menuItems[5].Visibility = ViewStates.Gone;
         _menuItems[26].Visibility = ViewStates.Gone;


         // The card and content lookups must all succeed before the click lambdas run, because
         // ChangeExpand dereferences them without null checks.
         cvDistance = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.card_visible_distance);
         cvAngle = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.card_visible_angle);
         cvLevel = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.card_visible_level);
         cvGradient = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.card_visible_gradient);

         cv2D = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.card_visible_2d);
         cv3D = FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.card_visible_3d);

         mTV_Expand_Distance = FindViewById<TextView>(Resource.Id.txt_expand_distance);
         mLL_Content_Distance = FindViewById<LinearLayout>(Resource.Id.ll_content_distance);
         // Each card passes the negation of its current flag, so every tap flips the section
         // between expanded and collapsed.
         cvDistance.Click += (s, e) =>
         {
            ChangeExpand(0, !mExpanded_Distance);
         };

         mTV_Expand_Angle = FindViewById<TextView>(Resource.Id.txt_expand_angle);
         mLL_Content_Angle = FindViewById<LinearLayout>(Resource.Id.ll_content_angle);
         cvAngle.Click += (s, e) =>
         {
            ChangeExpand(1, !mExpanded_Angle);
         };

         mTV_Expand_Level = FindViewById<TextView>(Resource.Id.txt_expand_level);
         mLL_Content_Level = FindViewById<LinearLayout>(Resource.Id.ll_content_level);
         cvLevel.Click += (s, e) =>
         {
            ChangeExpand(2, !mExpanded_Level);
         };

         mTV_Expand_Gradient = FindViewById<TextView>(Resource.Id.txt_expand_gradient);
         mLL_Content_Gradient = FindViewById<LinearLayout>(Resource.Id.ll_content_gradient);
         cvGradient.Click += (s, e) =>
         {
            ChangeExpand(3, !mExpanded_Gradient);
         };

         mTV_Expand_2D = FindViewById<TextView>(Resource.Id.txt_expand_2d);
         mLL_Content_2D = FindViewById<LinearLayout>(Resource.Id.ll_content_2d);
         cv2D.Click += (s, e) =>
         {
            ChangeExpand(4, !mExpanded_2D);
         };

         mTV_Expand_3D = FindViewById<TextView>(Resource.Id.txt_expand_3d);
         mLL_Content_3D = FindViewById<LinearLayout>(Resource.Id.ll_content_3d);
         cv3D.Click += (s, e) =>
         {
            ChangeExpand(5, !mExpanded_3D);
         };

         // The touch-once hint is always hidden on this screen.
         FindViewById<TextView>(Resource.Id.tvTouchOnce).Visibility = ViewStates.Gone;

         // Click and long click both go to this activity. OnClick returns right after scrolling
         // for the arrows, so an arrow tap never reaches the tile loop.
         vArrowUp = FindViewById<View>(Resource.Id.vTutMenuArrowUp);
         vArrowUp.SetOnClickListener(this);
         vArrowUp.SetOnLongClickListener(this);

         vArrowDown = FindViewById<View>(Resource.Id.vTutMenuArrowDown);
         vArrowDown.SetOnClickListener(this);
         vArrowDown.SetOnLongClickListener(this);

         // Two headline text views get their fonts from the typefaces held in GlobalItems. If
         // those typefaces were null, SetTypeface would fall back to the default font.
         TextView TVGettingReady = FindViewById<TextView>(Resource.Id.TextView2);
         TVGettingReady.SetTypeface(GlobalItems.tfAvenirBlack, Android.Graphics.TypefaceStyle.Normal);

         TextView TVTutorial = FindViewById<TextView>(Resource.Id.TextView1);
         TVTutorial.SetTypeface(GlobalItems.tfAvenirMedium, Android.Graphics.TypefaceStyle.Normal);

         // Got It only finishes the activity. It does the same thing as the banner's back button.
         Button bGotIt = FindViewById<Button>(Resource.Id.bTutMenuGotIt);
         bGotIt.Click += _bGotIt_Click;
         bGotIt.SetTypeface(GlobalItems.tfAvenirMedium, Android.Graphics.TypefaceStyle.Normal);

         // Help Tips opens the address stored in a string resource with a view intent.
         Button bHelpTips = FindViewById<Button>(Resource.Id.bTutMenuHelpTips);
         bHelpTips.Click += _bHelpTips_Click;
         bHelpTips.SetTypeface(GlobalItems.tfAvenirMedium, Android.Graphics.TypefaceStyle.Normal);
      }

      /// <summary>
      /// Sets section item (0 to 5) to state and animates the change. The content layout's
      /// visibility, the "+"/"-" marker and the matching flag are updated together. Any other item
      /// value matches no case and nothing happens.
      /// </summary>
      private void ChangeExpand(int item, bool state)
      {
         // A new 500 ms fade is built on every call because AddTarget below narrows it to one
         // content layout, and a shared transition would keep collecting targets.
         Android.Support.Transitions.Transition transition = new Android.Support.Transitions.Fade();
         transition.SetDuration(500);
       

         switch (item)
         {
            case 0:
               mExpanded_Distance = state;

               // The fade is targeted at the content layout's Id, so the card's header does not
               // fade while the section opens or closes.
               transition.AddTarget(mLL_Content_Distance.Id);
               // BeginDelayedTransition must run before the Visibility change, because it records
               // the current state and animates to whatever the next layout pass shows.
               Android.Support.Transitions.TransitionManager.BeginDelayedTransition(cvDistance, transition);
               if (mExpanded_Distance)
               {
                  mLL_Content_Distance.Visibility = ViewStates.Visible;
                  // An expanded section shows "-", which signals that a tap will collapse it.
                  mTV_Expand_Distance.Text = "-";

                  // Asking the scroll view to focus on the card scrolls the card into view, so an
                  // expanded section near the bottom of the list is not left off screen.
                  _scrollView.RequestChildFocus(cvDistance, cvDistance);
               }
               else
               {
                  mLL_Content_Distance.Visibility = ViewStates.Gone;
                  // A collapsed section is set to Gone rather than Invisible, so it stops taking
                  // up height in the scroll view.
                  mTV_Expand_Distance.Text = "+";
               }
               break;

            // The cases for 1 to 5 repeat case 0, each on its own card, content layout, marker and
            // flag.
            case 1:
               mExpanded_Angle = state;

               transition.AddTarget(mLL_Content_Angle.Id);
               Android.Support.Transitions.TransitionManager.BeginDelayedTransition(cvAngle, transition);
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

               transition.AddTarget(mLL_Content_Level.Id);
               Android.Support.Transitions.TransitionManager.BeginDelayedTransition(cvLevel, transition);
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

               transition.AddTarget(mLL_Content_Gradient.Id);
               Android.Support.Transitions.TransitionManager.BeginDelayedTransition(cvGradient, transition);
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

               transition.AddTarget(mLL_Content_2D.Id);
               Android.Support.Transitions.TransitionManager.BeginDelayedTransition(cv2D, transition);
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

               transition.AddTarget(mLL_Content_3D.Id);
               Android.Support.Transitions.TransitionManager.BeginDelayedTransition(cv3D, transition);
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
      /// Reapplies the saved state and refreshes tile visibility and overlays. It then rebuilds the
      /// pictograms and starts the picture timer, and this order matters because PrepExampleImages
      /// reads the final visibility.
      /// </summary>
      protected override void OnResume()
      {
         base.OnResume();

         // When OnCreate returned early, no views are bound and this method does nothing past the
         // base call.
         if (!flagCreated)
            return;

         _logoBanner.RunAnimation(true);

         GlobalItems.CheckValidMeasureUsing();

         // Restores all six sections from GlobalItems.S.FlagsMenuExpand, which must hold at least
         // six entries. Each expanded section also requests focus, so the view ends up scrolled to
         // the last expanded card in the 0 to 5 order.
         for (int n = 0; n < 6; n++)
         {
            ChangeExpand(n, GlobalItems.S.FlagsMenuExpand[n]);
         }

         // Tile 25 is shown only when the 3d_points feature test passes. Tile 26 is hidden in both
         // branches.
         if (!GlobalItems.TestBravodexFeature("3d_points"))
         {
            _menuItems[25].Visibility = ViewStates.Gone;
            _menuItems[26].Visibility = ViewStates.Gone;
         }
         else
         {
            _menuItems[25].Visibility = ViewStates.Visible;
            _menuItems[26].Visibility = ViewStates.Gone;
         }

         // Tiles 21 and 5 end up hidden whichever way the flight_points test goes.
         if (!GlobalItems.TestBravodexFeature("flight_points"))
         {
            _menuItems[21].Visibility = ViewStates.Gone;
            _menuItems[5].Visibility = ViewStates.Gone;
         }
         else
         {
            _menuItems[21].Visibility = ViewStates.Gone;
            _menuItems[5].Visibility = ViewStates.Gone;
         }

         // For each tile, including hidden ones: if it allows phone use, its device icon is
         // hidden. In object-only mode every tile except Distance gets an overlay. Otherwise,
         // tiles that do not allow phone use get an overlay only when BLE is not in use. Nothing
         // here disables an overlay in object-only mode, and phone-allowed tiles keep their
         // overlay as it was outside that mode.
         foreach (ModeMenuItem mmi in _menuItems)
         {
            bool flagAllowPhone = false;
            if (mmi.AllowPhone())
            {
               flagAllowPhone = true;
               mmi.SetBravodexIconHidden(true);
            }

            if (GlobalItems.S.FlagObjectOnly)
            {
               if (mmi.Mode != SyraVel.BravodexModes.Distance)
               {
                  mmi.EnableOverlay();
               }
            }
            else if (!flagAllowPhone)
            {
               if (GlobalItems.S.FlagUseBLE)
               {
                  mmi.DisableOverlay();
               }
               else
               {
                  mmi.EnableOverlay();
               }
            }

         }

         // The pictograms are recreated on every resume, so picture counters start at the first
         // image again after each return to this screen.
         mPictograms = new Pictograms[_menuItems.Length];
         // PrepExampleImages must run first because SwitchExampleImages reads the ImageResourceIds
         // lists it assigns. Running SwitchExampleImages once right away shows the first pictures
         // without waiting for the first tick.
         PrepExampleImages();
         SwitchExampleImages();

         // The timer fires every 4000 ms. Without a SynchronizingObject, System.Timers.Timer
         // raises Elapsed on a thread-pool thread, which is why SwitchExampleImages moves its view
         // work onto the UI thread.
         timerImageFade = new System.Timers.Timer();
         timerImageFade.Interval = 4000;
         timerImageFade.Elapsed += (s, e) => { SwitchExampleImages(); };
         timerImageFade.Start();

         GlobalItems.TutMon.Clear();

         // Saving here writes the settings object as it stands after the feature and expand-state
         // handling above. The expand flags copied in OnPause are not saved there, so they are
         // written by this call on the next resume.
         GlobalItems.S.Save();
      }

      /// <summary>
      /// Stops the picture timer and releases the preloaded drawables, then records which sections
      /// are expanded. Both steps are skipped when OnCreate returned early.
      /// </summary>
      protected override void OnPause()
      {
         base.OnPause();

         if (!flagCreated)
            return;

         // When OnLowMemory has already set the timer to null, Stop throws here. The catch then
         // skips clearing the drawables, but the second try block still saves the expand flags.
         try
         {
            timerImageFade.Stop();
            timerImageFade.Dispose();
            timerImageFade = null;

            // Clearing PreppedDrawable releases the references this activity holds to preloaded
            // images while it is not visible.
            foreach (Pictograms pg in mPictograms)
            {
               pg.PreppedDrawable = null;
            }
         }
         catch (Exception eee)
         {
         }

         // The six flags are copied in the same order ChangeExpand uses, so the restore loop in
         // OnResume maps each one back to the right card.
         try
         {
            GlobalItems.S.FlagsMenuExpand[0] = mExpanded_Distance;
            GlobalItems.S.FlagsMenuExpand[1] = mExpanded_Angle;
            GlobalItems.S.FlagsMenuExpand[2] = mExpanded_Level;
            GlobalItems.S.FlagsMenuExpand[3] = mExpanded_Gradient;
            GlobalItems.S.FlagsMenuExpand[4] = mExpanded_2D;
            GlobalItems.S.FlagsMenuExpand[5] = mExpanded_3D;
         }
         catch (Exception eee)
         {
         }
      }

      /// <summary>
      /// Frees the same resources as OnPause: it stops the picture cycle and drops the preloaded
      /// drawables. The timer stays null until the next OnResume creates a new one.
      /// </summary>
      public override void OnLowMemory()
      {
         base.OnLowMemory();

         try
         {
            timerImageFade.Stop();
            timerImageFade.Dispose();
            timerImageFade = null;

            foreach (Pictograms pg in mPictograms)
            {
               pg.PreppedDrawable = null;
            }
         }
         catch (Exception eee)
         {
         }
      }

      /// <summary>
      /// Advances each tile's picture one step. The display work is queued for the UI thread, and a
      /// background thread then preloads the drawable for each advanced counter. It is called once
      /// directly from OnResume and then on every timer tick.
      /// </summary>
      private void SwitchExampleImages()
      {
         // The count is taken from _menuItems and used to index mPictograms, so the two arrays
         // must have the same length, as OnResume makes sure.
         int count = _menuItems.Length;

         // RunOnUiThread runs the action at once when called on the UI thread, as in OnResume, and
         // otherwise posts it to that thread, as from a timer tick.
         this.RunOnUiThread(() =>
         {
            try
            {
               for (int i = 0; i < count; i++)
               {
                  Pictograms pg = mPictograms[i];

                  // A preloaded drawable is assigned through Image2, and without one the tile's
                  // Image is set from the resource id at the current counter.
                  if (pg.PreppedDrawable != null)
                  {
                     // A tile with one picture is drawn only once, and later ticks leave it alone.
                     // A tile with several pictures is redrawn on every tick.
                     if (pg.ImageResourceIds.Count > 1 || !pg.FlagHasBeenDrawn)
                     {
                        _menuItems[i].Image2 = pg.PreppedDrawable;
                        pg.FlagHasBeenDrawn = true;
                     }
                  }
                  else if (pg.ImageResourceIds.Count > 0)
                  {
                     if (pg.ImageResourceIds.Count > 1 || !pg.FlagHasBeenDrawn)
                     {
                        _menuItems[i].Image = pg.ImageResourceIds[pg.ImageCtr];
                        pg.FlagHasBeenDrawn = true;
                     }
                  }

                  // The counter advances on every call and wraps at the list length. For Distance
                  // with six pictures it goes 0, 1, 2, 3, 4, 5 and back to 0. For a single-picture
                  // tile it goes from 0 to 1, which wraps straight back to 0.
                  pg.ImageCtr++;
                  if (pg.ImageCtr >= pg.ImageResourceIds.Count)
                     pg.ImageCtr = 0;
               }

            }
            catch (Java.Lang.OutOfMemoryError oooo)
            {
               // After an out-of-memory error the timer is stopped, so no further swaps or
               // preloads are attempted. The error is then reported through BravodexAnalytics.
               timerImageFade.Stop();

               BravodexAnalytics.HandleException("TutMenuActivity", "SwitchExampleImages", oooo, null);
            }
            catch (Exception eee)
            {
               BravodexAnalytics.HandleException("TutMenuActivity", "SwitchExampleImages", eee, null);
            }
         });

         // The previous preloads are discarded before new ones are started for the advanced
         // counters.
         foreach (Pictograms pg in mPictograms)
         {
            pg.PreppedDrawable = null;
         }

         // A new thread is started on each call to load drawables away from the UI thread. It
         // writes PreppedDrawable into the same Pictograms objects that the UI action reads.
         System.Threading.Thread prepDrawablesThread = new System.Threading.Thread(delegate ()
         {
            try
            {
               for (int i = 0; i < count; i++)
               {
                  Pictograms pg = mPictograms[i];
                  // Only tiles with at least one picture are loaded. The index is whatever
                  // ImageCtr holds when the thread reaches that tile.
                  if (pg.ImageResourceIds.Count > 0)
                     pg.PreppedDrawable = GetDrawable(pg.ImageResourceIds[pg.ImageCtr]);
               }
            }
            catch (Exception eee)
            {
               BravodexAnalytics.HandleException("TutMenuActivity", "prepDrawablesThread", eee, null);
            }
         });
         prepDrawablesThread.Start();
      }

      /// <summary>
      /// Creates one Pictograms entry per tile, and visible tiles get an ordered list of picture
      /// resource ids chosen by their Mode. Hidden tiles get no list assigned here.
      /// </summary>
      private void PrepExampleImages()
      {
         for (int n = 0; n < _menuItems.Length; n++)
         {
            mPictograms[n] = new Pictograms();

            // Visibility is read at this moment, so a tile that OnResume has just shown or hidden
            // gets, or skips, its pictures accordingly.
            if (_menuItems[n].Visibility == ViewStates.Visible)
            {
               mPictograms[n].ImageResourceIds = new List<int>();

               // The order of the ids in each list is the order in which they are shown. For
               // Angle, picture 4 is deliberately shown last, after pictures 5 and 6.
               switch (_menuItems[n].Mode)
               {
                  case SyraVel.BravodexModes.Distance:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_distance_add_point_1_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_distance_add_point_2_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_distance_add_point_3_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_distance_add_point_4_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_distance_add_point_5_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_distance_add_point_6_r5);
                     break;

                  case SyraVel.BravodexModes.Angle:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_angle_add_point_1_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_angle_add_point_2_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_angle_add_point_3_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_angle_add_point_5_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_angle_add_point_6_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_angle_add_point_4_r5);
                     break;

                  case SyraVel.BravodexModes.Height:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_height_set_point_1_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_height_set_point_2_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_height_set_point_3_r5);
                     break;

                  case SyraVel.BravodexModes.FlightPoints:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_3dpolyline_r2);
                     break;

                  case SyraVel.BravodexModes.ObjectScale:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_scalebyobject_add_point_1_r5);
                     break;

                  case SyraVel.BravodexModes.ElevationAngle:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_elevationangle_add_point_1_r5);
                     break;

                  case SyraVel.BravodexModes.CollectPoints:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_collect_points_r5);
                     break;

                  case SyraVel.BravodexModes.Area:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_collect_points_area_r5);
                     break;

                  case SyraVel.BravodexModes.Volume:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_collect_points_volume_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_collect_points_volume_2_r5);
                     break;

                  case SyraVel.BravodexModes.Path:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_collect_points_line_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_collect_points_line_2_r5);
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_collect_points_line_3_r5);
                     break;

                  case SyraVel.BravodexModes.DecliningAngle:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_decliningangle_add_point_1_r5);
                     break;

                  case SyraVel.BravodexModes.Gradient:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_gradient_add_point_1_r5);
                     break;

                  case SyraVel.BravodexModes.ParallelLine:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_parallelline_add_point_1_r5);
                     break;

                  case SyraVel.BravodexModes.LevelPlane:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_levelplane_1_r5);
                     break;

                  case SyraVel.BravodexModes.LevelPoint:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_levelpoint_1_r5);
                     break;

                  case SyraVel.BravodexModes.HeightAtSlopedDistance:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_heightatslopeddistance_1_r5);
                     break;

                  case SyraVel.BravodexModes.SlopeParallelLine:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_slopeparallelline_1_r5);
                     break;

                  case SyraVel.BravodexModes.HightDiff:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_hornheightdifference_1_r5);
                     break;

                  case SyraVel.BravodexModes.CanopyDepth:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_canopydepth_add_point_1_r5);
                     break;

                  case SyraVel.BravodexModes.ReclineAngle:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_reclineangle_add_point_1_r5);
                     break;

                  case SyraVel.BravodexModes.Corridor:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_corrridor_r5);
                     break;

                  case SyraVel.BravodexModes.AveragePoints:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_averagepoints_r5);
                     break;

                  case SyraVel.BravodexModes.ThreeDPoints:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_dpointarea_3dpoints_r5);
                     break;

                  case SyraVel.BravodexModes.LevelPointPoint:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_levelpointpoint_add_point_1_r5);
                     break;

                  case SyraVel.BravodexModes.SelectPoints:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.pg_selectpoints_1_r5);
                     break;

                  // A visible tile whose mode is not listed still gets one fallback picture, so
                  // its list is never empty.
                  default:
                     mPictograms[n].ImageResourceIds.Add(Resource.Drawable.ic_computer);
                     break;

               }

               // Every visible tile starts at its first picture.
               mPictograms[n].ImageCtr = 0;
            }
         }
      }

      /// <summary>
      /// Handles taps from the two arrow views and from the tiles. For a tile, its ClickModeItem
      /// result decides whether this screen shows a dialog, opens a link or does nothing further.
      /// </summary>
      public void OnClick(View v)
      {
         if (v.Id == vArrowUp.Id)
         {
            // One arrow step is 60 percent of the screen width plus 20 dp, converted to pixels.
            // With a WidthDP of 360 that is 236 dp upward, and the down arrow moves the same
            // amount.
            _scrollView.SmoothScrollBy(0, -UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.6f) + 20, Resources.DisplayMetrics.Density));
            return;
         }
         else if (v.Id == vArrowDown.Id)
         {
            _scrollView.SmoothScrollBy(0, UtilityClass.ConvertDpToPixels((GlobalItems.WidthDP * 0.6f) + 20, Resources.DisplayMetrics.Density));
            return;
         }

         // Tiles are matched by view Id. Hidden tiles stay in the array but cannot send clicks,
         // and the loop stops at the first match.
         foreach (ModeMenuItem mmi in _menuItems)
         {
            if (v.Id == mmi.Id)
            {
               // ClickModeItem(true) decides the outcome. A positive result needs nothing further
               // from this screen, -1, -2 and -3 are handled below, and 0 or any other value falls
               // through to the break.
               int returnState = mmi.ClickModeItem(true);

               if (returnState > 0)
                  break;

               // A -1 result shows the object-only notice dialog.
               if (returnState == -1)
               {
                  ShowTutObjectOnlyDialog();
                  return;
               }
               else if (returnState == -2)
               {
                  // A -2 result first sets the next advertisement date to seven days from now and
                  // saves it, and then opens the product page.
                  GlobalItems.S.ShowAdBravodexOneAfterDate = DateTime.Now.AddDays(7);
                  GlobalItems.S.Save();

                  // The link is the base string resource plus a mode-specific suffix. Modes
                  // without a case here, such as Distance, Angle, Height, Volume, Path, LevelPoint
                  // and Corridor, open the base link alone.
                  string url = GetString(Resource.String.PRODUCTLINKLARGE);
                  switch (mmi.Mode)
                  {
                     case SyraVel.BravodexModes.HeightAtSlopedDistance:
                        url = url + GetString(Resource.String.PRODUCTHEIGHTATSLOPEDDISTANCE);
                        break;
                     case SyraVel.BravodexModes.HightDiff:
                        url = url + GetString(Resource.String.PRODUCTLHIGHTDIFF);
                        break;
                     case SyraVel.BravodexModes.DecliningAngle:
                        url = url + GetString(Resource.String.PRODUCTDECLININGANGLE);
                        break;
                     case SyraVel.BravodexModes.Gradient:
                        url = url + GetString(Resource.String.PRODUCTLEVELGRADIENT);
                        break;
                     case SyraVel.BravodexModes.LevelPlane:
                        url = url + GetString(Resource.String.PRODUCTLEVELPLANE);
                        break;
                     case SyraVel.BravodexModes.ParallelLine:
                        url = url + GetString(Resource.String.PRODUCTPARALLELLINE);
                        break;
                     case SyraVel.BravodexModes.ReclineAngle:
                        url = url + GetString(Resource.String.PRODUCTRECLINEANGLE);
                        break;
                     case SyraVel.BravodexModes.CanopyDepth:
                        url = url + GetString(Resource.String.PRODUCTCANOPYDEPTH);
                        break;
                     case SyraVel.BravodexModes.ObjectScale:
                        url = url + GetString(Resource.String.PRODUCTOBJECTSCALE);
                        break;
                     case SyraVel.BravodexModes.ElevationAngle:
                        url = url + GetString(Resource.String.PRODUCTELEVATIONANGLE);
                        break;
                     case SyraVel.BravodexModes.LevelPointPoint:
                        url = url + GetString(Resource.String.PRODUCTLEVELPOINTPOINT);
                        break;
                     case SyraVel.BravodexModes.AveragePoints:
                        url = url + GetString(Resource.String.PRODUCTAVERAGEPOINTS);
                        break;
                     case SyraVel.BravodexModes.FlightPoints:
                        url = url + GetString(Resource.String.PRODUCTFLIGHTPOINTSPROFESSIONAL);
                        break;
                     case SyraVel.BravodexModes.CollectPoints:
                        url = url + GetString(Resource.String.PRODUCTPROFESSIONALFEATURES);
                        break;
                     case SyraVel.BravodexModes.ThreeDPoints:
                        url = url + GetString(Resource.String.PRODUCTPROFESSIONALFEATURES);
                        break;
                     case SyraVel.BravodexModes.Area:
                        url = url + GetString(Resource.String.PRODUCTAREA);
                        break;
                     case SyraVel.BravodexModes.SlopeParallelLine:
                        url = url + GetString(Resource.String.PRODUCTSLOPEPARALLELLINE);
                        break;
                     case SyraVel.BravodexModes.SelectPoints:
                        url = url + GetString(Resource.String.PRODUCTSELECTPOINTS);
                        break;
                  }
                  // The link is opened with a plain view intent, which leaves it to whatever the
                  // device has registered for that address.
                  Android.Net.Uri uri = Android.Net.Uri.Parse(url);
                  var intent = new Intent(Intent.ActionView, uri);
                  StartActivity(intent);
                  return;
               }
               else if (returnState == -3)
               {
                  // A -3 result asks for confirmation before going to the measure-using screen.
                  // Cancel does nothing, and Proceed runs OnSelectBravodexYes.
                  Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(this);
                  builder.SetTitle(Resource.String.specify_different_arc);
                  builder.SetMessage(Resource.String.please_be_advised_this_will_override_the_selected_arc_length);
                  builder.SetNegativeButton(Resource.String.cancel, OnSelectBravodexNo);
                  builder.SetPositiveButton(Resource.String.proceed, OnSelectBravodexYes);
                  builder.Create().Show();
                  return;
               }

               // This break also covers results of 0 and unhandled negative values, which leave
               // the screen unchanged.
               break;
            }
         }
      }

      /// <summary>
      /// A long press on an arrow jumps the scroll view fully to the top or the bottom.
      /// </summary>
      public bool OnLongClick(View v)
      {
         if (v.Id == vArrowUp.Id)
         {
            _scrollView.FullScroll(Android.Views.FocusSearchDirection.Up);
         }
         else if (v.Id == vArrowDown.Id)
         {
            _scrollView.FullScroll(Android.Views.FocusSearchDirection.Down);
         }
         // Returning true marks every long click handled, so a long press on an arrow does not
         // also produce a normal click.
         return true;
      }

      void _bHelpTips_Click(object sender, EventArgs e)
      {
         // Opens the help address held in a string resource with a view intent.
         var uri = Android.Net.Uri.Parse(GetString(Resource.String.SITECLASSIC));
         var intent = new Intent(Intent.ActionView, uri);
         StartActivity(intent);
      }

      /// <summary>
      /// Closes the tutorial menu. It does not save anything itself; the expand flags are still
      /// copied to GlobalItems.S by OnPause as the activity leaves the screen.
      /// </summary>
      void _bGotIt_Click(object sender, EventArgs e)
      {
         Finish();
      }

      /// <summary>
      /// Shows the object-only notice for the -1 click result. SetCancelable(false) means it can be
      /// closed only with its OK button, which does nothing else.
      /// </summary>
      private void ShowTutObjectOnlyDialog()
      {
         Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(this);
         builder.SetTitle(Resource.String.coming_soon);
         builder.SetMessage(Resource.String.this_feature_is_planned_to_work_object_only);
         builder.SetPositiveButton(Resource.String.ok, delegate
         {
         });
         builder.SetCancelable(false);
         builder.Create().Show();
      }

      /// <summary>
      /// Cancel in the arc dialog has no action; the dialog simply closes.
      /// </summary>
      public void OnSelectBravodexNo(object sender, DialogClickEventArgs e)
      {
      }

      /// <summary>
      /// Proceed in the arc dialog records this menu as the return target, then starts
      /// ActivityMeasureUsing.
      /// </summary>
      public void OnSelectBravodexYes(object sender, DialogClickEventArgs e)
      {
         // The return target must be set before the activity starts so that it is already in place
         // when ActivityMeasureUsing reads GlobalItems.
         GlobalItems.eMeasureUsingReturnTo = GlobalItems.MeasureUsingReturnTo.TutMenu;
         StartActivity(typeof(ActivityMeasureUsing));
      }
   }
}
