using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;

using Bravodex.Classes;

namespace Bravodex.Activities
{
    /// <summary>
    /// First-run step after the phone check: the preferred units (GlobalItems.UnitsSetPreferred
    /// options 0 to 3), then the choice of what to measure with.
    /// </summary>
    [Activity(Label = "WelcomeUnitsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WelcomeUnitsActivity : AppCompatActivity
    {
        RadioButton[] m_RB_Units;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.WelcomeUnitsActivity);

            // In the order of the UnitsSetPreferred options: mm, cm, in, ft.
            m_RB_Units = new RadioButton[] {
                FindViewById<RadioButton>(Resource.Id.rb1),
                FindViewById<RadioButton>(Resource.Id.rb2),
                FindViewById<RadioButton>(Resource.Id.rb3),
                FindViewById<RadioButton>(Resource.Id.rb4) };
            m_RB_Units[GlobalItems.S.MetricUnits ? 0 : 2].Checked = true;

            FindViewById<Button>(Resource.Id.btn_next).Click += ButNext_Click;
        }

        private void ButNext_Click(object sender, EventArgs e)
        {
            int option = Array.FindIndex(m_RB_Units, rb => rb.Checked);
            GlobalItems.UnitsSetPreferred(option);
            GlobalItems.S.Save();

            GlobalItems.eMeasureUsingReturnTo = GlobalItems.MeasureUsingReturnTo.FirstTime;
            StartActivity(typeof(ActivityMeasureUsing));
        }
    }
}
