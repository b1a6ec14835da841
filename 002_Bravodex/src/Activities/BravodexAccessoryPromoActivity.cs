/*
 * Shows a portrait contact form that collects first name, last name and an email typed twice,
 * prefilled from the shared settings object GlobalItems.S. OnCreate styles each field and wires
 * the submit button. OnSubmit checks the names first, then both email fields, then that the two
 * match, and stops at the first failure with a short toast. On success it writes the three values
 * back to GlobalItems.S, saves them, calls BravodexAnalytics.Identify, shows a confirmation and
 * closes; the toolbar Home item also closes the form.
 */
namespace Bravodex.Activities
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using Bravodex.Classes;
    using System;

    [Activity(Label = "BravodexAccessoryPromoActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class BravodexAccessoryPromoActivity : Android.Support.V7.App.AppCompatActivity
    {
        Button bSubmit;
        TextView tvMainText;
        EditText etFirstName;
        EditText etLastName;
        EditText etEmail;
        EditText etConfirmEmail;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Log.Debug("Bravodex", "BravodexAccessoryPromoActivity.OnResume()");

            SetContentView(Resource.Layout.AccessoryPromoContactForm);

            Bravodex.Classes.UtilityClass.AddNavBar(this, GetString(Resource.String.string_1801_AccessoryPromoTitle), true);

            // Text
            tvMainText = FindViewById<TextView>(Resource.Id.mainText);
            tvMainText.Typeface = GlobalItems.tfAvenirMedium;
            tvMainText.SetTextSize(Android.Util.ComplexUnitType.Sp, 18.0f);

            // Name Entry
            etFirstName = FindViewById<EditText>(Resource.Id.editTextFirstName);
            etFirstName.Typeface = GlobalItems.tfAvenirBook;
            etFirstName.SetTextSize(Android.Util.ComplexUnitType.Sp, 18.0f);
            // The field is prefilled only when a first name is stored, and a null Text leaves it
            // empty. The last-name and email fields below test the same first-name value, so a
            // stored email without a first name is not shown.
            etFirstName.Text =
                string.IsNullOrEmpty(GlobalItems.S.UserFirstName) ? null : GlobalItems.S.UserFirstName;

            etLastName = FindViewById<EditText>(Resource.Id.editTextLastName);
            etLastName.Typeface = GlobalItems.tfAvenirBook;
            etLastName.SetTextSize(Android.Util.ComplexUnitType.Sp, 18.0f);
            etLastName.Text =
                string.IsNullOrEmpty(GlobalItems.S.UserFirstName) ? null : GlobalItems.S.UserLastName;

            // Email
            etEmail = FindViewById<EditText>(Resource.Id.editTextEmail);
            etEmail.Typeface = GlobalItems.tfAvenirBook;
            etEmail.SetTextSize(Android.Util.ComplexUnitType.Sp, 18.0f);
            etEmail.Text =
                string.IsNullOrEmpty(GlobalItems.S.UserFirstName) ? null : GlobalItems.S.UserEmail;

            // Confirm Email
            etConfirmEmail = FindViewById<EditText>(Resource.Id.editTextConfirmEmail);
            etConfirmEmail.Typeface = GlobalItems.tfAvenirBook;
            etConfirmEmail.SetTextSize(Android.Util.ComplexUnitType.Sp, 18.0f);
            // Copying the email lets a returning user with a stored address pass the match check
            // without retyping it.
            etConfirmEmail.Text = etEmail.Text;

            // Submit button
            bSubmit = FindViewById<Button>(Resource.Id.buttonSubmit);
            bSubmit.Click += OnSubmit;
        }

        private void OnSubmit(object sender, EventArgs e)
        {
            // An empty name stops here, before any email check runs.
            if (string.IsNullOrEmpty(etFirstName.Text) || string.IsNullOrEmpty(etLastName.Text))
            {
                Toast.MakeText(this, Resource.String.string_1809_NameRequired, ToastLength.Short).Show();
                return;
            }

            if (string.IsNullOrEmpty(etEmail.Text) || string.IsNullOrEmpty(etConfirmEmail.Text))
            {
                Toast.MakeText(this, Resource.String.string_1810_EmailRequired, ToastLength.Short).Show();
                return;
            }

            // string.Equals is ordinal and case-sensitive, so addresses that differ only in letter
            // case fail; the toast reuses the email-required message.
            if (!etEmail.Text.Equals(etConfirmEmail.Text))
            {
                Toast.MakeText(this, Resource.String.string_1810_EmailRequired, ToastLength.Short).Show();
                return;
            }


            // Settings are written only after all three checks pass, and Identify is called after
            // Save.
            GlobalItems.S.UserFirstName = etFirstName.Text;
            GlobalItems.S.UserLastName = etLastName.Text;
            GlobalItems.S.UserEmail = etEmail.Text;
            GlobalItems.S.Save();

            Classes.BravodexAnalytics.Identify();

            Toast.MakeText(this, Resource.String.string_1811_EmailSubmitted, ToastLength.Long).Show();
            Finish();
        }


        /// <summary>
        /// Only the toolbar Home item is handled: it closes the form and reports true, while any
        /// other item returns false.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            //toolbar
            bool returnValue = false;
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    this.Finish();
                    returnValue = true;
                    break;
            }
            return returnValue;
        }
    }
}
