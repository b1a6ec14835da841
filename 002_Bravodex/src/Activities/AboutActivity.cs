using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;

using Bravodex.Classes;

namespace Bravodex.Activities
{
    /// <summary>
    /// The app's version, the user's id on the measuring service, and the privacy policy.
    /// </summary>
    [Activity(Label = "AboutActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AboutActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Without GlobalItems.S nothing can be shown, so StartupPrep runs and the view is
            // never set.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.AboutActivity);

            // "%1" in the resource string is replaced by the package's version name.
            FindViewById<TextView>(Resource.Id.textVersion).Text = GetString(Resource.String.About_Version).Replace("%1", PackageManager.GetPackageInfo(PackageName, 0).VersionName);
            // UserID_DB is 0 until the user logs in, which is the value the measure-using screen
            // checks for.
            FindViewById<TextView>(Resource.Id.textUserId).Text = GetString(Resource.String.userid) + ": " + GlobalItems.S.UserID_DB;
            FindViewById<Button>(Resource.Id.buttonPrivacy).Click += ButPrivacy_Click;
        }

        private void ButPrivacy_Click(object sender, EventArgs e)
        {
            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(GetString(Resource.String.url_privacypolicy))));
        }
    }
}
