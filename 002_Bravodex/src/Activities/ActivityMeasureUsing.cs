using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

using Bravodex.Classes;

namespace Bravodex.Activities
{
    /// <summary>
    /// Chooses what to measure with: this phone or a module. The phone is taken at once if it is
    /// calibrated; a module is chosen through the device intro, login and module list.
    /// </summary>
    [Activity(Label = "ActivityMeasureUsing", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ActivityMeasureUsing : AppCompatActivity
    {
        TextView m_TV_MeasurePhone;
        TextView m_TV_MeasureBravodex;
        TextView m_TV_SelectedBravodexDevice;
        ImageView m_IV_PhoneOK;
        ImageView m_IV_BravodexOK;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.ActivityMeasureUsing);

            m_TV_MeasurePhone = FindViewById<TextView>(Resource.Id.tvMeasurePhone);
            m_TV_MeasurePhone.Text = GlobalItems.DI.Name;
            m_TV_MeasurePhone.Click += Phone_Click;
            m_TV_MeasureBravodex = FindViewById<TextView>(Resource.Id.tvMeasureBravodex);
            m_TV_MeasureBravodex.Click += Bravodex_Click;
            m_TV_SelectedBravodexDevice = FindViewById<TextView>(Resource.Id.tvSelectedBravodexDevice);
            m_IV_PhoneOK = FindViewById<ImageView>(Resource.Id.iconPhoneOK);
            m_IV_BravodexOK = FindViewById<ImageView>(Resource.Id.iconBravodexOK);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // OnCreate returns before the views are found when S is null. OnResume still runs
            // afterwards, so it must check again or the fields would be null.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            // Back from the phone check, which this screen opened.
            GlobalItems.FlagBackToMeasureUsing = false;

            // This runs before the flags are read, so the icons and the device name show its
            // outcome.
            GlobalItems.CheckValidMeasureUsing();
            m_IV_PhoneOK.Visibility = GlobalItems.S.FlagUsePhone ? ViewStates.Visible : ViewStates.Invisible;
            m_IV_BravodexOK.Visibility = GlobalItems.S.FlagUseBLE ? ViewStates.Visible : ViewStates.Invisible;
            m_TV_SelectedBravodexDevice.Text = GlobalItems.S.FlagUseBLE ? GlobalItems.S.BleDeviceName : "";
        }

        private void Phone_Click(object sender, EventArgs e)
        {
            // A phone without good sensors cannot measure: the phone check shows why, with Back to
            // this screen.
            bool[] sensors = SensorHandler.CheckSensors(this);
            // Each of the four results of CheckSensors must be true.
            if (!(sensors[0] && sensors[1] && sensors[2] && sensors[3]))
            {
                GlobalItems.FlagBackToMeasureUsing = true;
                StartActivity(typeof(ActivityPhoneSupport));
                return;
            }

            // The phone choice is saved before the calibration check, so it is kept even when
            // calibration comes next.
            GlobalItems.S.FlagUsePhone = true;
            GlobalItems.S.FlagUseBLE = false;
            GlobalItems.S.Save();

            // An uncalibrated phone goes through its size and calibration, which return as
            // eMeasureUsingReturnTo says.
            if (!GlobalItems.S.FlagCalibrated)
            {
                StartActivity(typeof(CaseDimQuestionActivity));
                return;
            }

            Intent intent;
            // On first use the universal screen opens whatever eMeasureUsingReturnTo holds.
            if (GlobalItems.S.FlagFirstTime)
            {
                intent = new Intent(this, typeof(UniversalBravodexActivity));
            }
            else
            {
                switch (GlobalItems.eMeasureUsingReturnTo)
                {
                    case GlobalItems.MeasureUsingReturnTo.Main:
                        intent = new Intent(this, typeof(MainActivity));
                        break;
                    case GlobalItems.MeasureUsingReturnTo.Universal:
                    case GlobalItems.MeasureUsingReturnTo.FirstTime:
                        intent = new Intent(this, typeof(UniversalBravodexActivity));
                        break;
                    case GlobalItems.MeasureUsingReturnTo.TutMenu:
                        intent = new Intent(this, typeof(TutMenuActivity));
                        break;
                    case GlobalItems.MeasureUsingReturnTo.DrawMeasurement:
                        intent = new Intent(this, typeof(ActivityDrawMeasurement));
                        break;
                    // Any other return target goes to the settings.
                    default:
                        intent = new Intent(this, typeof(ActivitySettingsMain));
                        break;
                }
            }
            // ClearTop brings an existing instance of the target forward and closes the screens
            // above it, this one included.
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        private void Bravodex_Click(object sender, EventArgs e)
        {
            // The device intro comes first until it has been seen; then login, or the user's modules.
            if (!GlobalItems.S.FlagTutBravodexDeviceVideo)
            {
                StartActivity(ActivityIntroBravodexDevice.SetupIntent(this, true));
            }
            else if (GlobalItems.S.UserID_DB == 0)
            {
                StartActivity(typeof(ActivityLoginRegister));
            }
            else
            {
                StartActivity(typeof(ActivityModuleList));
            }
        }
    }
}
