using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;

using Bravodex.Classes;
using Bravodex.Model;

namespace Bravodex.Activities
{
    /// <summary>
    /// The user's modules, one button each, opening the module's details; Add pairs another one.
    /// </summary>
    [Activity(Label = "ActivityModuleList", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ActivityModuleList : AppCompatActivity
    {
        LinearLayout m_LL_Modules;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.ActivityModuleList);

            m_LL_Modules = FindViewById<LinearLayout>(Resource.Id.linearLayoutMenu);
            FindViewById<Button>(Resource.Id.butAdd).Click += ButAdd_Click;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // OnCreate may have returned before m_LL_Modules was set, so OnResume has to check
            // again.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            // Rebuilt on each resume: the details screen may have removed a module.
            m_LL_Modules.RemoveAllViews();
            foreach (BravodexModule module in GlobalItems.Bravodexs)
            {
                Button button = new Button(this);
                button.Text = module.Name;
                // Each foreach iteration gets its own module variable, so every button opens the
                // module it was built for.
                button.Click += (s, e) =>
                {
                    // The selection is set before the details screen starts.
                    GlobalItems.SelectedModule = module;
                    StartActivity(typeof(ActivityModuleDetail));
                };
                m_LL_Modules.AddView(button);
            }
        }

        private void ButAdd_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(ActivityPairBravodex));
        }
    }
}
