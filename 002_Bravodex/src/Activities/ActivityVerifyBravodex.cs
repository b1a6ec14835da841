using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json.Linq;

using Bravodex.Classes;
using Bravodex.Model;

namespace Bravodex.Activities
{
    /// <summary>
    /// After pairing: connects to the chosen module for its serial number and address, registers it
    /// for the logged-in user with the password typed in, fetches its calibration and stores it in
    /// GlobalItems.Bravodexs; then the module list opens.
    /// </summary>
    [Activity(Label = "ActivityVerifyBravodex", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ActivityVerifyBravodex : AppCompatActivity
    {
        TextView m_TV_ModName;
        TextView m_TV_ModSerialNumber;
        TextView m_TV_ModMAC;
        EditText m_ET_Password;
        Button m_B_Submit;
        TextView m_TV_ModCheckResult;
        ProgressBar m_PB_Busy;

        string m_SerialNumber;
        string m_MAC;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.ActivityVerifyBravodex);

            m_TV_ModName = FindViewById<TextView>(Resource.Id.tvModName);
            m_TV_ModName.Text = GlobalItems.S.BleDeviceName;
            m_TV_ModSerialNumber = FindViewById<TextView>(Resource.Id.tvModSerialNumber);
            m_TV_ModMAC = FindViewById<TextView>(Resource.Id.tvModMAC);
            m_ET_Password = FindViewById<EditText>(Resource.Id.etModRegPassword1);
            m_B_Submit = FindViewById<Button>(Resource.Id.buttonSubmit);
            m_B_Submit.Click += ButSubmit_Click;
            m_TV_ModCheckResult = FindViewById<TextView>(Resource.Id.tvModCheckResult);
            m_PB_Busy = FindViewById<ProgressBar>(Resource.Id.pbBusySpinner);
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }

            // Registering needs the serial number, which the module sends once connected.
            m_B_Submit.Enabled = m_SerialNumber != null;
            // The spinner runs while the serial number is still awaited.
            m_PB_Busy.Visibility = m_SerialNumber != null ? ViewStates.Invisible : ViewStates.Visible;

            // One BravodexBluetooth is shared. An existing one is stopped before the scan restarts
            // for the chosen name.
            if (GlobalItems.mBLE == null)
            {
                GlobalItems.mBLE = new BravodexBluetooth();
            }
            else
            {
                GlobalItems.mBLE.Stop();
            }
            // The handlers are added on every resume and removed in OnPause, so they are never
            // attached twice.
            GlobalItems.mBLE.DeviceFound += MBLE_DeviceFound;
            GlobalItems.mBLE.SerialNumber += MBLE_SerialNumber;
            GlobalItems.mBLE.StartBLE(GlobalItems.S.BleDeviceName);
        }

        protected override void OnPause()
        {
            base.OnPause();
            if (GlobalItems.mBLE != null)
            {
                GlobalItems.mBLE.DeviceFound -= MBLE_DeviceFound;
                GlobalItems.mBLE.SerialNumber -= MBLE_SerialNumber;
            }
        }

        private void MBLE_DeviceFound(object sender, BravodexDeviceInfo e)
        {
            // Events may arrive off the UI thread, so only the view changes go through
            // RunOnUiThread.
            m_MAC = e.DeviceMAC;
            RunOnUiThread(() => { m_TV_ModMAC.Text = e.DeviceMAC; });
        }

        private void MBLE_SerialNumber(object sender, string e)
        {
            m_SerialNumber = e;
            RunOnUiThread(() =>
            {
                m_TV_ModSerialNumber.Text = GetString(Resource.String.str__detailsserialnumber) + ": " + e;
                m_PB_Busy.Visibility = ViewStates.Invisible;
                m_B_Submit.Enabled = true;
            });
        }

        private void ButSubmit_Click(object sender, EventArgs e)
        {
            // These values are read on the UI thread before the task starts, because the task must
            // not touch views.
            string password = m_ET_Password.Text;
            string name = GlobalItems.S.BleDeviceName;
            string serialNumber = m_SerialNumber;
            string mac = m_MAC;
            int userId = (int)GlobalItems.S.UserID_DB;

            // Submit stays disabled while a request runs and is enabled again only when it fails.
            m_B_Submit.Enabled = false;
            m_PB_Busy.Visibility = ViewStates.Visible;
            m_TV_ModCheckResult.Text = "";

            // A Task started with Start runs on the thread pool.
            new System.Threading.Tasks.Task(() =>
            {
                PhoneAppWebService.PhoneAppWebService webService = new PhoneAppWebService.PhoneAppWebService();
                JObject reply = webService.RegisterModuleForUser(userId, serialNumber, password, name);
                // registered keeps the registration reply, because reply may be replaced by the
                // calibration reply. The module id is read from registered below.
                JObject registered = reply;
                // The calibration is asked for by serial number and address, so a module that is
                // not the one registered is refused here.
                if (reply != null && reply["status"].ToObject<int>() == 1)
                {
                    reply = webService.GetCalibrationForModule(serialNumber, mac, userId);
                }

                RunOnUiThread(() =>
                {
                    m_PB_Busy.Visibility = ViewStates.Invisible;
                    // A null reply from either call is shown as a connection error.
                    if (reply == null)
                    {
                        m_TV_ModCheckResult.Text = GetString(Resource.String.Error_Check_Connection);
                        m_B_Submit.Enabled = true;
                        return;
                    }
                    if (reply["status"].ToObject<int>() != 1)
                    {
                        // The warning comes from whichever call failed.
                        m_TV_ModCheckResult.Text = (string)reply["warning"];
                        m_B_Submit.Enabled = true;
                        return;
                    }

                    // A module registered before is replaced by the new entry.
                    BravodexModule old = GlobalItems.Bravodexs.FindModule(serialNumber);
                    if (old != null)
                    {
                        GlobalItems.Bravodexs.Remove(old);
                    }
                    BravodexModule module = new BravodexModule();
                    module.SerialNumber = serialNumber;
                    module.MAC = mac;
                    module.Password = password;
                    module.Name = name;
                    module.ModuleID = (int)registered["result"]["module_id"];
                    module.LastValidation = DateTime.Now;
                    GlobalItems.Bravodexs.Add(module);
                    // Export stores the changed list, with the old entry for this serial number
                    // already removed.
                    GlobalItems.Bravodexs.Export();
                    GlobalItems.SelectedModule = module;

                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxEndConfirm);

                    // The list opens with ClearTop, so the pairing screens above it are closed.
                    Finish();
                    Intent intent = new Intent(this, typeof(ActivityModuleList));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    StartActivity(intent);
                });
            }).Start();
        }
    }
}
