/*
 * Shows whether the phone has a working accelerometer and gyroscope and whether it supports
 * Bluetooth LE, then lets the user go on to unit setup or go back. OnCreate only looks up the
 * views. OnResume sets up the arrow buttons and checks the sensors and Bluetooth again, so the
 * result is current every time the screen returns. Which arrow shows depends on
 * GlobalItems.S.FlagFirstTime and GlobalItems.FlagBackToMeasureUsing.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Support.V7.App;
using Android.Views;
using Bravodex.Classes;
using Android.Graphics;
using Android.Content;
using Android.Hardware;
using Android.Media;
using Bravodex.Views;

namespace Bravodex.Activities
{
    /// <summary>
    /// Without NoHistory this activity stays on the back stack, so the back arrow's Finish returns
    /// to the screen that opened it.
    /// </summary>
    [Activity(Label = "ActivityPhoneSupport", ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait)]
    public class ActivityPhoneSupport : AppCompatActivity
    {
        LogoBannerView _logoBanner;
        ImageView ivIconPhone;
        TextView tvPhone;
        TextView tvAccel;
        TextView tvGyro;
        ImageView ivIconBravodex;
        TextView tvBravodex;
        TextView tvBluetooth;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if(GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            // Create your application here
            SetContentView(Resource.Layout.Activity_PhoneSupport);
            _logoBanner = FindViewById<LogoBannerView>(Resource.Id.activity_logobanner);
            _logoBanner.ClearButtonLeft();
            _logoBanner.ClearButtonRight();

            TextView m_Title2 = (TextView)FindViewById(Resource.Id.tv_line1);
            m_Title2.SetTypeface(GlobalItems.tfAvenirBlack, TypefaceStyle.Normal);
            m_Title2.SetTextSize(Android.Util.ComplexUnitType.Sp, 24);

            var relative_lyt = FindViewById<RelativeLayout>(Resource.Id.relative_lyt);
            relative_lyt.Visibility = ViewStates.Visible;
            ivIconPhone = FindViewById<ImageView>(Resource.Id.iv_device);
            ivIconBravodex = FindViewById<ImageView>(Resource.Id.iv_device1);

            tvPhone = FindViewById<TextView>(Resource.Id.tv_device);
            tvBravodex = FindViewById<TextView>(Resource.Id.tv_device1);

            tvAccel = FindViewById<TextView>(Resource.Id.tv_tabletWarning);
            tvGyro = FindViewById<TextView>(Resource.Id.tv_tabletWarning1);
            tvBluetooth = FindViewById<TextView>(Resource.Id.tv_tabletWarning1_1);
            
            // The volume keys adjust the media stream while this screen is shown.
            VolumeControlStream = Android.Media.Stream.Music;
        }

        protected override void OnResume()
        {
            base.OnResume();

            //Prevent null value if activity "killed" in background
            if (GlobalItems.S == null)
            {
                // OnCreate also returns early in this case and leaves the view fields unset, so
                // returning here keeps them from being used.
                UtilityClass.StartupPrep(this);
                return;
            }
            

            var btnNextArrow = FindViewById<Button>(Resource.Id.btn_next);
            btnNextArrow.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.next), false);
            btnNextArrow.SetTypeface(GlobalItems.tfAvenirBook, TypefaceStyle.Normal);
            btnNextArrow.SetTextSize(Android.Util.ComplexUnitType.Sp, 18);
            // Button setup sits in OnResume, so each resume removes the click handler before adding
            // it to the same buttons again.
            btnNextArrow.Click -= ButNext_Click;
            btnNextArrow.Click += ButNext_Click;

            // Next shows only on a first run that is not returning to measuring, and Back shows in
            // every other case, so exactly one arrow is visible. For example, FlagFirstTime true
            // and FlagBackToMeasureUsing false shows Next and hides Back.
            btnNextArrow.Visibility = (GlobalItems.S.FlagFirstTime && !GlobalItems.FlagBackToMeasureUsing) ? ViewStates.Visible : ViewStates.Gone;
            
            var btnPreviousArrow = FindViewById<Button>(Resource.Id.btn_useBravodex);
            btnPreviousArrow.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.back), true);
            btnPreviousArrow.SetTypeface(GlobalItems.tfAvenirBook, TypefaceStyle.Normal);
            btnPreviousArrow.SetTextSize(Android.Util.ComplexUnitType.Sp, 18);
            btnPreviousArrow.Click -= ButLeft_Click;
            btnPreviousArrow.Click += ButLeft_Click;
            btnPreviousArrow.Visibility = ((!GlobalItems.S.FlagFirstTime) || GlobalItems.FlagBackToMeasureUsing) ? ViewStates.Visible : ViewStates.Gone;

            _logoBanner.RunAnimation(true);

            // The four flags come in the order has-accelerometer, good-accelerometer,
            // has-gyroscope, good-gyroscope.
            var sensorArray = SensorHandler.CheckSensors(this);
            bool hasAccel = sensorArray[0];
            bool goodAccel = sensorArray[1];
            bool hasGyro = sensorArray[2];
            bool goodGyro = sensorArray[3];

            // All four flags must be true for the normal icon and cyan text. Any false flag gives
            // the warning icon and red text.
            if (hasAccel && goodAccel && hasGyro && goodGyro)
            {
                ivIconPhone.SetImageResource(Resource.Drawable.ts_part_mobilephone);
                tvPhone.SetTextColor(new Color(GetColor(Resource.Color.bravodex_cyan)));
                tvAccel.Text = GetString(Resource.String.accelerometerpresent);
                tvGyro.Text = GetString(Resource.String.gyroscopepresent);
            }
            else
            {
                ivIconPhone.SetImageResource(Resource.Drawable.ts_part_mobilephone_warning);
                tvPhone.SetTextColor(Color.Red);

                // Each sensor's text is chosen as good first, then present but bad, then missing.
                // For example, an accelerometer present but not good with a good gyroscope gives
                // the warning icon, the "bad" accelerometer text and the present gyroscope text.
                if(goodAccel)
                {
                    tvAccel.Text = GetString(Resource.String.accelerometerpresent);
                }
                else if(hasAccel)
                {
                    tvAccel.Text = GetString(Resource.String.accelerometerbad);
                }
                else
                {
                    tvAccel.Text = GetString(Resource.String.accelerometermissing);

                }

                if(goodGyro)
                {
                    tvGyro.Text = GetString(Resource.String.gyroscopepresent);
                }
                else if(hasGyro)
                {
                    tvGyro.Text = GetString(Resource.String.gyroscopebad);
                }
                else
                {
                    tvGyro.Text = GetString(Resource.String.gyroscopemissing);

                }
            }

            // Bluetooth LE support is judged only by the system feature flag.
            if (PackageManager.HasSystemFeature(Android.Content.PM.PackageManager.FeatureBluetoothLe))
            {
                ivIconBravodex.SetImageResource(Resource.Drawable.ts_part_mobilephone);
                tvBravodex.SetTextColor(new Color(GetColor(Resource.Color.bravodex_cyan)));
                tvBluetooth.Text = GetString(Resource.String.bravodexsupported_supported);
            }
            else
            {
                ivIconBravodex.SetImageResource(Resource.Drawable.ts_part_mobilephone_warning);
                tvBravodex.SetTextColor(Color.Red);
                tvBluetooth.Text = GetString(Resource.String.bravodexsupported_notsupported);
            }
        }

        void ButLeft_Click(object sender, System.EventArgs e)
        {
            Finish();
        }

        /// <summary>
        /// Opens the units welcome screen, and this activity stays underneath it.
        /// </summary>
        void ButNext_Click(object sender, System.EventArgs e)
        {
            StartActivity(typeof(WelcomeUnitsActivity));
        }
    }
}
