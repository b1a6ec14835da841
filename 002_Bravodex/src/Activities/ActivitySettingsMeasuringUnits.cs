/*
 * Lets the user pick, for each measurement group (linear, angle, area, volume, gradient and, when
 * a feature flag allows, export), which unit the app uses, and writes each choice straight into
 * the shared settings object GlobalItems.S. The integer field list records which group is on show.
 * Each group button's handler repaints the previous button gray, swaps the adapter's unit list,
 * and refreshes the title, the current-unit line and the warning. OnResume always rebuilds the
 * adapter on the linear group, and OnPause saves the settings and then calls
 * GlobalItems.UnitsUpdate. Tapping a row goes through M_Adapter_ItemClick, which refuses
 * high-precision units unless high precision is allowed.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Bravodex.Classes;
using Android.Graphics;

namespace Bravodex.Activities
{
    /// <summary>
    /// Portrait only. NoHistory means the activity is finished once the user leaves it, so
    /// returning to this screen builds a new instance that starts again on the linear group.
    /// </summary>
    [Activity(Label = "ActivitySettingsMeasuringUnits", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true)]
    public class ActivitySettingsMeasuringUnits : AppCompatActivity
    {
        /// <summary>
        /// One button per unit group. The button of the group on show gets the BUTTON_SELECTED
        /// background, and the button of the group it replaces is set back to GRAY.
        /// </summary>
        Button m_B_Linear;
        Button m_B_Angle;
        Button m_B_Area;
        Button m_B_Volume;
        Button m_B_Gradient;
        Button m_B_Export;
        TextView m_TV_MenuTitle;
        TextView m_TV_MenuSub;
        TextView m_TV_HPWarn;
        ImageView m_IV_HPWarn;
        ImageView m_IV_HPWarnArea;
        ImageView m_IV_HPWarnVolume;
        ImageView m_IV_HPWarnGradient;
        /// <summary>
        /// Rows come from MeasuringUnitsAdapter, which is attached in OnResume rather than here.
        /// </summary>
        RecyclerView m_RV_List;
        RecyclerView.LayoutManager m_RV_LM;
        /// <summary>
        /// Created in OnResume, not OnCreate, so the group click handlers depend on OnResume having
        /// run before any button is tapped.
        /// </summary>
        MeasuringUnitsAdapter m_Adapter;
        /// <summary>
        /// Index of the group whose units are listed: 0 linear, 1 angle, 2 area, 3 volume, 4
        /// gradient, 5 export. It chooses which Units list M_Adapter_ItemClick indexes and which
        /// button is repainted gray on the next group change.
        /// </summary>
        int list;
        /// <summary>
        /// True when either the high-precision flag or the BLE flag is set in GlobalItems.S. It is
        /// recomputed in each OnResume and passed to the adapter, which marks high-precision rows
        /// with a warning icon when it is false.
        /// </summary>
        bool m_AllowHP;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // When the shared settings are not loaded yet, StartupPrep runs and the method returns
            // before the layout is set, so none of the view fields are assigned on this path.
            if (GlobalItems.S == null)
            {
                Classes.UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.ActivityMenu);

            Classes.UtilityClass.AddNavBar(this, GetString(Resource.String.MEASURINGUNITS), true);

            m_B_Linear = FindViewById<Button>(Resource.Id.B_Linear);
            m_B_Linear.Click += M_RB_Linear_Click;
            m_B_Angle = FindViewById<Button>(Resource.Id.B_Angle);
            m_B_Angle.Click += M_RB_Angle_Click;
            m_B_Area = FindViewById<Button>(Resource.Id.B_Area);
            m_B_Area.Click += M_RB_Area_Click;
            m_B_Volume = FindViewById<Button>(Resource.Id.B_Volume);
            m_B_Volume.Click += M_B_Volume_Click;
            m_B_Gradient = FindViewById<Button>(Resource.Id.B_Gradient);
            m_B_Gradient.Click += M_B_Gradient_Click;

            m_B_Export = FindViewById<Button>(Resource.Id.B_Export);
            m_B_Export.Click += M_B_Export_Click;

            m_TV_MenuTitle = FindViewById<TextView>(Resource.Id.TV_MenuTitle);
            m_TV_MenuSub = FindViewById<TextView>(Resource.Id.TV_MenuSub);
            m_TV_HPWarn = FindViewById<TextView>(Resource.Id.TV_HPWarn);
            m_IV_HPWarn = FindViewById<ImageView>(Resource.Id.IV_HPWarn);
            m_IV_HPWarnArea = FindViewById<ImageView>(Resource.Id.IV_HPWarnArea);
            m_IV_HPWarnVolume = FindViewById<ImageView>(Resource.Id.IV_HPWarnVolume);
            m_IV_HPWarnGradient = FindViewById<ImageView>(Resource.Id.IV_HPWarnGradient);
            m_RV_List = FindViewById<RecyclerView>(Resource.Id.RV_List);

            // The list gets its layout manager here, while its adapter is only attached in
            // OnResume.
            m_RV_LM = new LinearLayoutManager(this);
            m_RV_List.SetLayoutManager(m_RV_LM);
        }
        /// <summary>
        /// Switches the list to the export units (group 5). There is no high-precision check for
        /// this group here or in M_Adapter_ItemClick, so the header warning is simply hidden and
        /// its text is left unchanged.
        /// </summary>
        void M_B_Export_Click(object sender, EventArgs e)
        {
            // Reacts only when another group is on show, so tapping the active button again leaves
            // the list and colours as they are.
            if (list != 5)
            {
                Android.Graphics.Color c = new Android.Graphics.Color(GetColor(Resource.Color.GRAY));
                // Resets the button of the group being left. For example, with list at 2 (area),
                // case 2 paints m_B_Area gray before list becomes 5 and the export button is
                // painted as selected.
                switch (list)
                {
                    case 0:
                        m_B_Linear.SetBackgroundColor(c);
                        break;
                    case 1:
                        m_B_Angle.SetBackgroundColor(c);
                        break;
                    case 2:
                        m_B_Area.SetBackgroundColor(c);
                        break;
                    case 3:
                        m_B_Volume.SetBackgroundColor(c);
                        break;
                    case 4:
                        m_B_Gradient.SetBackgroundColor(c);
                        break;
                    case 5:
                        m_B_Export.SetBackgroundColor(c);
                        break;
                }
                list = 5;

                // ConvertAll builds a new List<Unit> in the same order as Units.ListExportUnits,
                // so row position e in M_Adapter_ItemClick still points at the same entry of the
                // static list.
                List<Unit> new_List_HP = Units.ListExportUnits.ConvertAll(x => (Unit)x);
                // ChangeOptions calls NotifyDataSetChanged, so every row is rebound.
                // ChangeSelected then sets the ID that OnBindViewHolder compares against to place
                // the tick, and its FindIndex calls search the list that has just been set.
                m_Adapter.ChangeOptions(new_List_HP);
                m_Adapter.ChangeSelected(GlobalItems.S.UnitID_LinearExport);
                m_TV_MenuTitle.Text = GetString(Resource.String.ExportUnits);
                // The export unit's name is looked up with FindLinearWithID, the same lookup the
                // linear group uses.
                m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Units.FindLinearWithID(GlobalItems.S.UnitID_LinearExport).UserList;
                m_TV_HPWarn.Visibility = ViewStates.Gone;
                m_IV_HPWarn.Visibility = ViewStates.Gone;
                m_B_Export.SetBackgroundColor(new Android.Graphics.Color(GetColor(Resource.Color.BUTTON_SELECTED)));
            }
        }
        /// <summary>
        /// Gradient group (4). It follows the same steps as the export handler, but with the
        /// gradient list, the gradient ID and a gradient-specific warning text.
        /// </summary>
        void M_B_Gradient_Click(object sender, EventArgs e)
        {
            if (list != 4)
            {
                Android.Graphics.Color c = new Android.Graphics.Color(GetColor(Resource.Color.GRAY));
                switch (list)
                {
                    case 0:
                        m_B_Linear.SetBackgroundColor(c);
                        break;
                    case 1:
                        m_B_Angle.SetBackgroundColor(c);
                        break;
                    case 2:
                        m_B_Area.SetBackgroundColor(c);
                        break;
                    case 3:
                        m_B_Volume.SetBackgroundColor(c);
                        break;
                    case 4:
                        m_B_Gradient.SetBackgroundColor(c);
                        break;
                    case 5:
                        m_B_Export.SetBackgroundColor(c);
                        break;
                }

                list = 4;

                List<Unit> new_List_HP = Units.ListGradientUnits.ConvertAll(x => (Unit)x);
                m_Adapter.ChangeOptions(new_List_HP);
                m_Adapter.ChangeSelected(GlobalItems.S.UnitID_Gradient);
                m_TV_MenuTitle.Text = GetString(Resource.String.gradient_units);
                m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Units.FindGradientWithID(GlobalItems.S.UnitID_Gradient).UserList;
                m_TV_HPWarn.Text = GetString(Resource.String.WarningHPOnlySlope);
                // For area, volume and gradient, the header warning follows FlagUseBLE alone, not
                // m_AllowHP. It is therefore shown whenever BLE is off, even if the high-precision
                // flag is set.
                if (GlobalItems.S.FlagUseBLE)
                {
                    m_TV_HPWarn.Visibility = ViewStates.Gone;
                    m_IV_HPWarn.Visibility = ViewStates.Gone;
                }
                else
                {
                    m_TV_HPWarn.Visibility = ViewStates.Visible;
                    m_IV_HPWarn.Visibility = ViewStates.Visible;
                }
                m_B_Gradient.SetBackgroundColor(new Android.Graphics.Color(GetColor(Resource.Color.BUTTON_SELECTED)));
            }
        }
        /// <summary>
        /// Volume group (3). It follows the same steps as the gradient handler, using the volume
        /// list, the volume ID and the volume warning text.
        /// </summary>
        void M_B_Volume_Click(object sender, EventArgs e)
        {
            if (list != 3)
            {
                Android.Graphics.Color c = new Android.Graphics.Color(GetColor(Resource.Color.GRAY));
                switch (list)
                {
                    case 0:
                        m_B_Linear.SetBackgroundColor(c);
                        break;
                    case 1:
                        m_B_Angle.SetBackgroundColor(c);
                        break;
                    case 2:
                        m_B_Area.SetBackgroundColor(c);
                        break;
                    case 3:
                        m_B_Volume.SetBackgroundColor(c);
                        break;
                    case 4:
                        m_B_Gradient.SetBackgroundColor(c);
                        break;
                    case 5:
                        m_B_Export.SetBackgroundColor(c);
                        break;
                }

                list = 3;

                List<Unit> new_List_HP = Units.ListVolumeUnits.ConvertAll(x => (Unit)x);
                m_Adapter.ChangeOptions(new_List_HP);
                m_Adapter.ChangeSelected(GlobalItems.S.UnitID_Volume);
                m_TV_MenuTitle.Text = GetString(Resource.String.volume_units);
                m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Units.FindVolumeWithID(GlobalItems.S.UnitID_Volume).UserList;
                m_TV_HPWarn.Text = GetString(Resource.String.WarningHPOnlyVolume);
                if (GlobalItems.S.FlagUseBLE)
                {
                    m_TV_HPWarn.Visibility = ViewStates.Gone;
                    m_IV_HPWarn.Visibility = ViewStates.Gone;
                }
                else
                {
                    m_TV_HPWarn.Visibility = ViewStates.Visible;
                    m_IV_HPWarn.Visibility = ViewStates.Visible;
                }
                m_B_Volume.SetBackgroundColor(new Android.Graphics.Color(GetColor(Resource.Color.BUTTON_SELECTED)));
            }
        }
        /// <summary>
        /// Area group (2). It uses the area list and ID, and its title is the surface_units string.
        /// </summary>
        void M_RB_Area_Click(object sender, EventArgs e)
        {
            if (list != 2)
            {
                Android.Graphics.Color c = new Android.Graphics.Color(GetColor(Resource.Color.GRAY));
                switch (list)
                {
                    case 0:
                        m_B_Linear.SetBackgroundColor(c);
                        break;
                    case 1:
                        m_B_Angle.SetBackgroundColor(c);
                        break;
                    case 2:
                        m_B_Area.SetBackgroundColor(c);
                        break;
                    case 3:
                        m_B_Volume.SetBackgroundColor(c);
                        break;
                    case 4:
                        m_B_Gradient.SetBackgroundColor(c);
                        break;
                    case 5:
                        m_B_Export.SetBackgroundColor(c);
                        break;
                }

                list = 2;

                List<Unit> new_List_HP = Units.ListAreaUnits.ConvertAll(x => (Unit)x);
                m_Adapter.ChangeOptions(new_List_HP);
                m_Adapter.ChangeSelected(GlobalItems.S.UnitID_Area);
                m_TV_MenuTitle.Text = GetString(Resource.String.surface_units);
                m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Units.FindAreaWithID(GlobalItems.S.UnitID_Area).UserList;
                m_TV_HPWarn.Text = GetString(Resource.String.WarningHPOnlyArea);
                if (GlobalItems.S.FlagUseBLE)
                {
                    m_TV_HPWarn.Visibility = ViewStates.Gone;
                    m_IV_HPWarn.Visibility = ViewStates.Gone;
                }
                else
                {
                    m_TV_HPWarn.Visibility = ViewStates.Visible;
                    m_IV_HPWarn.Visibility = ViewStates.Visible;
                }
                m_B_Area.SetBackgroundColor(new Android.Graphics.Color(GetColor(Resource.Color.BUTTON_SELECTED)));
            }
        }
        /// <summary>
        /// Angle group (1). Unlike area, volume and gradient, its header warning depends on
        /// m_AllowHP.
        /// </summary>
        void M_RB_Angle_Click(object sender, EventArgs e)
        {
            if (list != 1)
            {
                Android.Graphics.Color c = new Android.Graphics.Color(GetColor(Resource.Color.GRAY));
                switch (list)
                {
                    case 0:
                        m_B_Linear.SetBackgroundColor(c);
                        break;
                    case 1:
                        m_B_Angle.SetBackgroundColor(c);
                        break;
                    case 2:
                        m_B_Area.SetBackgroundColor(c);
                        break;
                    case 3:
                        m_B_Volume.SetBackgroundColor(c);
                        break;
                    case 4:
                        m_B_Gradient.SetBackgroundColor(c);
                        break;
                    case 5:
                        m_B_Export.SetBackgroundColor(c);
                        break;
                }

                list = 1;

                List<Unit> new_List_HP = Units.ListAngleUnits.ConvertAll(x => (Unit)x);
                m_Adapter.ChangeOptions(new_List_HP);
                m_Adapter.ChangeSelected(GlobalItems.S.UnitID_Angle);
                m_TV_MenuTitle.Text = GetString(Resource.String.angle_units);
                m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Units.FindAngleWithID(GlobalItems.S.UnitID_Angle).UserList;
                m_TV_HPWarn.Text = GetString(Resource.String.WarningHPOnly);
                // For angle and linear, the header warning is hidden when m_AllowHP is true, that
                // is, when either the high-precision flag or the BLE flag is set.
                if (m_AllowHP)
                {
                    m_TV_HPWarn.Visibility = ViewStates.Gone;
                    m_IV_HPWarn.Visibility = ViewStates.Gone;
                }
                else
                {
                    m_TV_HPWarn.Visibility = ViewStates.Visible;
                    m_IV_HPWarn.Visibility = ViewStates.Visible;
                }
                m_B_Angle.SetBackgroundColor(new Android.Graphics.Color(GetColor(Resource.Color.BUTTON_SELECTED)));
            }
        }
        /// <summary>
        /// Linear group (0). It is the same group OnResume loads, so after a resume this handler
        /// does nothing until another group has been chosen.
        /// </summary>
        void M_RB_Linear_Click(object sender, EventArgs e)
        {
            if (list != 0)
            {
                Android.Graphics.Color c = new Android.Graphics.Color(GetColor(Resource.Color.GRAY));
                switch (list)
                {
                    case 0:
                        m_B_Linear.SetBackgroundColor(c);
                        break;
                    case 1:
                        m_B_Angle.SetBackgroundColor(c);
                        break;
                    case 2:
                        m_B_Area.SetBackgroundColor(c);
                        break;
                    case 3:
                        m_B_Volume.SetBackgroundColor(c);
                        break;
                    case 4:
                        m_B_Gradient.SetBackgroundColor(c);
                        break;
                    case 5:
                        m_B_Export.SetBackgroundColor(c);
                        break;
                }

                list = 0;

                List<Unit> new_List_HP = Units.ListLinearUnits.ConvertAll(x => (Unit)x);
                m_Adapter.ChangeOptions(new_List_HP);
                m_Adapter.ChangeSelected(GlobalItems.S.UnitID_Linear);
                m_TV_MenuTitle.Text = GetString(Resource.String.LinearUnits);
                m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Units.FindLinearWithID(GlobalItems.S.UnitID_Linear).UserList;
                m_TV_HPWarn.Text = GetString(Resource.String.WarningHPOnly);
                if (m_AllowHP)
                {
                    m_TV_HPWarn.Visibility = ViewStates.Gone;
                    m_IV_HPWarn.Visibility = ViewStates.Gone;
                }
                else
                {
                    m_TV_HPWarn.Visibility = ViewStates.Visible;
                    m_IV_HPWarn.Visibility = ViewStates.Visible;
                }
                m_B_Linear.SetBackgroundColor(new Android.Graphics.Color(GetColor(Resource.Color.BUTTON_SELECTED)));
            }
        }

        /// <summary>
        /// Runs after OnCreate and again after each pause. It resets the screen to the linear group
        /// and builds a new adapter with the current m_AllowHP and the stored linear unit ID, so
        /// the tick starts on that unit.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            // Example: with FlagHighPrecisionUnits false and FlagUseBLE true the result is true,
            // so high-precision rows show no warning and can be chosen.
            m_AllowHP = GlobalItems.S.FlagHighPrecisionUnits || GlobalItems.S.FlagUseBLE;
            // Matches the linear list loaded just below; every group handler compares against this
            // value before switching.
            list = 0;
            List<Unit> new_List_HP = Units.ListLinearUnits.ConvertAll(x => (Unit)x);

            m_Adapter = new MeasuringUnitsAdapter(this, m_AllowHP, new_List_HP, GlobalItems.S.UnitID_Linear);
            // The handler is attached to each newly built adapter, which then replaces any adapter
            // set on the RecyclerView by an earlier resume.
            m_Adapter.ItemClick += M_Adapter_ItemClick;
            m_RV_List.SetAdapter(m_Adapter);
            m_TV_MenuTitle.Text = GetString(Resource.String.LinearUnits);

            m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Units.FindLinearWithID(GlobalItems.S.UnitID_Linear).UserList;
            m_TV_HPWarn.Text = GetString(Resource.String.WarningHPOnly);

            // Fonts and font formatting
            m_TV_MenuTitle.TextSize = 20;
            m_TV_MenuTitle.SetTypeface(GlobalItems.tfAvenirMedium, Android.Graphics.TypefaceStyle.Normal);
            // The title autosizes between 14 and 22 sp in steps of 1, where the final 2 is the
            // TypedValue SP unit. The TextSize set above is only the starting size.
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_TV_MenuTitle, 14, 22, 1, 2);
            m_TV_MenuSub.TextSize = 18;
            m_TV_MenuSub.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_TV_MenuSub, 12, 20, 1, 2);
            m_TV_HPWarn.TextSize = 18;
            m_TV_HPWarn.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_TV_HPWarn, 12, 20, 1, 2);
            m_B_Linear.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            m_B_Linear.SetTextColor(Color.Black);
            m_B_Angle.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            m_B_Angle.SetTextColor(Color.Black);
            m_B_Area.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            m_B_Area.SetTextColor(Color.Black);
            m_B_Volume.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            m_B_Volume.SetTextColor(Color.Black);
            m_B_Gradient.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            m_B_Gradient.SetTextColor(Color.Black);
            m_B_Export.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            m_B_Export.SetTextColor(Color.Black);

            // The export button is made visible only when the "3d_points" feature test passes;
            // otherwise its visibility is left as the layout sets it.
            if(GlobalItems.TestBravodexFeature("3d_points"))
            {
                m_B_Export.Visibility = ViewStates.Visible;
            }

            // The three small warning icons for the area, volume and gradient buttons follow
            // FlagUseBLE only, matching the header warning rule those groups use.
            if (GlobalItems.S.FlagUseBLE)
            {
                m_IV_HPWarnArea.Visibility = ViewStates.Gone;
                m_IV_HPWarnVolume.Visibility = ViewStates.Gone;
                m_IV_HPWarnGradient.Visibility = ViewStates.Gone;
            }
            else
            {
                m_IV_HPWarnArea.Visibility = ViewStates.Visible;
                m_IV_HPWarnVolume.Visibility = ViewStates.Visible;
                m_IV_HPWarnGradient.Visibility = ViewStates.Visible;
            }


            // Sets the header warning for the linear group shown at start, using the same
            // m_AllowHP rule as the linear handler.
            if (m_AllowHP)
            {
                m_TV_HPWarn.Visibility = ViewStates.Gone;
                m_IV_HPWarn.Visibility = ViewStates.Gone;
            }
            else
            {
                m_TV_HPWarn.Visibility = ViewStates.Visible;
                m_IV_HPWarn.Visibility = ViewStates.Visible;
            }


            // The group buttons autosize between 9 and 16 sp in steps of 1 sp.
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_B_Linear, 9, 16, 1, 2);
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_B_Angle, 9, 16, 1, 2);
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_B_Area, 9, 16, 1, 2);
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_B_Volume, 9, 16, 1, 2);
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_B_Gradient, 9, 16, 1, 2);
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_B_Export, 9, 16, 1, 2);
        }
        /// <summary>
        /// M_Adapter_ItemClick writes straight into GlobalItems.S, so this is where choices are
        /// stored. Save runs before GlobalItems.UnitsUpdate on every pause, including the pause
        /// that comes before the activity is finished under NoHistory.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            GlobalItems.S.Save();
            GlobalItems.UnitsUpdate();
        }
        /// <summary>
        /// e is the tapped row's LayoutPosition and is used as an index straight into the static
        /// Units list of the current group. This works because the adapter's list is a same-order
        /// copy of that list.
        /// </summary>
        void M_Adapter_ItemClick(object sender, int e)
        {
            // Stays -1 only if list is outside 0 to 5. In that case changes_made stays false and
            // ChangeSelected is not called.
            int itemId = -1;

            bool changes_made = false;
            // Depending on which unit group is being edited, update the appropriate place in global items
            switch (list)
            {
                case 0:     // Linear
                    itemId = Classes.Units.ListLinearUnits[e].Id;
                    // A high-precision unit is refused when m_AllowHP is false: nothing is stored,
                    // and the subtitle and tick stay as they were. For example, with m_AllowHP
                    // false and IsHighPrecision true, the test is false || false and the branch is
                    // skipped.
                    if (m_AllowHP || !Classes.Units.ListLinearUnits[e].IsHighPrecision)
                    {
                        GlobalItems.S.UnitID_Linear = itemId;
                        m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Classes.Units.ListLinearUnits[e].UserList;
                        changes_made = true;
                        // Choosing a linear unit also sets the shared metric flag: a unit with
                        // IsImperial true turns MetricUnits off, and any other unit turns it on.
                        GlobalItems.S.MetricUnits = !Classes.Units.ListLinearUnits[e].IsImperial;
                    }
                    break;
                case 1:     // Angle
                    itemId = Classes.Units.ListAngleUnits[e].Id;
                    if (m_AllowHP || !Classes.Units.ListAngleUnits[e].IsHighPrecision)
                    {
                        GlobalItems.S.UnitID_Angle = itemId;
                        m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Classes.Units.ListAngleUnits[e].UserList;
                        changes_made = true;
                    }
                    break;
                case 2:     // Area
                    itemId = Classes.Units.ListAreaUnits[e].Id;
                    if (m_AllowHP || !Classes.Units.ListAreaUnits[e].IsHighPrecision)
                    {
                        GlobalItems.S.UnitID_Area = itemId;
                        m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Classes.Units.ListAreaUnits[e].UserList;
                        changes_made = true;
                    }
                    break;
                case 3:     // Volume
                    itemId = Classes.Units.ListVolumeUnits[e].Id;
                    if (m_AllowHP || !Classes.Units.ListVolumeUnits[e].IsHighPrecision)
                    {
                        GlobalItems.S.UnitID_Volume = itemId;
                        m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Classes.Units.ListVolumeUnits[e].UserList;
                        changes_made = true;
                    }
                    break;
                case 4:     // Gradient, will never really be high precision...
                    itemId = Classes.Units.ListGradientUnits[e].Id;
                    if (m_AllowHP || !Classes.Units.ListGradientUnits[e].IsHighPrecision)
                    {
                        GlobalItems.S.UnitID_Gradient = itemId;
                        m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Classes.Units.ListGradientUnits[e].UserList;
                        changes_made = true;
                    }
                    break;
                // The export group has no high-precision check, so every row is accepted.
                case 5:     // Export
                    itemId = Classes.Units.ListExportUnits[e].Id;
                    GlobalItems.S.UnitID_LinearExport = itemId;
                    m_TV_MenuSub.Text = GetString(Resource.String.UnitsCurrUnit) + " " + Classes.Units.ListExportUnits[e].UserList;
                    changes_made = true;
                    break;
            }

            // Moves the tick only when a unit was stored. The adapter then redraws just the rows
            // of the old and the new selected ID.
            if (changes_made)
            {
                m_Adapter.ChangeSelected(itemId);
            }
        }

        /// <summary>
        /// Home is the action bar's up arrow, and finishing the activity leads to OnPause, which
        /// saves the choices. Other items return false without calling the base method.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            bool returnVal = false;
            // handle arrow click here
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish(); // close this activity and return to preview activity (if there is any)
                returnVal = true;
            }
            return returnVal;
        }
    }
}
