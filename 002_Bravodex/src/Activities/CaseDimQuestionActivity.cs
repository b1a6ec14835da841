/*
 * Shows one instruction screen under the logo banner, with its text and back button chosen by
 * GlobalItems.DI.Known. When Known is true the text joins three string resources and a visible
 * back button opens CalibrateActivity. Otherwise it joins two resources and the back button is
 * hidden. The forward button opens PhoneDimensionsActivity, and OnResume starts the banner
 * animation found in OnCreate.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using AndroidLib = Android.Content.Res;
using Android.Views;
using Android.Widget;
using Bravodex.Classes;
using Android.Content;

using Android.Util;
using Android.Content.PM;



using Android.Media;
using Android.Graphics;

using static Android.Widget.AdapterView;
using Android.OS.Storage;
using Android.Runtime;
using System.Timers;



using Newtonsoft.Json;
using Microsoft.AppCenter.Crashes;
using Bravodex.Views;

namespace Bravodex.Activities
{
    [Activity(Label = "CaseDimQuestionActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CaseDimQuestionActivity : AppCompatActivity
    {
        LogoBannerView _logoBanner;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // When GlobalItems.S is null, StartupPrep is handed this activity and OnCreate returns
            // before any layout is set, leaving _logoBanner null.
            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }
            SetContentView(Resource.Layout.caseDimensQuestion_layout);
            _logoBanner = FindViewById<LogoBannerView>(Resource.Id.logo_banner);
            _logoBanner.ClearButtonLeft();
            _logoBanner.ClearButtonRight();
            // The heading view is set to Gone, so txtMain2 carries all the instruction text.
            FindViewById<TextView>(Resource.Id.txtMain).Visibility = ViewStates.Gone;
            TextView point1 = FindViewById<TextView>(Resource.Id.txtMain2);
            if (GlobalItems.DI.Known)
            {
                // Blocks are separated by a blank line made of two CRLF pairs.
                point1.Text = GetString(Resource.String.inST_01) + "\r\n\r\n"
                              + GetString(Resource.String.inST_02) + "\r\n\r\n"
                              + GetString(Resource.String.inST_03);
            }
            else
            {
                point1.Text = GetString(Resource.String.inST_01) + "\r\n\r\n"
                              + GetString(Resource.String.inST_04);
            }

            point1.SetTypeface(GlobalItems.tfAvenirMedium, TypefaceStyle.Normal);
            point1.SetTextSize(ComplexUnitType.Sp, 22);

            // Top padding is a tenth of GlobalItems.HeightDP, converted to pixels with the screen
            // density; for example, a HeightDP of 640 gives 64 dp before conversion.
            int pixelOffset = UtilityClass.ConvertDpToPixels(GlobalItems.HeightDP * .1f, Resources.DisplayMetrics.Density);
            point1.SetPadding(0, pixelOffset, 0, 0);

            Button but1 = FindViewById<Button>(Resource.Id.button1);
            but1.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.but_update_measurement_2), false);
            but1.SetTypeface(GlobalItems.tfAvenirBook, TypefaceStyle.Normal);
            but1.SetTextSize(ComplexUnitType.Sp, 18);
            but1.Click += ButNext_Click;


            Button but0 = FindViewById<Button>(Resource.Id.button0);
            but0.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.but_back), false);
            but0.SetTypeface(GlobalItems.tfAvenirBook, TypefaceStyle.Normal);
            but0.SetTextSize(ComplexUnitType.Sp, 18);
            but0.Click += ButLeft_Click;
            if (GlobalItems.DI.Known)
            {
                but0.Visibility = ViewStates.Visible;
            }
            else
            {
                // Invisible rather than Gone keeps the button's space in the layout.
                but0.Visibility = ViewStates.Invisible;
            }

            // Hardware volume keys adjust the media stream while this screen is in front.
            VolumeControlStream = Stream.Music;
        } //End of OnCreate

        protected override void OnResume()
        {
            base.OnResume();
            // If OnCreate returned early the banner reference is null; the catch reports any
            // exception from the animation call to analytics instead of letting OnResume throw.
            try
            {
                _logoBanner.RunAnimation(true);
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException("CaseDimeQuestionActivity", "OnResume", ex);
            }
        }

        private void ButLeft_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(CalibrateActivity));
        }

        private void ButNext_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(PhoneDimensionsActivity));
        }


    } //end of class
} //end of namespace
