using System;
using System.Globalization;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;

using Bravodex.Classes;

namespace Bravodex.Activities
{
    /// <summary>
    /// The size of the phone in its case (S.CaseLength, CaseWidth, CaseDepth, kept in mm), shown in
    /// mm or inches as S.MetricUnits says. An uncalibrated phone goes on to calibration.
    /// </summary>
    [Activity(Label = "PhoneDimensionsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PhoneDimensionsActivity : AppCompatActivity
    {
        EditText m_ET_Length;
        EditText m_ET_Width;
        EditText m_ET_Depth;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.PhoneDimensionsActivity);

            string unit = GlobalItems.S.MetricUnits ? " (mm)" : " (in)";
            FindViewById<TextView>(Resource.Id.tvPDLength).Text = GetString(Resource.String.Length) + unit;
            FindViewById<TextView>(Resource.Id.tvPDWidth).Text = GetString(Resource.String.Width) + unit;
            FindViewById<TextView>(Resource.Id.tvPDDepth).Text = GetString(Resource.String.Depth) + unit;

            m_ET_Length = FindViewById<EditText>(Resource.Id.tvPDLengthValue);
            m_ET_Width = FindViewById<EditText>(Resource.Id.tvPDWidthValue);
            m_ET_Depth = FindViewById<EditText>(Resource.Id.tvPDDepthValue);
            m_ET_Length.Text = Show(GlobalItems.S.CaseLength);
            m_ET_Width.Text = Show(GlobalItems.S.CaseWidth);
            m_ET_Depth.Text = Show(GlobalItems.S.CaseDepth);

            FindViewById<Button>(Resource.Id.btn_next).Click += ButDone_Click;
        }

        private string Show(double mm)
        {
            // The size is kept in mm. Example: 150 mm shows as "5.91" in inches.
            return GlobalItems.S.MetricUnits ? mm.ToString("0.0") : (mm / 25.4).ToString("0.00");
        }

        /// <summary>
        /// The size in mm of a typed value; the old size when the text is not a positive number.
        /// </summary>
        private double Read(EditText et, double mm)
        {
            double value;
            // Parsing uses the current culture, the same culture the values are shown with. Empty,
            // unreadable, zero or negative text keeps the old size.
            if (!double.TryParse(et.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) || value <= 0)
            {
                return mm;
            }
            // Example: "5.91" in becomes 150.114 mm. Showing and saving a value unchanged can
            // therefore move it slightly, because of the two-digit rounding.
            return GlobalItems.S.MetricUnits ? value : value * 25.4;
        }

        private void ButDone_Click(object sender, EventArgs e)
        {
            GlobalItems.S.CaseLength = Read(m_ET_Length, GlobalItems.S.CaseLength);
            GlobalItems.S.CaseWidth = Read(m_ET_Width, GlobalItems.S.CaseWidth);
            GlobalItems.S.CaseDepth = Read(m_ET_Depth, GlobalItems.S.CaseDepth);
            // The sizes are saved before either branch.
            GlobalItems.S.Save();

            // A calibrated phone returns to the previous screen. Otherwise calibration starts with
            // this screen still beneath it.
            if (GlobalItems.S.FlagCalibrated)
            {
                Finish();
            }
            else
            {
                StartActivity(typeof(CalibrateActivity));
            }
        }
    }
}
