/*
 * Lists Bravodex Bluetooth LE devices reported by the shared scanner in GlobalItems.mBLE and lets
 * the user pick one to pair. OnResume creates or reuses that scanner, hooks its events, prepares
 * it, starts a 333 ms timer and loops a video. OnPause stops the scanner, unhooks the events and
 * clears the shared reference, so each resume must be matched by a pause. Found devices are merged
 * into the devices list on the UI thread. Changed rows are queued in mListUpdates and redrawn by
 * the timer, which also starts new scans when the scanner goes quiet. Picking a device saves it in
 * GlobalItems.S and opens the verify screen.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Bluetooth;
using Android.Support.V7.App;
using System.Timers;
using Bravodex.Views;
using Android.Text;
using Android.Graphics;
using Android.Support.V4.Widget;
using Android.Media;
using Bravodex.Classes;
using Android.Net;
using Android.Content;
using Android.Util;
using System.Threading.Tasks;
using System.IO;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Java.Util.Concurrent;
using Android.Provider;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Java.IO;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Bravodex.Activities
{

    /// <summary>
    /// NoHistory drops this activity from the back stack once the user leaves it, so going on to
    /// the verify screen leaves it for good. The intent filter also lets it be started by the
    /// com.Bravodex.Bravodex.Pair action.
    /// </summary>
    [Activity(Label="Pair Bravodex", NoHistory=true, ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait)]
    [IntentFilter(new[] { "com.Bravodex.Bravodex.Pair" }, Categories = new[] { Intent.CategoryDefault })]
    public class ActivityPairBravodex : AppCompatActivity, MediaPlayer.IOnCompletionListener
    {
        LogoBannerView _logoBanner;
        Button m_ButtonNext, m_ButtonUsePhone, m_B_Video;
        TextView m_TV_SelectedDevice;
        VideoView _videoView;
        RecyclerView recyclerView;
        RecyclerView.LayoutManager layoutManager;
        BravodexDeviceAdapter adapter;
        // The same list instance the adapter holds. OnStart builds it again and OnStop empties it.
        List<BravodexDeviceInfo> devices;
        // Row indexes whose signal level changed. MBLE_DeviceFound fills it on the UI thread and
        // the timer redraws and clears those rows.
        List<int> mListUpdates = new List<int>();
        // Timer ticks left before the next scan check. Every scanner event resets it to
        // BLE_COUNTDOWN.
        int bleCountDown = BLE_COUNTDOWN;
        Timer rssiUpdateTimer;

        // 31 ticks of 333 ms is about 10.3 seconds without scanner events before a check.
        const int BLE_COUNTDOWN = 31;
        // Kept so DoHelp can close the help dialog once an option is chosen.
        AlertDialog m_HelpDialog;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            //Prevent null value if activity "killed" in background
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }

            SetContentView(Resource.Layout.ActivityPairBravodexBLE);

            _logoBanner = FindViewById<LogoBannerView>(Resource.Id.activity_logobanner);
            _logoBanner.ClearButtonRight();
            // The left banner button opens a help dialog with its first option hidden. The second
            // option sends a support email through DoHelp(1) and the third opens the help page
            // through DoHelp(2).
            _logoBanner.LogoBannerButtonLeft += delegate
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                View view = LayoutInflater.Inflate(Resource.Layout.ConfirmHelpDialog, null);
                alert.SetView(view);
                RadioButton rbHelp1 = view.FindViewById<RadioButton>(Resource.Id.rbHelp1);
                rbHelp1.Visibility = ViewStates.Gone;
                RadioButton rbHelp2 = view.FindViewById<RadioButton>(Resource.Id.rbHelp2);
                rbHelp2.Checked = false;
                rbHelp2.Click += delegate 
                {
                    DoHelp(1);
                };
                RadioButton rbHelp3 = view.FindViewById<RadioButton>(Resource.Id.rbHelp3);
                rbHelp3.Checked = false;
                rbHelp3.Click += delegate            
                {
                    DoHelp(2);
                };         

                // The cancel handler is empty, so the button only dismisses the dialog.
                alert.SetNegativeButton(Resource.String.cancel, (s, ea) =>
                {
                });
                               
                m_HelpDialog = alert.Create();
                m_HelpDialog.Show();
            };

            TextView tvLine1 = FindViewById<TextView>(Resource.Id.tv_line1);
            tvLine1.SetTypeface(GlobalItems.tfAvenirBlack, TypefaceStyle.Normal);
            tvLine1.SetTextSize(ComplexUnitType.Sp, 24);

            TextView line2 = FindViewById<TextView>(Resource.Id.tv_line2);
            line2.SetTypeface(GlobalItems.tfAvenirMedium, TypefaceStyle.Normal);
            line2.SetTextSize(ComplexUnitType.Sp, 22);

            m_ButtonNext = FindViewById<Button>(Resource.Id.btn_next);
            m_ButtonNext.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.next), false);
            m_ButtonNext.SetTypeface(GlobalItems.tfAvenirBook, TypefaceStyle.Normal);
            m_ButtonNext.SetTextSize(ComplexUnitType.Sp, 18);
            m_ButtonNext.Click += ButNext_Click;

            m_ButtonUsePhone = FindViewById<Button>(Resource.Id.btn_useBravodex);
            m_ButtonUsePhone.Visibility = ViewStates.Invisible;

            _videoView = FindViewById<VideoView>(Resource.Id.videoView1);

            m_B_Video = FindViewById<Button>(Resource.Id.b_part_bt_instructions);
            m_B_Video.SetTypeface(GlobalItems.tfAvenirBook, TypefaceStyle.Normal);
            m_B_Video.SetTextSize(ComplexUnitType.Sp, 18);
            m_B_Video.Click += M_B_Video_Click;

            m_TV_SelectedDevice = FindViewById<TextView>(Resource.Id.tv_selectedDevice);

            // The second line auto-sizes from 14 to 22 sp in 1 sp steps and the video button from
            // 10 to 20 sp, so longer text shrinks to fit.
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(line2, 14, 22, 1, (int)ComplexUnitType.Sp);
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(m_B_Video, 10, 20, 1, (int)ComplexUnitType.Sp);

            // Next shows only when a usable device name is saved. An empty name hides it, and so
            // does any name containing "none" in any letter case. For example "None" hides the
            // button, while "Bravodex-12" shows it and fills the selected-device label.
            if (String.IsNullOrEmpty(GlobalItems.S.BleDeviceName))
            {
                m_ButtonNext.Visibility = ViewStates.Invisible;
            }
            else
            {
                if (GlobalItems.S.BleDeviceName.Contains("none", StringComparison.OrdinalIgnoreCase))
                {
                    m_ButtonNext.Visibility = ViewStates.Invisible;
                }
                else
                {
                    m_ButtonNext.Visibility = ViewStates.Visible;
                    m_TV_SelectedDevice.Text = GetString(Resource.String.selected_device) + " " + GlobalItems.S.BleDeviceName;
                }
            }

            recyclerView = FindViewById<RecyclerView>(Resource.Id.deviceRecyclerView);
            layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            recyclerView.SetLayoutManager(layoutManager);

            // Keeps the screen awake while this window is visible.
            Window.SetFlags(Android.Views.WindowManagerFlags.KeepScreenOn, Android.Views.WindowManagerFlags.KeepScreenOn);
        }

        private void M_B_Video_Click(object sender, EventArgs e)
        {
        }

        protected override void OnStart()
        {
            base.OnStart();

            // The saved device is put in the list as the first row only if its name starts with
            // "Bravodex" (case-sensitive). Its MAC and signal level are filled in later, when the
            // scanner reports the same name.
            devices = new List<BravodexDeviceInfo>();

            if (GlobalItems.S.BleDeviceName.StartsWith("Bravodex"))
            {
                devices.Add(new BravodexDeviceInfo { DeviceName = GlobalItems.S.BleDeviceName });
            }

            // A new adapter is made on each start and bound to the new list instance.
            adapter = new BravodexDeviceAdapter(this, devices);
            adapter.ItemClick += Adapter_ItemClick;
            recyclerView.SetAdapter(adapter);
        }

        protected override void OnStop()
        {
            base.OnStop();
            // The count is taken before Clear because the removal notice needs the size of the
            // removed range.
            int devicesCount = devices.Count;
            devices.Clear();
            adapter.NotifyItemRangeRemoved(0, devicesCount);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // OnPause sets the shared scanner to null, so normally a new one is created here. The
            // else branch hooks into an instance that another screen has already created.
            if (GlobalItems.mBLE == null)
            {
                GlobalItems.mBLE = new BravodexBluetooth();
                GlobalItems.mBLE.DeviceFound += MBLE_DeviceFound;
                GlobalItems.mBLE.Scanning += MBLE_Scanning;
                GlobalItems.mBLE.Error += MBLE_Error;
            }
            else
            {
                GlobalItems.mBLE.DeviceFound += MBLE_DeviceFound;
                GlobalItems.mBLE.Scanning += MBLE_Scanning;
                GlobalItems.mBLE.Error += MBLE_Error;
            }

            // The scanner is prepared before the timer below can start scans.
            GlobalItems.mBLE.PrepBLE();

            rssiUpdateTimer = new Timer();
            // 333 ms gives about three ticks a second. Each tick serves both the row redraws and
            // the scan countdown.
            rssiUpdateTimer.Interval = 333;
            rssiUpdateTimer.Elapsed += RssiUpdateTimer_Elapsed;
            rssiUpdateTimer.Start();

            // Starting the countdown at 2 makes the first scan check run on the second tick, about
            // 666 ms after resume, instead of after the full 31 ticks.
            bleCountDown = 2;

            _logoBanner.RunAnimation(true);

            // This activity receives the completion callback, and OnCompletion restarts playback,
            // so the video loops.
            _videoView.SetOnCompletionListener(this);
            _videoView.SetVideoURI(Android.Net.Uri.Parse("android.resource://" + this.PackageName + "/" + Resource.Raw.part_platform.ToString()));
            _videoView.Start();
        }

        private void MBLE_Error(object sender, BravodexBluetooth.BravodexBluetoothError e)
        {
            // The cancel sound and the long toast are both posted to the UI thread.
            RunOnUiThread(() =>
            {
                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                Toast.MakeText(this, "Bluetooth Error. Contact Support.", ToastLength.Long).Show();
            });

        }

        protected override void OnPause()
        {
            base.OnPause();

            // The timer is stopped, unhooked and disposed, so no tick uses the scanner after it is
            // cleared below. OnResume makes a new timer.
            rssiUpdateTimer.Stop();
            rssiUpdateTimer.Elapsed -= RssiUpdateTimer_Elapsed;
            rssiUpdateTimer.Dispose();
            rssiUpdateTimer = null;

            // The events are unhooked before the shared reference is cleared, so the stopped
            // scanner keeps no handlers from this activity.
            GlobalItems.mBLE.Stop();
            GlobalItems.mBLE.DeviceFound -= MBLE_DeviceFound;
            GlobalItems.mBLE.Scanning -= MBLE_Scanning;
            GlobalItems.mBLE.Error -= MBLE_Error;
            GlobalItems.mBLE = null;
        }

        public void OnCompletion(MediaPlayer mp)
        {
            // Rewinds to the start and plays again, which makes the video loop.
            _videoView.SeekTo(0);
            _videoView.Start();
        }

        // Called from the scanner; the list is read and changed on the UI thread, where the adapter
        // reads it. Devices are matched by name, so a device reporting an already listed name
        // updates that row (including its MAC) instead of adding a new one.
        private void MBLE_DeviceFound(object sender, BravodexDeviceInfo e)
        {
            RunOnUiThread(() =>
            {
                bool bFoundDevice = false;
                for (int i = 0; i < devices.Count; i++)
                {
                    var mdi = devices[i];
                    if (mdi.DeviceName.CompareTo(e.DeviceName) == 0)
                    {
                        mdi.DeviceMAC = e.DeviceMAC;
                        // A row index is queued for the timer only when UpdateSignalLevel returns
                        // true. Other reports update the MAC without a redraw.
                        if (mdi.UpdateSignalLevel(e.RSSI))
                        {
                            mListUpdates.Add(i);
                        }

                        bFoundDevice = true;
                        break;
                    }
                }

                // Reports with no name are dropped. A new device gets its level set from its own
                // RSSI, is appended, and is announced as inserted at the last position.
                if (!bFoundDevice && !String.IsNullOrEmpty(e.DeviceName))
                {
                    e.UpdateSignalLevel(e.RSSI);
                    devices.Add(e);
                    adapter.NotifyItemInserted(devices.Count - 1);
                }

                // Any device report resets the countdown, so no extra scan is forced while devices
                // keep arriving.
                bleCountDown = BLE_COUNTDOWN;
            });
        }

        private void MBLE_Scanning(object sender, bool e)
        {
            // False means a scan ended, so another scan starts at once with argument 10 and
            // scanning keeps repeating while the screen is up.
            if (e == false)
            {
                GlobalItems.mBLE.StartBLE_FindDevices(10);
            }

            // The countdown is reset for both values.
            bleCountDown = BLE_COUNTDOWN;
        }


        // System.Timers.Timer raises Elapsed on a thread-pool thread, so every adapter call here
        // is posted to the UI thread.
        private void RssiUpdateTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Queued rows are redrawn in one batch per tick, then the queue is cleared. An index
            // queued twice is notified twice.
            if (mListUpdates.Count > 0)
            {
                RunOnUiThread(() =>
                {
                    foreach (var pos in mListUpdates)
                    {
                        adapter.NotifyItemChanged(pos);
                    }

                    mListUpdates.Clear();
                });

            }

            // Counts down one per tick. It reaches zero after 31 quiet ticks, or on the second
            // tick after resume.
            if (--bleCountDown == 0)
            {
                bleCountDown = BLE_COUNTDOWN;
                try
                {
                    // If Bluetooth is off, the system enable request opens. The countdown is
                    // already reset, so the request repeats about every 10 seconds while Bluetooth
                    // stays off.
                    if (GlobalItems.mBLE.IsBluetoothEnabled() != true)
                    {
                        RunOnUiThread(() =>
                        {
                            Intent enableBtIntent = new Intent(Android.Bluetooth.BluetoothAdapter.ActionRequestEnable);
                            StartActivity(enableBtIntent);
                        });
                      
                    }
                    else
                    {
                        // If Bluetooth is on, a new scan starts with argument 10.
                        GlobalItems.mBLE.StartBLE_FindDevices(10);
                        bleCountDown = BLE_COUNTDOWN;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged through analytics instead of thrown, so the timer
                    // keeps ticking.
                    BravodexAnalytics.HandleException("ActivityPairBravodex", "RssiUpdateTimer_Elapsed()", ex, null);
                }
            }
        }

        // e is the tapped row position. The name is saved and the BLE flag set, then the label and
        // Next button are updated. Settings are saved before the verify screen opens.
        private void Adapter_ItemClick(object sender, int e)
        {
            GlobalItems.S.BleDeviceName = devices[e].DeviceName;

            GlobalItems.S.FlagUseBLE = true;

            m_TV_SelectedDevice.Text = GetString(Resource.String.selected_device) + " " + GlobalItems.S.BleDeviceName;
            m_ButtonNext.Visibility = ViewStates.Visible;

            GlobalItems.S.Save();

            StartActivity(typeof(ActivityVerifyBravodex));
        }

        private void ButNext_Click(object sender, EventArgs e)
        {
            // Continues with the device name already stored in GlobalItems.S, after saving
            // settings.
            GlobalItems.S.Save();
            StartActivity(typeof(ActivityVerifyBravodex));
        }

        // Option 1 emails support and option 2 opens the help URL from resources. Any other value
        // only closes the dialog.
        public void DoHelp(int option)
        {
            if (option == 1)
            {
                DoEmailSupport();
            }
            else if (option == 2)
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(GetString(Resource.String.bravodexhelpurl));
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }
            
            // If no dialog is stored, m_HelpDialog is null and the exception goes to analytics
            // instead of crashing the activity.
            try
            {
                m_HelpDialog.Cancel();
                m_HelpDialog = null;
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException("ActivityPairBravodex", "DoHelp", ex, null);
            }
        }

        private void DoEmailSupport()
        {
            // The toast stays up while the files are prepared and is cancelled just before the
            // chooser appears.
            Toast toast =  Toast.MakeText(this, Resource.String.preparingfiles, ToastLength.Long);
            toast.Show();
            // The attachment is looked up in a bravodex folder at the root of external storage.
            string dirName = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/" + "bravodex";
            // The task is created cold and runs only at t.Start, off the UI thread.
            Task t = new Task(() =>
            {
                // The current settings text from GlobalItems.ToString(true) is written under
                // MeasureSettingsFileName before the attachment lookup.
                UtilityClass.SaveData(GlobalItems.ToString(true), UtilityClass.MeasureSettingsFileName, this);

                // ActionSendMultiple with the message/rfc822 type carries a list of attachments
                // and offers mail apps in the chooser.
                Intent email = new Intent(Intent.ActionSendMultiple);
                email.PutExtra(Intent.ExtraEmail, new String[] { GetString(Resource.String.inquiry_email_address) });
                String subject = GetString(Resource.String.inquiry_subject);
                email.PutExtra(Intent.ExtraSubject, subject);
                String message = GetString(Resource.String.userid) + ": " + GlobalItems.S.UserID + "\r\n\r\n";
                message += GetString(Resource.String.inquiry_message) + "\r\n\r\n";
                email.PutExtra(Intent.ExtraText, message);
                email.SetType("message/rfc822");

                List<IParcelable> uris = new List<IParcelable>();

                // The settings file is attached only if it exists. It is shared as a content URI
                // from the FileProvider with authority PackageName + ".fileprovider", and
                // GrantReadUriPermission lets the receiving app read it.
                var f = new Java.IO.File(System.IO.Path.Combine(dirName, UtilityClass.MeasureSettingsFileName));
                if (f.Exists())
                {
                    f.SetReadable(true, true);
                    Android.Net.Uri uri = FileProvider.GetUriForFile(this, PackageName + ".fileprovider", f);
                    uris.Add(uri);
                }

                email.PutParcelableArrayListExtra(Intent.ExtraStream, uris);
                email.SetFlags(ActivityFlags.GrantReadUriPermission);

                // The chooser must be started on the UI thread, so it is posted there after the
                // toast is cancelled.
                RunOnUiThread(() => 
                {
                    toast.Cancel();
                    StartActivity(Intent.CreateChooser(email, GetString(Resource.String.send_email_message)));
                });
            });

            t.Start();
        }
    }
}
