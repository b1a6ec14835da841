/*
 * Shows an introduction web page inside a WebView, with a Back button and an optional Next button.
 * SetupIntent stores the allowNext flag that OnCreate reads. OnCreate and OnResume both call
 * StartupPrep and stop there when GlobalItems.S is null. Otherwise OnCreate wires the views, and
 * OnResume loads the page through a MyWebViewClient whose events drive the screen. A finished page
 * hides the spinner and, when Next is allowed, reveals Next after ten seconds. An error blanks the
 * page and shows a dialog, and OnPause stops loading and detaches the handlers. Next records the
 * intro as seen and moves on to login or the module list.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Bravodex.Classes;
using Bravodex.Views;
using System;
using static Bravodex.Classes.GlobalItems;
using static Bravodex.Classes.UtilityClass;

namespace Bravodex.Activities
{
    [Activity(Label = "ActivityIntroBravodexDevice", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ActivityIntroBravodexDevice : AppCompatActivity
    {
        /// <summary>
        /// Extra key shared by SetupIntent, which writes it, and OnCreate, which reads it.
        /// </summary>
        private const string keyAllowNext = "AllowNext";

        /// <summary>
        /// When false, Next is never revealed and the error dialog offers only Back.
        /// </summary>
        private bool flagAllowNext;

        // Expect an Intent that has just the flag in it
        public static Intent SetupIntent(Context context, bool allowNext)
        {
            Intent i = new Intent(context, typeof(ActivityIntroBravodexDevice));
            i.PutExtra(keyAllowNext, allowNext);
            return i;
        }

        private LogoBannerView _logoBanner;
        private TextView _tutLabel;
        private Button butNext, butSkip, butBack;
        private WebView _webview;
        private ProgressBar LoadingIndicator;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (GlobalItems.S == null)
            {
                StartupPrep(this);

                return;
            }

            // Defaults to true, so an Intent built without SetupIntent still allows Next.
            flagAllowNext = Intent.GetBooleanExtra(keyAllowNext, true);

            SetContentView(Resource.Layout.activity_introwebview);

            _logoBanner = FindViewById<LogoBannerView>(Resource.Id.my_logo_banner);
            _logoBanner.ClearButtonLeft();
            _logoBanner.ClearButtonRight();

            _tutLabel = FindViewById<TextView>(Resource.Id.tut_label);
            _tutLabel.Visibility = ViewStates.Gone;

            butNext = FindViewById<Button>(Resource.Id.but_next);
            butNext.Text = GetArrowButtonText(GetString(Resource.String.next_text), false);
            butNext.SetTypeface(tfAvenirBook, TypefaceStyle.Normal);
            butNext.SetTextSize(ComplexUnitType.Sp, 18);
            butNext.Click += ButNext_Click;
            // Invisible rather than Gone, so the button keeps its layout space until the page
            // finishes or fails.
            butNext.Visibility = ViewStates.Invisible;
            butNext.Enabled = true;
            butNext.SetTextColor(new Color(GetColor(Resource.Color.text_colour_blue)));

            butSkip = FindViewById<Button>(Resource.Id.but_skip);
            // Skip is not used on this screen.
            butSkip.Visibility = ViewStates.Gone;

            butBack = FindViewById<Button>(Resource.Id.but_back);
            butBack.Text = GetArrowButtonText(GetString(Resource.String.back_text), true);
            butBack.SetTypeface(tfAvenirBook, TypefaceStyle.Normal);
            butBack.SetTextSize(ComplexUnitType.Sp, 18);
            butBack.Click += ButBack_Click;

            _webview = FindViewById<WebView>(Resource.Id.webview);

            LoadingIndicator = FindViewById<ProgressBar>(Resource.Id.LoadingIndicator);
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (S == null)
            {
                StartupPrep(this);

                return;
            }

            _logoBanner.RunAnimation(true);

            LoadingIndicator.Visibility = ViewStates.Visible;

            try
            {
                _webview.Settings.JavaScriptEnabled = true;
                string url = "https://www.vendor.example/pages/getting-started-app";

                _webview.LoadUrl(url);
                _webview.VerticalScrollBarEnabled = true;
                _webview.SetBackgroundColor(Android.Graphics.Color.Transparent);

                // A new client is created and hooked up on each resume. OnPause unhooks the
                // handlers from the current client, so a paused screen gets no page events.
                MyWebViewClient wvc = new MyWebViewClient();
                wvc.PageFinished += Wvc_PageFinished;
                wvc.Error += Wvc_Error;

                _webview.SetWebViewClient(wvc);
            }
            catch (Exception e)
            {
                BravodexAnalytics.HandleException("AIMD", "OnResume 2", e, null);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            try
            {
                if (_webview != null)
                {
                    _webview.StopLoading();
                    // Loading a blank page clears the content, so each resume starts the page load
                    // again from scratch.
                    _webview.LoadUrl("about:blank");

                    (_webview.WebViewClient as MyWebViewClient).PageFinished -= Wvc_PageFinished;
                    (_webview.WebViewClient as MyWebViewClient).Error -= Wvc_Error;
                }
            }
            catch (Exception e)
            {
                BravodexAnalytics.HandleException("AIMD", "OnPause", e, null);
            }
        }

        /// <summary>
        /// Any SSL error, and any load or HTTP error of the main page, lands here. It may run more
        /// than once for one page, and each call shows a new dialog.
        /// </summary>
        private void Wvc_Error(object sender, bool e)
        {
            RunOnUiThread(() =>
            {
                try
                {
                    _webview.LoadUrl("about:blank");
                    LoadingIndicator.Visibility = ViewStates.Gone;

                    Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(this);
                    builder.SetTitle(Resource.String.error_title);
                    builder.SetMessage(Resource.String.error_page_load_fail);

                    // The dialog cannot be cancelled, so the user must pick Back, which finishes
                    // this screen, or Next when it is offered.
                    builder.SetNegativeButton(Resource.String.back_text, (s, ea) =>
                    {
                        ButBack_Click(s, ea);
                    });

                    if (flagAllowNext)
                        builder.SetPositiveButton(Resource.String.next_text, (s, ea) =>
                        {
                            ButNext_Click(s, ea);
                        });

                    builder.SetCancelable(false);
                    builder.Create().Show();
                }
                catch (Exception)
                {
                }
            });

            // On error, Next is revealed at once instead of after the ten-second wait used in
            // Wvc_PageFinished.
            if (flagAllowNext)
                RunOnUiThread(() =>
                {
                    try
                    {
                        butNext.Visibility = ViewStates.Visible;
                    }
                    catch (Exception)
                    {
                    }
                });
        }

        private void Wvc_PageFinished(object sender, string url)
        {
            // The spinner change is posted to the UI thread because the client's events are raised
            // from its callbacks.
            RunOnUiThread(() => LoadingIndicator.Visibility = ViewStates.Gone);

            if (flagAllowNext)
            {
                try
                {
                    // A one-shot timer (AutoReset is false). Elapsed runs off the UI thread, so
                    // the button change is posted to it, and the timer then disposes itself. Each
                    // PageFinished event starts its own timer.
                    var _timer = new System.Timers.Timer();
                    _timer.Interval = 10 * 1000; // 10sec
                    _timer.AutoReset = false;
                    _timer.Elapsed += (s, ea) =>
                    {
                        RunOnUiThread(() =>
                        {
                            try
                            {
                                butNext.Visibility = ViewStates.Visible;

                                if (_timer != null)
                                {
                                    _timer.Stop();
                                    _timer.Dispose();
                                    _timer = null;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        });
                    };
                    _timer.Start();
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("ActivityIntroBravodexDevice", "OnResume 3", ex, null);
                }
            }
        }

        private void ButBack_Click(object sender, EventArgs e)
        {
            Finish();
        }

        private void ButNext_Click(object sender, EventArgs e)
        {
            // Marks the intro as seen and saves before moving on. UserID_DB equal to 0 leads to
            // ActivityLoginRegister, and any other value leads to ActivityModuleList. This screen
            // is not finished, so going back returns here.
            S.FlagTutBravodexDeviceVideo = true;
            S.Save();
            if (S.UserID_DB == 0)
                StartActivity(typeof(ActivityLoginRegister));
            else
                StartActivity(typeof(ActivityModuleList));
        }
    }

    /// <summary>
    /// Turns WebViewClient callbacks into events. SSL errors, and load and HTTP errors of the main
    /// frame, all raise the same Error event with the value true.
    /// </summary>
    internal class MyWebViewClient : WebViewClient
    {
        /// <summary>
        /// Raised after each page load with the loaded URL as its argument.
        /// </summary>
        public event EventHandler<string> PageFinished;

        public event EventHandler<bool> Error;

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            PageFinished?.Invoke(view, url);
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            base.OnReceivedError(view, request, error);
            // Failed subresources such as images or scripts are ignored. Only a main-frame failure
            // raises Error.
            if (request.IsForMainFrame)
                Error?.Invoke(view, true);
        }

        public override void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error)
        {
            // The base call keeps WebViewClient's default handling of the certificate error before
            // Error is raised.
            base.OnReceivedSslError(view, handler, error);
            Error?.Invoke(view, true);
        }

        public override void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
        {
            base.OnReceivedHttpError(view, request, errorResponse);
            if (request.IsForMainFrame)
                Error?.Invoke(view, true);
        }
    }
}
