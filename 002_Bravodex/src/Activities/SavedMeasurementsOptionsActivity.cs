using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

using Bravodex.Classes;
using Bravodex.Model;

namespace Bravodex.Activities
{
    /// <summary>
    /// Options of the saved measurements: print their date and time when they are shared, and
    /// delete the old-format saved measurements file, offered only while it holds any.
    /// </summary>
    [Activity(Label = "SavedMeasurementsOptionsActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SavedMeasurementsOptionsActivity : AppCompatActivity
    {
        Button m_B_Legacy;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.SavedMeasurementsOptionsActivity);

            Switch swDateTime = FindViewById<Switch>(Resource.Id.sofSMOShowDateTime);
            // Checked is set before the handler is attached, so the initial value does not trigger
            // a save.
            swDateTime.Checked = GlobalItems.S.FlagSMPrintDateTimeInEmail;
            swDateTime.CheckedChange += (s, e) =>
            {
                // Each change is saved at once.
                GlobalItems.S.FlagSMPrintDateTimeInEmail = e.IsChecked;
                GlobalItems.S.Save();
            };

            m_B_Legacy = FindViewById<Button>(Resource.Id.sbSMOLegacy);
            // The button is hidden when there are no old-format measurements to delete.
            m_B_Legacy.Visibility = SavedMeasurement.HasLegacySavedMeasurements() ? ViewStates.Visible : ViewStates.Gone;
            m_B_Legacy.Click += ButLegacy_Click;
        }

        private void ButLegacy_Click(object sender, EventArgs e)
        {
            Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(this);
            builder.SetTitle(Resource.String.bravodex_dlg_title_confirm_delete);
            builder.SetMessage(Resource.String.SM_LegacyFind);
            builder.SetPositiveButton(Resource.String.str_Ok, (s, ea) =>
            {
                // The button is hidden only when ResetAll reports success, so a failed delete can
                // be tried again.
                if (SavedMeasurement.ResetAll())
                {
                    m_B_Legacy.Visibility = ViewStates.Gone;
                }
            });
            // Cancel only closes the dialog.
            builder.SetNegativeButton(Resource.String.str_Cancel, (s, ea) => { });
            builder.Create().Show();
        }
    }
}
