/*
 * Launcher screen that shows the splash theme and, on each resume, hands control to
 * UtilityClass.StartupPrepStage1; NoHistory keeps it off the back stack.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.OS;
using Android.Support.V7.App;
using Bravodex.Classes;

namespace Bravodex.Activities
{
    [Activity( Theme = "@style/BravodexTheme.Splash",
               MainLauncher = true,
               NoHistory = true )]
    public class SplashActivity : AppCompatActivity
    {
        public override void OnCreate( Bundle savedInstanceState, PersistableBundle persistentState )
        {
            base.OnCreate( savedInstanceState, persistentState );
        }

        protected override void OnResume()
        {
            base.OnResume();
            UtilityClass.StartupPrepStage1( this, true );
        }
    }
} // end-namespace: Bravodex.Activities
