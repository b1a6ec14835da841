/*
 * Builds a support e-mail with selected diagnostic files attached. OnCreate first rewrites the
 * settings dump file from GlobalItems.ToString(true). The send button goes through
 * WaitOnGeneratingDebugData, which sends at once when both debug-file ready flags are set;
 * otherwise it shows a wait dialog and polls the flags on a timer before calling SendSupportEmail.
 * SendSupportEmail turns each checked, existing file into a FileProvider content URI and hands the
 * message to a chooser.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Support.V7.App;
using System.Timers;
using Java.IO;
using Bravodex.Classes;
using System.Collections.Generic;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Bravodex.Activities
{
    /// <summary>
    /// NoHistory finishes the activity once the user leaves it, for example for the mail chooser,
    /// so it is not on the back stack afterwards.
    /// </summary>
    [Activity( Label = "SendDataMenuActivity",
               NoHistory = true,
               ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait )]
    public class SendDataMenuActivity : AppCompatActivity
    {
        /// <summary>
        /// Each checkbox decides whether its file group is attached.
        /// </summary>
        private CheckBox _cbMeasurement = null;
        private CheckBox _cbCalibration = null;
        private CheckBox _cbSettings = null;

        /// <summary>
        /// Shared by the reset-button handler and the timer callback; whichever one closes the
        /// dialog first sets this to null so the other skips it.
        /// </summary>
        private AlertDialog mBusyDialog = null;

        protected override void OnCreate( Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );

            // On this path the method returns before any layout is set, so the checkbox fields
            // stay null.
            if( GlobalItems.S == null ) // recover, in case app/device put in background
            {
                UtilityClass.StartupPrep( this );
                return;
            }

            SetContentView( Resource.Layout.Menu_SendData );
            UtilityClass.AddNavBar( this, GetString( Resource.String.menu_send_data_header ), true );

            _cbMeasurement = FindViewById<CheckBox>( Resource.Id.CBSendDataMeasurement );
            _cbCalibration = FindViewById<CheckBox>( Resource.Id.CBSendDataCalibration );
            _cbSettings = FindViewById<CheckBox>( Resource.Id.CBSendDataSettings );

            Button bSendEmail = FindViewById<Button>( Resource.Id.BSendEmail );

            bSendEmail.Click += ( s, e ) =>
            {
                WaitOnGeneratingDebugData();
            };

            Button bCheckForUpdate = FindViewById<Button>( Resource.Id.BCheckForUpdate );
            bCheckForUpdate.Click += ( s, e ) =>
            {
                // Opens the URL from the string resource in any app that handles ACTION_VIEW.
                var uri = Android.Net.Uri.Parse( GetString( Resource.String.Bravodex_Governor_Use_url ) );
                var intent = new Intent( Intent.ActionView, uri );
                StartActivity( intent );
            };

            // NOW is the time to create the settings debug save file...from fresh
            UtilityClass.SaveData( GlobalItems.ToString( true ), UtilityClass.MeasureSettingsFileName, this );
        }

        /// <summary>
        /// Sends right away when both flags are already set; otherwise it defers sending to the
        /// polling timer below.
        /// </summary>
        private void WaitOnGeneratingDebugData()
        {
            if( !GlobalItems.FlagDebugDataFileReady || !GlobalItems.FlagDebugSettingsFileReady )
            {
                AlertDialog.Builder builder = new AlertDialog.Builder( this );
                var inflater = this.LayoutInflater;
                View dialoglayout = inflater.Inflate( Resource.Layout.Wait_Dialog, null );
                builder.SetView( dialoglayout );
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so all dialog and
                // intent work goes through RunOnUiThread.
                Timer timer = new Timer();
                // Stops polling, closes the dialog and finishes the activity without sending.
                builder.SetNegativeButton( Resource.String.button_reset, ( s, ea ) =>
                {
                    timer?.Stop();
                    mBusyDialog.Cancel();
                    mBusyDialog = null;
                    Finish();
                } );
                mBusyDialog = builder.Create();
                mBusyDialog.Show();

                int timeout = 120; // 30 seconds...
                // 120 ticks at 250 ms give the 30 s limit.
                timer.Interval = 250;
                timer.Elapsed += ( s, e ) =>
                {
                    // On timeout the e-mail is still sent, with whichever files exist at that
                    // moment.
                    if( --timeout <= 0 || ( GlobalItems.FlagDebugDataFileReady && GlobalItems.FlagDebugSettingsFileReady ) )
                    {
                        timer.Stop();
                        // Once timer is null, the reset handler's timer?.Stop() does nothing.
                        timer = null;
                        RunOnUiThread( () =>
                       {
                           // If the activity is already closing, for example after reset, the
                           // deferred send is dropped.
                           if( IsFinishing )
                           {
                               return;
                           }

                           if( mBusyDialog != null )
                           {
                               mBusyDialog.Cancel();
                               mBusyDialog = null;
                           }

                           SendSupportEmail();
                       } );
                    }
                };
                timer.Start();
            }
            else
            {
                SendSupportEmail();
            }
        }

        /// <summary>
        /// Recipient, subject and body text come from string resources, and the body adds
        /// GlobalItems.S.UserID.
        /// </summary>
        private void SendSupportEmail()
        {
            Intent emailIntent = new Intent( Intent.ActionSendMultiple );

            emailIntent.PutExtra( Intent.ExtraEmail, new string[] { GetString( Resource.String.support_email ) } );
            string subject = GetString( Resource.String.support_subject );

            emailIntent.PutExtra( Intent.ExtraSubject, subject );

            string body = GetString( Resource.String.support_user ) + ": " + GlobalItems.S.UserID + "\r\n\r\n";
            body += GetString( Resource.String.support_body ) + "\r\n\r\n";

            emailIntent.PutExtra( Intent.ExtraText, body );
            // The message/rfc822 type limits the chooser to mail-capable apps.
            emailIntent.SetType( "message/rfc822" );

            List<IParcelable> attachments = new List<IParcelable>();

            // Files are looked up in the "bravodex" folder on external storage. The 3D export is
            // the exception: it uses the full path kept in GlobalItems.
            string root = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
            string folder = root + "/bravodex";

            if( _cbMeasurement.Checked )
            {
                // Missing files are skipped silently; if nothing is found, the mail goes out with
                // an empty attachment list.
                File data = new File( System.IO.Path.Combine( folder, UtilityClass.MeasureDataFileName ) );
                if( data.Exists() )
                {
                    // Makes the file readable, with the permission limited to its owner.
                    data.SetReadable( true, true );
                    // GetUriForFile throws unless a FileProvider is declared with this authority
                    // and covers the file's path.
                    var fileUri = Android.Support.V4.Content.FileProvider.GetUriForFile( this, PackageName + ".fileprovider", data );
                    attachments.Add( fileUri );
                }

                // The 3D export uses its full stored path and belongs to the measurement checkbox.
                if( !string.IsNullOrEmpty( GlobalItems.FilenameExport3D ) )
                {
                    File data3D = new File( GlobalItems.FilenameExport3D );

                    if( data3D.Exists() )
                    {
                        data3D.SetReadable( true, true );
                        var fileUri = Android.Support.V4.Content.FileProvider.GetUriForFile( this, PackageName + ".fileprovider", data3D );
                        attachments.Add( fileUri );
                    }
                }
            }

            if( _cbCalibration.Checked )
            {
                File cal = new File( System.IO.Path.Combine( folder, UtilityClass.MeasureCalFileName ) );
                if( cal.Exists() )
                {
                    cal.SetReadable( true, true );
                    var fileUri = Android.Support.V4.Content.FileProvider.GetUriForFile( this, PackageName + ".fileprovider", cal );
                    attachments.Add( fileUri );
                }
            }

            if( _cbSettings.Checked )
            {
                File settings = new File( System.IO.Path.Combine( folder, UtilityClass.MeasureSettingsFileName ) );
                if( settings.Exists() )
                {
                    settings.SetReadable( true, true );
                    var fileUri = Android.Support.V4.Content.FileProvider.GetUriForFile( this, PackageName + ".fileprovider", settings );
                    attachments.Add( fileUri );
                }
            }

            emailIntent.PutParcelableArrayListExtra( Intent.ExtraStream, attachments );
            // needed to read file when opening the app afterwards (taken from exceptions):
            emailIntent.SetFlags( ActivityFlags.GrantReadUriPermission );

            this.StartActivity( Intent.CreateChooser( emailIntent, GetString( Resource.String.support_select ) ) );
        }

        /// <summary>
        /// The home/up item closes the screen; any other item returns false and is left unhandled
        /// here.
        /// </summary>
        public override bool OnOptionsItemSelected( IMenuItem item )
        {
            bool retval = false;

            if( item.ItemId == Android.Resource.Id.Home )
            {
                this.Finish();

                retval = true;
            }

            return retval;
        }   // end-method: OnOptionsItemSelected
    }
} // end-namespace: Bravodex.Activities
