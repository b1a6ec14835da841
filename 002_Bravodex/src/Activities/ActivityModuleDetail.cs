/*
 * Shows the details of the selected module, keeps a Bluetooth link to it while the screen is
 * visible, and lets the user edit or generate its password, share its details, remove it, or
 * choose it for measuring. OnCreate binds the widgets, and OnResume fills them from
 * GlobalItems.SelectedModule, subscribes to the shared GlobalItems.mBLE events and starts BLE by
 * module name. Once a device is found, a 1250 ms timer polls battery voltage and firmware version,
 * sends a keep-alive every sixth connected tick, and restarts BLE when the link drops and no scan
 * runs. OnPause undoes the subscriptions and timer and, if m_FlagPasswordChanged is set, pushes
 * the password to the web service.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

using PhoneAppWebService;

using Bravodex.Classes;
using Bravodex.Model;

namespace Bravodex.Activities
{
	[Activity(Label = "ActivityModuleDetail", ScreenOrientation = ScreenOrientation.Portrait)]
	public class ActivityModuleDetail : AppCompatActivity
	{
        // Widgets
        Views.LogoBannerView m_LogoBanner;
        Button m_B_MeasureUsingThis;
        Button m_B_Share;
        Button m_B_Remove;
        ImageButton m_IB_GenPassword;
        EditText m_ET_Password;
        TextView m_TV_ModName;
        TextView m_TV_SerialNumber;
        TextView m_TV_MACAddress;
        TextView m_TV_ConnStatus;
        TextView m_TV_FWVersion;
        TextView m_TV_BattVolt;
        ProgressBar m_PB;

        /// <summary>
        /// Set by any text change in the password field or by the generate button, and cleared once
        /// the password has been sent to the web service in OnPause or the share handler.
        /// </summary>
        private bool m_FlagPasswordChanged = false;

        /// <summary>
        /// Created in MBLE_DeviceFound, and stopped and disposed both when it is re-created there
        /// and in OnPause, so at most one timer polls the device.
        /// </summary>
        System.Timers.Timer m_BleTimer = null;
        /// <summary>
        /// Counts connected timer ticks between keep-alive requests and is reset to 0 each time a
        /// device is found.
        /// </summary>
        int m_BleKeepAliveCnt = 0;

        /// <summary>
        /// Becomes true once a firmware version without "N/A" arrives, which stops further firmware
        /// requests, and is reset in OnResume so each visit asks again.
        /// </summary>
        bool m_FWVersion = false;

        /// <summary>
        /// Called when activity is first created
        /// </summary>
        /// <param name="savedInstanceState"></param>
        protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            // When GlobalItems.S is null, UtilityClass.StartupPrep is given this activity and
            // OnCreate returns without setting a layout or binding any widget.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }

            // Create your application here
            SetContentView(Resource.Layout.LayoutModuleDetail);

            // Set up global widgets present on all pages
            m_LogoBanner = FindViewById<Views.LogoBannerView>(Resource.Id.logobview);
            m_LogoBanner.ClearButtonLeft();
            m_LogoBanner.ClearButtonRight();

            m_B_MeasureUsingThis = FindViewById<Button>(Resource.Id.B_MeasureUsingThis);
            m_B_MeasureUsingThis.Click += M_B_MeasureUsingThis_Click;
            m_B_Share = FindViewById<Button>(Resource.Id.B_Share);
            m_B_Share.Click += M_B_Share_Click;
            m_B_Remove = FindViewById<Button>(Resource.Id.B_Remove);
            m_B_Remove.Click += M_B_Remove_Click;
            m_IB_GenPassword = FindViewById<ImageButton>(Resource.Id.IB_GenPassword);
            m_IB_GenPassword.Click += M_IB_GenPassword_Click;

            m_ET_Password = FindViewById<EditText>(Resource.Id.ET_Password);
            // Any change to the text marks the password as edited; the server is only updated
            // later, in OnPause or when sharing.
            m_ET_Password.TextChanged += (s, e) => { m_FlagPasswordChanged = true; };
            m_ET_Password.EditorAction += M_ET_Password_EditorAction;

            m_TV_ModName = FindViewById<TextView>(Resource.Id.TV_ModName);
            m_TV_SerialNumber = FindViewById<TextView>(Resource.Id.TV_SerialNumber);
            m_TV_MACAddress = FindViewById<TextView>(Resource.Id.TV_MACAddress);
            m_TV_ConnStatus = FindViewById<TextView>(Resource.Id.TV_ConnStatus);
            m_TV_FWVersion = FindViewById<TextView>(Resource.Id.TV_FWVersion);
            m_TV_BattVolt = FindViewById<TextView>(Resource.Id.TV_BattVolt);
            m_PB = FindViewById<ProgressBar>(Resource.Id.PB_Connecting);
        }

        private void M_ET_Password_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Done or Next commits the text to the model at once and drops focus, but the flag
            // stays set so the server update still happens later.
            if(e.ActionId == Android.Views.InputMethods.ImeAction.Done ||
                e.ActionId == Android.Views.InputMethods.ImeAction.Next)
            {
                GlobalItems.SelectedModule.Password = m_ET_Password.Text;
                m_ET_Password.ClearFocus();
                e.Handled = true;
            }
        }


        /// <summary>
        /// Called when activity resumed
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();


            // With no module selected, the first module in the list is used, and an empty list
            // closes the screen before any widget is filled.
            if (GlobalItems.SelectedModule == null)
            {
                GlobalItems.SelectedModule = GlobalItems.Bravodexs.FirstOrDefault();
                if (GlobalItems.SelectedModule == null)
                {
                    this.Finish();
                    return;
                }
            }


            m_TV_ModName.Text = GlobalItems.SelectedModule.Name;
            m_TV_SerialNumber.Text = GlobalItems.SelectedModule.SerialNumber;
            m_TV_MACAddress.Text = GlobalItems.SelectedModule.MAC;
            m_ET_Password.Text = GlobalItems.SelectedModule.Password;

            // Borrowed modules get a read-only password with the generate button hidden, and
            // OnPause skips saving their password.
            if (GlobalItems.SelectedModule.Borrowed)
            {
                m_IB_GenPassword.Visibility = ViewStates.Invisible;
                m_ET_Password.Enabled = false;
            }

            // Set typefaces and sizes of widgets
            m_TV_ModName.TextSize = 20.0f;
            m_TV_ModName.SetTypeface(GlobalItems.tfAvenirMedium, Android.Graphics.TypefaceStyle.Normal);
            // Uniform auto-sizing lets the text shrink from 24 sp down to 12 sp in 1 sp steps to
            // fit, overriding the fixed size just set.
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_TV_ModName, 12, 24, 1, (int)Android.Util.ComplexUnitType.Sp);

            m_TV_SerialNumber.TextSize = 18.0f;
            m_TV_SerialNumber.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_TV_SerialNumber, 12, 22, 1, (int)Android.Util.ComplexUnitType.Sp);

            m_TV_MACAddress.TextSize = 18.0f;
            m_TV_MACAddress.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_TV_MACAddress, 12, 22, 1, (int)Android.Util.ComplexUnitType.Sp);

            m_TV_BattVolt.TextSize = 16.0f;
            m_TV_BattVolt.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_TV_BattVolt, 12, 20, 1, (int)Android.Util.ComplexUnitType.Sp);

            m_TV_FWVersion.TextSize = 16.0f;
            m_TV_FWVersion.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_TV_FWVersion, 12, 20, 1, (int)Android.Util.ComplexUnitType.Sp);

            m_ET_Password.TextSize = 18.0f;
            m_ET_Password.SetTypeface(GlobalItems.tfAvenirBook, Android.Graphics.TypefaceStyle.Normal);
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_ET_Password, 12, 20, 1, (int)Android.Util.ComplexUnitType.Sp);


            // A single BLE object is shared through GlobalItems; one that already exists is
            // stopped before this screen subscribes and starts its own session.
            if (GlobalItems.mBLE == null)
            {
                GlobalItems.mBLE = new BravodexBluetooth();
            }
            else
            {
                GlobalItems.mBLE.Stop();
            }
            // These four subscriptions are removed in OnPause; without that pairing each resume
            // would add another handler and a paused screen would keep reacting.
            GlobalItems.mBLE.DeviceFound += MBLE_DeviceFound;
            GlobalItems.mBLE.Scanning += MBLE_Scanning;
            GlobalItems.mBLE.BatteryVoltageEvent += MBLE_BatteryVoltageEvent;
            GlobalItems.mBLE.FWVersion += MBLE_FWVersion;
            // The module name is the key BLE searches for, and the same name is passed on every
            // restart below.
            GlobalItems.mBLE.StartBLE(GlobalItems.SelectedModule.Name);

            // The "%1" placeholder in each resource string shows N/A until the first reading
            // replaces it.
            m_TV_BattVolt.Text = this.GetString(Resource.String.str__detailsbattvolt).Replace("%1", "N/A");
            m_TV_FWVersion.Text = this.GetString(Resource.String.str__detailsfirmwareversion).Replace("%1", "N/A");
            m_FWVersion = false;

            m_LogoBanner.RunAnimation(true);
        }

        /// <summary>
        /// Handle MBLE_FWVersion Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MBLE_FWVersion(object sender, string e)
        {
            // A version string containing "N/A" is still stored and shown but leaves m_FWVersion
            // false, so the timer keeps asking for it.
            if (!e.Contains("N/A"))
            {
                m_FWVersion = true;
            }
            GlobalItems.SelectedModule.SetVersion(e);
            // BLE events are not assumed to come on the UI thread, so widget updates are
            // marshalled with RunOnUiThread.
            this.RunOnUiThread(() => { 
                m_TV_FWVersion.Text = this.GetString(Resource.String.str__detailsfirmwareversion).Replace("%1", e); 
            });
        }

        /// <summary>
        /// Handle MBLE_Scanning Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MBLE_Scanning(object sender, bool e)
        {
            // A false value means scanning ended; starting again by name keeps searching until the
            // module is found.
            if (!e)
            {
                GlobalItems.mBLE.StartBLE(GlobalItems.SelectedModule.Name);
            }
        }

        /// <summary>
        /// Handle MBLE_DeviceFound Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MBLE_DeviceFound(object sender, BravodexDeviceInfo e)
        {
            // Launch timer
            if (m_BleTimer != null)
            {
                // A repeated DeviceFound replaces the old timer so two timers never poll at once.
                m_BleTimer.Stop();
                m_BleTimer.Dispose();
            }
            m_BleTimer = new System.Timers.Timer();
            // System.Timers raises Elapsed on a pool thread, which is why the handler touches
            // widgets only through RunOnUiThread.
            m_BleTimer.Interval = 1250;
            m_BleTimer.Elapsed += M_BleTimer_Elapsed;
            m_BleTimer.Start();

            // Set up keep-alive counter
            m_BleKeepAliveCnt = 0;

            // Being found is shown as connected and the connecting spinner is hidden.
            this.RunOnUiThread(() => { m_TV_ConnStatus.Text = this.GetString(Resource.String.str__detailsconnected);
                                       m_PB.Visibility = ViewStates.Invisible;
            });
        }

        /// <summary>
        /// Handle BLE timer elapsed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void M_BleTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // While connected the counter rises each tick; on ticks 1 to 5 nothing extra is sent,
            // tick 6 makes it exceed 5, a keep-alive goes out and it resets to 0, so a keep-alive
            // is sent about every 7.5 s.
            if (GlobalItems.mBLE.IsConnected())
            {
                m_BleKeepAliveCnt++;
                if (m_BleKeepAliveCnt > 5)
                {
                    GlobalItems.mBLE.RequestKeepAlive();
                    m_BleKeepAliveCnt = 0;
                }

                // Battery voltage is requested on every connected tick, while firmware is
                // requested only until a real version has arrived.
                GlobalItems.mBLE.RequestBatteryVoltage();
                if (!m_FWVersion)
                {
                    GlobalItems.mBLE.RequestFirmwareVersion();
                }
            }
            else if (!GlobalItems.mBLE.IsScanning())
            {
                // Not connected and not scanning means the link dropped: show disconnected with
                // the spinner and restart the search; the timer keeps running and checks again
                // next tick.
                this.RunOnUiThread(() => { 
                    m_TV_ConnStatus.Text = this.GetString(Resource.String.str__detailsdisconnected);
                    m_PB.Visibility = ViewStates.Visible;
                });
                GlobalItems.mBLE.StartBLE(GlobalItems.SelectedModule.Name);
            }
        }

        /// <summary>
        /// Handle Battery Voltage Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MBLE_BatteryVoltageEvent(object sender, double e)
        {
            // "N2" gives two decimals, so 3.7 is shown as "3.70 V"; the decimal separator follows
            // the current culture.
            this.RunOnUiThread(() => { m_TV_BattVolt.Text = this.GetString(Resource.String.str__detailsbattvolt).Replace("%1", e.ToString("N2") + " V"); });
        }

        /// <summary>
        /// Called when activity paused
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            // The timer is stopped before the handlers are removed so no further ticks poll the
            // device after the screen is paused.
            if (m_BleTimer != null)
            {
                m_BleTimer.Stop();
                m_BleTimer.Dispose();
                m_BleTimer = null;
            }

            GlobalItems.mBLE.DeviceFound -= MBLE_DeviceFound;
            GlobalItems.mBLE.Scanning -= MBLE_Scanning;
            GlobalItems.mBLE.BatteryVoltageEvent -= MBLE_BatteryVoltageEvent;
            GlobalItems.mBLE.FWVersion -= MBLE_FWVersion;

            // The password goes to the web service on a background task whose result is not
            // checked, while the local module list is exported right away.
            if(m_FlagPasswordChanged && !GlobalItems.SelectedModule.Borrowed)
            {
                // Save new password
                GlobalItems.SelectedModule.Password = m_ET_Password.Text;
                m_FlagPasswordChanged = false;
                System.Threading.Tasks.Task SysTask = new System.Threading.Tasks.Task(() => {
                    PhoneAppWebService.PhoneAppWebService webService = new PhoneAppWebService.PhoneAppWebService();
                    webService.ResetModulePassword((int)GlobalItems.S.UserID_DB, GlobalItems.SelectedModule.SerialNumber, GlobalItems.SelectedModule.Password);
                    
                });
                SysTask.Start();

                GlobalItems.Bravodexs.Export();
            }

            // BLE is stopped here only if it is scanning.
            if(GlobalItems.mBLE.IsScanning())
            {
                GlobalItems.mBLE.Stop();
            }
        }

        private void M_IB_GenPassword_Click(object sender, EventArgs e)
        {
            // An 8-character generated password is written to the model and the field, and the
            // flag is set so OnPause or sharing also sends it to the server.
            GlobalItems.SelectedModule.Password = UtilityClass.GeneratePassword(8);
            m_ET_Password.Text = GlobalItems.SelectedModule.Password;
            m_FlagPasswordChanged = true;
        }

        private void M_B_Remove_Click(object sender, EventArgs e)
        {
            // Prepare a confirmation dialog
            Android.Support.V7.App.AlertDialog.Builder DlgBuilder = new Android.Support.V7.App.AlertDialog.Builder(this);
            DlgBuilder.SetMessage(this.GetString(Resource.String.str__removemoduleqmsg));
            // The removal runs on Task.Run because it makes a web call; an owned module is
            // deregistered on the server first, while a borrowed one is only removed from the
            // local list.
            DlgBuilder.SetPositiveButton(this.GetString(Resource.String.str__quitconfirm), (s, _e) => {
                System.Threading.Tasks.Task.Run(() => {
                if (!GlobalItems.SelectedModule.Borrowed)
                {
                    Newtonsoft.Json.Linq.JObject jResp = new PhoneAppWebService.PhoneAppWebService().DeRegisterModuleForUser(
                        (int)GlobalItems.S.UserID_DB,
                        GlobalItems.SelectedModule.SerialNumber);

                    // Only a non-null response whose status equals 1 removes the module and stops
                    // BLE; otherwise the module stays in the list, yet the code below still
                    // exports and leaves this screen.
                    if (jResp != null && jResp["status"].ToObject<int>() == 1)
                    {
                        GlobalItems.Bravodexs.Remove(GlobalItems.SelectedModule);
                        GlobalItems.mBLE.Stop();
                    }
                }
                else
                {
                    GlobalItems.Bravodexs.Remove(GlobalItems.SelectedModule);
                }

                // Export and navigation return to the UI thread: with modules left the module list
                // is opened, otherwise the measure-using screen, both with ClearTop so this screen
                // is not returned to.
                this.RunOnUiThread(() => {
                GlobalItems.Bravodexs.Export();

                if (GlobalItems.Bravodexs.Count > 0)
                {
                    Intent SysIntent;
                    this.Finish();

                    // Launch module list activity
                    SysIntent = new Intent(this, typeof(ActivityModuleList));
                    SysIntent.AddFlags(Android.Content.ActivityFlags.ClearTop);
                    this.StartActivity(SysIntent);
                }
                else
                {
                    Intent SysIntent;
                    this.Finish();

                    // Launch measure-using activity
                    SysIntent = new Intent(this, typeof(ActivityMeasureUsing));
                    SysIntent.AddFlags(Android.Content.ActivityFlags.ClearTop);
                    this.StartActivity(SysIntent);
                }

                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                });
                });
            });
            // Cancelling only dismisses the dialog.
            DlgBuilder.SetNegativeButton(this.GetString(Resource.String.str__quitcancel), (s, _e) => { return; });
            DlgBuilder.Create().Show();
        }

        private void M_B_Share_Click(object sender, EventArgs e)
        {
            // Save new password
            if(m_FlagPasswordChanged)
            {
                // An edited password is pushed to the server before sharing so the shared text
                // matches what the server holds; the result of that call is not checked.
                GlobalItems.SelectedModule.Password = m_ET_Password.Text;
                m_FlagPasswordChanged = false;
                System.Threading.Tasks.Task SysTask = new System.Threading.Tasks.Task(() => {
                    PhoneAppWebService.PhoneAppWebService webService = new PhoneAppWebService.PhoneAppWebService();
                    webService.ResetModulePassword((int)GlobalItems.S.UserID_DB, GlobalItems.SelectedModule.SerialNumber, GlobalItems.SelectedModule.Password);
                });
                SysTask.Start();
            }

            // The body lists the name, serial number and password on separate CRLF-terminated
            // lines, followed by a blank line and the support text.
            string strMessage = this.GetString(Resource.String.str__sharemodulemessage) + ":\r\n";
            strMessage += "\r\n" + this.GetString(Resource.String.str__detailsname) + " " + GlobalItems.SelectedModule.Name + "\r\n";
            strMessage += this.GetString(Resource.String.str__detailsserialnumber) + ": " + GlobalItems.SelectedModule.SerialNumber + "\r\n";
            strMessage += this.GetString(Resource.String.str__detailspassword) + ": " + GlobalItems.SelectedModule.Password + "\r\n";
            strMessage += "\r\n";
            strMessage += this.GetString(Resource.String.str__optionsaboutsupportqa);
            string strSubject = this.GetString(Resource.String.str__sharemodulemessage);
            var SysEmailIntent = new Intent(Intent.ActionSend);
            SysEmailIntent.SetType("text/plain");
            SysEmailIntent.PutExtra(Intent.ExtraSubject, strSubject);
            SysEmailIntent.PutExtra(Intent.ExtraText, strMessage);
            // A chooser lets the user pick any app that accepts a plain-text send, and it is
            // started only when the chooser intent is non-null.
            Intent SysIntent = Intent.CreateChooser(SysEmailIntent, this.GetString(Resource.String.str__optionspolicyviabrowser));
            if (SysIntent != null)
            {
                this.StartActivity(SysIntent);
            }
        }

        private void M_B_MeasureUsingThis_Click(object sender, EventArgs e)
        {
            // Choosing this module saves the settings to measure over BLE rather than the phone,
            // naming this device.
            GlobalItems.S.FlagUseBLE = true;
            GlobalItems.S.FlagUsePhone = false;
            GlobalItems.S.BleDeviceName = GlobalItems.SelectedModule.Name;
            GlobalItems.S.Save();

            Intent SysIntent;

            // Users flagged as first-time always go to UniversalBravodexActivity, whatever the
            // stored return target is.
            if(GlobalItems.S.FlagFirstTime)
            {
                SysIntent = new Intent(this, typeof(UniversalBravodexActivity));
                SysIntent.AddFlags(Android.Content.ActivityFlags.ClearTop);
                this.StartActivity(SysIntent);
                return;
            }

            // The return target comes from GlobalItems.eMeasureUsingReturnTo; an unknown value
            // falls to Settings, and FirstTime also opens UniversalBravodexActivity.
            switch (GlobalItems.eMeasureUsingReturnTo)
            {
                case GlobalItems.MeasureUsingReturnTo.Main:
                    SysIntent = new Intent(this, typeof(MainActivity));
                    break;
                case GlobalItems.MeasureUsingReturnTo.Universal:
                    SysIntent = new Intent(this, typeof(UniversalBravodexActivity));
                    break;
                case GlobalItems.MeasureUsingReturnTo.TutMenu:
                    SysIntent = new Intent(this, typeof(TutMenuActivity));
                    break;
                case GlobalItems.MeasureUsingReturnTo.DrawMeasurement:
                    SysIntent = new Intent(this, typeof(ActivityDrawMeasurement));
                    break;
                default:
                case GlobalItems.MeasureUsingReturnTo.Settings:
                    SysIntent = new Intent(this, typeof(ActivitySettingsMain));
                    break;
                case GlobalItems.MeasureUsingReturnTo.FirstTime:
                    SysIntent = new Intent(this, typeof(UniversalBravodexActivity));
                    break;
            }

            // ClearTop makes the target reuse its existing instance on the back stack, dropping
            // the screens above it, this one included.
            SysIntent.AddFlags(Android.Content.ActivityFlags.ClearTop);
            this.StartActivity(SysIntent);
        }
    }
}
