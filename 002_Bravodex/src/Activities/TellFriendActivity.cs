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
    /// Shares a word about the app through any app that takes text, or opens the review page.
    /// </summary>
    [Activity(Label = "TellFriendActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TellFriendActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Without GlobalItems.S the screen is not built. StartupPrep takes over and OnCreate
            // returns before any view is set, so nothing below runs.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.TellFriendActivity);

            FindViewById<Button>(Resource.Id.sbTFShare).Click += ButShare_Click;
            FindViewById<Button>(Resource.Id.sbTFRateReview).Click += ButRateReview_Click;
        }

        private void ButShare_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraText, GetString(Resource.String.TellFriend_ShareText) + " " + GetString(Resource.String.smf_share_website));
            // The chooser lets the user pick any app that takes plain text each time, not only a
            // default one.
            StartActivity(Intent.CreateChooser(intent, GetString(Resource.String.email_using)));
        }

        private void ButRateReview_Click(object sender, EventArgs e)
        {
            // Opens the review URL with whatever app handles it.
            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(GetString(Resource.String.URL_review))));
        }
    }
}
