/*
 * Shows an introductory screen with a title and message under the logo banner, with only a forward
 * button that opens ActivityPhoneSupport. Both OnCreate and OnResume hand off to StartupPrep and
 * stop when GlobalItems.S is null.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V7.App;

using Android.Views;
using Android.Widget;

using Android.Media;


using Android.Content.PM;
using Android.Graphics;
using Android.Util;
using Bravodex.Classes;
using Android.Content;
using Microsoft.AppCenter.Crashes;
using Bravodex.Views;

namespace Bravodex.Activities
{
    [Activity(Label = "HowWorksActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class HowWorksActivity : AppCompatActivity
    {
        LogoBannerView _logoBanner;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // When GlobalItems.S is null, StartupPrep takes over and nothing else in OnCreate
            // runs, so the banner is never looked up.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.howWorks_layout);
            _logoBanner = FindViewById<LogoBannerView>(Resource.Id.logo_banner);
            _logoBanner.ClearButtonLeft();
            _logoBanner.ClearButtonRight();

            TextView txtMain1 = FindViewById<TextView>(Resource.Id.txtMain);
            txtMain1.Text = GetString(Resource.String.HowWorks_TitleText);
            txtMain1.SetTypeface(GlobalItems.tfAvenirBlack, TypefaceStyle.Normal);
            txtMain1.SetTextSize(ComplexUnitType.Sp, 24);

            TextView txtMain2 = FindViewById<TextView>(Resource.Id.txtMain2);
            txtMain2.Text = GetString(Resource.String.HowWorks_MessageText);
            txtMain2.SetTypeface(GlobalItems.tfAvenirMedium, TypefaceStyle.Normal);
            txtMain2.SetTextSize(ComplexUnitType.Sp, 18);

            Button but1 = FindViewById<Button>(Resource.Id.button1);
            but1.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.but_update_measurement_2), false);
            but1.SetTypeface(GlobalItems.tfAvenirBook, TypefaceStyle.Normal);
            but1.SetTextSize(ComplexUnitType.Sp, 18);
            but1.Click += ButNext_Click;

            Button but0 = FindViewById<Button>(Resource.Id.button0);
            // The back button is hidden but keeps its space in the layout; this screen offers no
            // on-screen way back.
            but0.Visibility = ViewStates.Invisible;

            // Hardware volume keys adjust the media stream while this screen is in front.
            VolumeControlStream = Stream.Music;
        } //End of OnCreate


        protected override void OnResume()
        {
            base.OnResume();
            // Repeating the check here keeps RunAnimation from being called on a banner that
            // OnCreate never found.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            _logoBanner.RunAnimation(true);
        }


        private void ButNext_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(ActivityPhoneSupport));
        } //End of ButNext_Click


    } //End of Class
} //End of NameSpace
