using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

using Bravodex.Classes;

namespace Bravodex.Activities
{
    /// <summary>
    /// The distance measured in good averages, their number, and the achievement that distance has
    /// reached.
    /// </summary>
    [Activity(Label = "AchievementsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AchievementsActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.AchievementsActivity);

            double distance = GlobalItems.S.DistanceMeasuredAvgGood;
            // The distance is shown in the user's linear unit.
            FindViewById<TextView>(Resource.Id.tvADistanceMeasuredValue).Text = GlobalItems.Unit_Linear.ConvertPlainText(distance, true);
            FindViewById<TextView>(Resource.Id.tvANumMeasurementsValue).Text = GlobalItems.S.NumMeasurementsAvgGood.ToString();

            TextView goodJob = FindViewById<TextView>(Resource.Id.tvAGoodJob);
            // A null result means the distance has reached no achievement yet, so the good-job
            // text is removed from the layout.
            AchievementItem achievement = Achievement.GetAchievement(distance);
            if (achievement == null)
            {
                goodJob.Visibility = ViewStates.Gone;
            }
            else
            {
                // The achievement's value is converted in the same way as the distance, so both
                // use one unit.
                goodJob.Text = GetString(Resource.String.good_job_1).Replace("%1", GlobalItems.Unit_Linear.ConvertPlainText(achievement.Value, true));
            }
        }
    }
}
