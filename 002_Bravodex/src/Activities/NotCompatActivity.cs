using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;

namespace Bravodex.Activities
{
    /// <summary>
    /// Says that this Android version is too old for measurements asked for by another app;
    /// Close leaves.
    /// </summary>
    [Activity(Label = "NotCompatActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class NotCompatActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.NotCompatActivity);
            FindViewById<Button>(Resource.Id.button1).Click += (s, e) => Finish();
        }
    }
}
