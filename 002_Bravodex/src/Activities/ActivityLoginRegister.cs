/*
 * Drives one screen that covers login, new-account registration and account editing against
 * PhoneAppWebService, switching between them with the integer _mode. OnResume picks the starting
 * mode from GlobalItems flags. PrepView then shows, hides and fills the widgets for the current
 * mode. The button handlers change _mode, copy field text into GlobalItems.S and call PrepView
 * again. Login, register and update calls run on background Tasks behind a busy dialog and post
 * their outcome back with RunOnUiThread, where a popup is shown and _mode moves on or the activity
 * finishes into the pairing or module list screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using Android.Views.InputMethods;
using Bravodex.Views;
using PhoneAppWebService;
using Bravodex.Model;
using System.Threading.Tasks;
using Java.Util;
using Android.Net;
using System;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Graphics;
using Bravodex.Classes;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Bravodex.Activities
{
    /// <summary>
    /// NoHistory makes Android finish this activity once the user leaves it, so opening the privacy
    /// page or a later screen does not keep it on the back stack.
    /// </summary>
    [Activity(NoHistory = true, Label = "Bravodex Login", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ActivityLoginRegister : AppCompatActivity
    {

        /// <summary>
        /// Screen state: 0 until the first OnResume, 100 to 102 for the login form (101 after an
        /// unverified login, 102 after an invalid email), 200 and 201 for registration (201 after
        /// an invalid email), 300 for the read-only account view and 301 for editing it. PrepView
        /// only renders these values.
        /// </summary>
        int _mode;
        LogoBannerView _logoBanner;
        TextView m_TV_Label;
        TextView m_TV_Name;
        TextView m_TV_EMail;
        TextView m_TV_Password;
        EditText m_ET_Name;
        EditText m_ET_EMail;
        EditText m_ET_Password;
        Button m_B_1;
        Button m_B_2;
        Button m_B_3;
        Button m_B_Privacy;
        Button m_B_Left;
        Button m_B_Right;
        /// <summary>
        /// Busy dialog for the login, register and update tasks. M_B_Right_Click creates a new one
        /// on each submit, and the task's UI callback cancels it.
        /// </summary>
        Android.App.Dialog m_D_Busy;

        /// <summary>
        /// If GlobalItems.S is still null, StartupPrep receives this activity and the method
        /// returns before the layout is inflated. Otherwise it binds the widgets, wires the
        /// handlers and leaves _mode at 0.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (GlobalItems.S == null)
            {
                UtilityClass.StartupPrep(this);
                return;
            }

            SetContentView(Resource.Layout.activity_login_register);

            _logoBanner = FindViewById<LogoBannerView>(Resource.Id.main_logobanner);
            _logoBanner.ClearButtonLeft();
            _logoBanner.ClearButtonRight();

            m_TV_Label = FindViewById<TextView>(Resource.Id.TV_File_Name);
            m_TV_Name = FindViewById<TextView>(Resource.Id.TV_Smaltz_HandDelta_Txt);
            m_TV_EMail = FindViewById<TextView>(Resource.Id.TV_Measure_Roof_Watts);
            m_TV_Password = FindViewById<TextView>(Resource.Id.TV_Measure_Roof_Ampere);
            m_ET_Name = FindViewById<EditText>(Resource.Id.ET_Username);
            m_ET_EMail = FindViewById<EditText>(Resource.Id.ET_Smaltz_Product_Line);
            m_ET_Password = FindViewById<EditText>(Resource.Id.ET_Smaltz_SKU);
            // Pressing Done on the password keyboard goes through the same submit path as the
            // Right button.
            m_ET_Password.EditorAction += M_ET_Password_EditorAction;

            m_B_1 = FindViewById<Button>(Resource.Id.B_left1);
            m_B_2 = FindViewById<Button>(Resource.Id.B_left2);
            m_B_3 = FindViewById<Button>(Resource.Id.B_left3);
            m_B_Privacy = FindViewById<Button>(Resource.Id.B_left4);
            m_B_Left = FindViewById<Button>(Resource.Id.B_navleft);
            m_B_Right = FindViewById<Button>(Resource.Id.B_navright);

            m_B_1.Click += M_B_1_Click;
            m_B_2.Click += M_B_2_Click;
            m_B_3.Click += M_B_3_Click;
            m_B_Left.Click += M_B_Left_Click;
            m_B_Right.Click += M_B_Right_Click;
            m_B_Privacy.Click += M_B_Privacy_Click;

            // Zero tells OnResume that no mode has been chosen yet, so the first resume derives it
            // from the global flags.
            _mode = 0;

        }

        private void M_B_Privacy_Click(object sender, EventArgs e)
        {
            // The privacy policy address comes from a string resource and opens in whichever app
            // handles ActionView for that URI.
            Android.Net.Uri u = Android.Net.Uri.Parse(GetString(Resource.String.url_privacypolicy));
            Intent i = new Intent(Intent.ActionView, u);
            StartActivity(i);
        }

        private void M_ET_Password_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Handled stays false, so the editor's default handling still runs. Only the Done
            // action submits; for example, Next or Go does nothing extra here.
            e.Handled = false;
            if (e.ActionId == ImeAction.Done)
            {
                this.M_B_Right_Click(this, new EventArgs());
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The mode is chosen only while it is still 0. Later resumes keep whatever mode the
            // user has reached.
            if (_mode == 0)
            {
                // Account editing takes priority. With FlagEditAccount set and a positive
                // UserID_DB the screen opens as 300, a registered user gets the login form 100,
                // and anyone else gets registration 200. For example, FlagEditAccount true but
                // UserID_DB 0 falls through to the FlagUserRegistered check.
                if (GlobalItems.FlagEditAccount && GlobalItems.S.UserID_DB > 0)
                {
                    GlobalItems.UpdateBravodexFeaturesForUser(false);
                    _mode = 300;
                }
                else if (GlobalItems.S.FlagUserRegistered)
                {
                    _mode = 100;
                } else
                {
                    _mode = 200;
                }
            }

            // These labels are provisional: PrepView, called just below, rewrites the Right button
            // text for every handled mode.
            m_B_Left.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.Button_Text_Back), true);
            m_B_Right.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.Button_Text_Register), false);

            PrepView();

        }

        /// <summary>
        /// Sets each widget's text, visibility and enabled state from _mode and the current
        /// GlobalItems.S values. Any typed text not yet copied into GlobalItems.S is therefore
        /// replaced by the stored value. Modes within one family differ only slightly: the
        /// invalid-email variants 102 and 201 turn the email background LightCoral, 101 adds button
        /// 3, and 300 versus 301 decides whether name and email can be edited.
        /// </summary>
        void PrepView()
        {
            if (_mode == 100)
            {
                // logged in
                m_TV_Label.Text = GetString(Resource.String.Button_Text_RegisterLogin);
                // Login modes hide the name row entirely; the server supplies the name on a
                // successful login.
                m_TV_Name.Visibility = ViewStates.Gone;
                m_ET_Name.Visibility = ViewStates.Gone;
                m_ET_EMail.Text = GlobalItems.S.UserEmail;
                m_ET_EMail.SetBackgroundColor(Color.LightGray);
                m_ET_EMail.Enabled = true;
                m_TV_Password.Visibility = ViewStates.Visible;
                m_ET_Password.Visibility = ViewStates.Visible;
                m_ET_Password.Text = GlobalItems.S.UserPassword;
                // The login modes mask the password, whereas the registration modes below use the
                // visible-password variation.
                m_ET_Password.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;

                m_B_1.Visibility = ViewStates.Visible;
                m_B_1.SetText(Resource.String.Button_Text_ResendVerification);
                m_B_2.Visibility = ViewStates.Visible;
                m_B_2.SetText(Resource.String.Button_Text_PasswordReset); ;
                m_B_3.Visibility = ViewStates.Gone;

                m_B_Right.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.Button_Text_RegisterLogin), false);
            }
            else if (_mode == 101)
            {
                // need e-mail valid
                m_TV_Label.Text = GetString(Resource.String.Button_Text_RegisterLogin);
                m_TV_Name.Visibility = ViewStates.Gone;
                m_ET_Name.Visibility = ViewStates.Gone;
                m_ET_EMail.Text = GlobalItems.S.UserEmail;
                m_ET_EMail.SetBackgroundColor(Color.LightGray);
                m_ET_EMail.Enabled = true;
                m_TV_Password.Visibility = ViewStates.Visible;
                m_ET_Password.Visibility = ViewStates.Visible;
                m_ET_Password.Text = GlobalItems.S.UserPassword;
                m_ET_Password.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;

                m_B_1.Visibility = ViewStates.Visible;
                m_B_1.SetText(Resource.String.Button_Text_ResendVerification);
                m_B_2.Visibility = ViewStates.Visible;
                m_B_2.SetText(Resource.String.Button_Text_PasswordReset); ;
                // Only mode 101 shows button 3; M_B_3_Click ignores every other mode.
                m_B_3.Visibility = ViewStates.Visible;
                m_B_3.SetText(Resource.String.Button_Text_Cancel);

                m_B_Right.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.Button_Text_RegisterLogin), false);
            }
            else if (_mode == 102)
            {
                // Login Failure
                m_TV_Label.Text = GetString(Resource.String.Button_Text_RegisterLogin);
                m_TV_Name.Visibility = ViewStates.Gone;
                m_ET_Name.Visibility = ViewStates.Gone;
                m_ET_EMail.Text = GlobalItems.S.UserEmail;
                m_ET_EMail.SetBackgroundColor(Color.LightCoral);
                m_ET_EMail.Enabled = true;
                m_TV_Password.Visibility = ViewStates.Visible;
                m_ET_Password.Visibility = ViewStates.Visible;
                m_ET_Password.Text = GlobalItems.S.UserPassword;
                m_ET_Password.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;

                m_B_1.Visibility = ViewStates.Visible;
                m_B_1.SetText(Resource.String.Button_Text_ResendVerification);
                m_B_2.Visibility = ViewStates.Visible;
                m_B_2.SetText(Resource.String.Button_Text_PasswordReset); ;
                m_B_3.Visibility = ViewStates.Gone;

                m_B_Right.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.Button_Text_RegisterLogin), false);
            }
            else if (_mode == 200)
            {
                // Registration shows the name, the email and a visible password, and button 1
                // offers the switch to the login form.
                m_TV_Label.Text = GetString(Resource.String.Title_Registration);
                m_TV_Name.Visibility = ViewStates.Visible;
                m_ET_Name.Visibility = ViewStates.Visible;
                m_ET_Name.Enabled = true;
                m_ET_Name.Text = GlobalItems.S.UserFirstName;
                m_ET_EMail.Text = GlobalItems.S.UserEmail;
                m_ET_EMail.SetBackgroundColor(Color.LightGray);
                m_ET_EMail.Enabled = true;
                m_TV_Password.Visibility = ViewStates.Visible;
                m_ET_Password.Visibility = ViewStates.Visible;
                m_ET_Password.Text = GlobalItems.S.UserPassword;
                // Visible-password input lets the user see the new password while choosing it;
                // M_B_Right_Click requires at least 4 characters in this mode.
                m_ET_Password.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationVisiblePassword;

                m_B_1.Visibility = ViewStates.Visible;
                m_B_1.SetText(Resource.String.Button_Text_AlreadyRegisteredLogin);
                m_B_2.Visibility = ViewStates.Gone;
                m_B_3.Visibility = ViewStates.Gone;

                m_B_Right.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.Button_Text_Register), false);

            }
            else if (_mode == 201)
            {
                m_TV_Label.Text = GetString(Resource.String.Title_Registration);
                m_TV_Name.Visibility = ViewStates.Visible;
                m_ET_Name.Visibility = ViewStates.Visible;
                m_ET_Name.Enabled = true;
                m_ET_Name.Text = GlobalItems.S.UserFirstName;
                m_ET_EMail.Text = GlobalItems.S.UserEmail;
                m_ET_EMail.SetBackgroundColor(Color.LightCoral);
                m_ET_EMail.Enabled = true;
                m_TV_Password.Visibility = ViewStates.Visible;
                m_ET_Password.Visibility = ViewStates.Visible;
                m_ET_Password.Text = GlobalItems.S.UserPassword;
                m_ET_Password.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationVisiblePassword;

                m_B_1.Visibility = ViewStates.Visible;
                m_B_1.SetText(Resource.String.Button_Text_AlreadyRegisteredLogin);
                m_B_2.Visibility = ViewStates.Gone;
                m_B_3.Visibility = ViewStates.Gone;

                m_B_Right.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.Button_Text_Register), false);
            }
            else if (_mode == 300)
            {
                m_TV_Label.Text = GetString(Resource.String.Title_EditAccount);
                m_TV_Name.Visibility = ViewStates.Visible;
                m_ET_Name.Visibility = ViewStates.Visible;
                // Mode 300 disables name and email, so the account view is read-only until the
                // Right button moves the screen to 301.
                m_ET_Name.Enabled = false;
                m_ET_Name.Text = GlobalItems.S.UserFirstName;
                m_ET_EMail.Text = GlobalItems.S.UserEmail;
                m_ET_EMail.SetBackgroundColor(Color.LightGray);
                m_ET_EMail.Enabled = false;

                // The password row is hidden in both edit modes. M_B_Right_Click does not copy the
                // password in 301, so UpdateUserDetail sends the stored
                // GlobalItems.S.UserPassword.
                m_TV_Password.Visibility = ViewStates.Gone;
                m_ET_Password.Visibility = ViewStates.Gone;

                m_B_1.Visibility = ViewStates.Visible;
                // In the account view, button 1 becomes sign-out; M_B_1_Click clears the stored
                // account data for mode 300.
                m_B_1.SetText(Resource.String.Button_Text_SignOut);
                m_B_2.Visibility = ViewStates.Visible;
                m_B_2.SetText(Resource.String.Button_Text_PasswordReset);
                m_B_3.Visibility = ViewStates.Gone;

                m_B_Right.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.Button_Text_EditAccount), false);

            }
            else if (_mode == 301)
            {
                m_TV_Label.Text = GetString(Resource.String.Title_EditAccount);
                m_TV_Name.Visibility = ViewStates.Visible;
                m_ET_Name.Visibility = ViewStates.Visible;
                m_ET_Name.Enabled = true;
                m_ET_Name.Text = GlobalItems.S.UserFirstName;
                m_ET_EMail.Text = GlobalItems.S.UserEmail;
                m_ET_EMail.SetBackgroundColor(Color.LightGray);
                m_ET_EMail.Enabled = true;

                m_TV_Password.Visibility = ViewStates.Gone;
                m_ET_Password.Visibility = ViewStates.Gone;

                m_B_1.Visibility = ViewStates.Visible;
                m_B_1.SetText(Resource.String.Button_Text_SignOut);
                m_B_2.Visibility = ViewStates.Visible;
                m_B_2.SetText(Resource.String.Button_Text_PasswordReset);
                m_B_3.Visibility = ViewStates.Gone;

                // In 301 the Right button is labelled Next even though pressing it sends the
                // account update.
                m_B_Right.Text = UtilityClass.GetArrowButtonText(GetString(Resource.String.Button_Text_Next), false);
            }
            // The banner animation restarts after every render, including re-renders after a
            // popup.
            _logoBanner.RunAnimation(true);
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Submits the form for the current mode. From 300 it only unlocks editing. Otherwise it
        /// copies the fields into GlobalItems.S, validates the email (and the password length for
        /// registration), shows the busy dialog and starts one background Task. The Task is
        /// registration for 200/201, login for 100 to 102, or account update for 301. The tasks
        /// read GlobalItems.S rather than the widgets, so the copy must come first.
        /// </summary>
        private void M_B_Right_Click(object sender, EventArgs e)
        {
            // Leaving the view mode needs no server call; the next Right click in 301 performs the
            // update.
            if (_mode == 300)
            {
                // edit user, continue
                _mode = 301;

                PrepView();
                return;
            }

            // The name is copied in every mode, including login where its field is hidden; a
            // successful login then replaces it with the server's name.
            GlobalItems.S.UserFirstName = m_ET_Name.Text;
            // The email is stored all lower case, so mixed-case input is saved folded. The
            // validity check below reads the raw field text.
            GlobalItems.S.UserEmail = m_ET_EMail.Text.ToLower();
            // In 301 the password field is hidden, so its text is not copied and the stored
            // password stays as it was.
            if (_mode != 301)
            {
                GlobalItems.S.UserPassword = m_ET_Password.Text;
            }


            // Email Validation
            if (!UtilityClass.IsValidEmail(m_ET_EMail.Text))
            {
                // A title of 0 makes ShowPopupDialog omit the title. It stays 0 only when _mode is
                // none of the values below.
                int title = 0;

                // An invalid email moves the login modes to 102 and the registration modes to 201,
                // so PrepView colours the email field. Mode 301 keeps its mode.
                if (_mode == 100 || _mode == 101 || _mode == 102)
                {
                    _mode = 102;
                    title = Resource.String.Title_Login;
                }
                else if (_mode == 200 || _mode == 201)
                {
                    _mode = 201;
                    title = Resource.String.Title_Register;
                }
                else if (_mode == 301)
                {
                    title = Resource.String.Title_EditAccount;
                }
                ShowPopupDialog(title, Resource.String.App_Error_RegEmailFormat);
                PrepView();
                m_ET_EMail.RequestFocus();
                return;
            }

            // Check for sufficient password length
            if (_mode == 200 || _mode == 201)
            {
                // The minimum length applies only to registration: 3 characters are rejected and 4
                // accepted. The mode is left as it is and PrepView is not called, so the typed
                // values stay on screen.
                if (m_ET_Password.Text.Length < 4)
                {
                    ShowPopupDialog(Resource.String.Title_Register, Resource.String.App_Error_RegPWFormat);
                    m_ET_Password.RequestFocus();
                    return;
                }
            }

            // The dialog is cancelable, so the user can dismiss it while the request runs; the
            // task's callback still calls Cancel afterwards.
            AlertDialog.Builder builder3 = new AlertDialog.Builder(this);
            builder3.SetView(Resource.Layout.view_busy);
            builder3.SetCancelable(true);
            m_D_Busy = builder3.Create();
            m_D_Busy.Show();

            // This one client instance is captured by whichever task is started below.
            PhoneAppWebService.PhoneAppWebService s = new PhoneAppWebService.PhoneAppWebService();

            if (_mode == 200 || _mode == 201)
            {
                // Register User

                new Task(() =>
                {
                    // The country code prefers GlobalItems.mLH.Address, falls back to the default
                    // locale's country, and stays "unknown" only if both are null. The language
                    // tag below depends on the default locale alone.
                    string ccA = "unknown";

                    if (GlobalItems.mLH.Address != null)
                    {
                        ccA = GlobalItems.mLH.Address.CountryCode;
                    }
                    else if (Java.Util.Locale.Default != null)
                    {
                        ccA = Java.Util.Locale.Default.Country;
                    }

                    string ccL = "unknown";
                    if (Java.Util.Locale.Default != null)
                    {
                        ccL = Java.Util.Locale.Default.ToLanguageTag();
                    }

                    bool registered = false;
                    bool emailAlreadyUsed = false;
                    try
                    {
                        // Status 1 means the account was created. Any other status is compared
                        // against the exact warning text, so a differently worded warning counts
                        // as a generic failure.
                        JObject result = s.RegisterUser(GlobalItems.S.UserEmail, GlobalItems.S.UserFirstName, "", "", ccA, ccL, GlobalItems.S.UserPassword, "Android");
                        if (result != null)
                        {
                            if (result["status"].ToObject<int>() == 1)
                            {
                                registered = true;
                            }
                            else if (result["warning"].ToString().Equals("E-mail already registered"))
                            {
                                emailAlreadyUsed = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions are only logged. With registered and emailAlreadyUsed still
                        // false, the UI branch reports a connection problem.
                        BravodexAnalytics.HandleException("ActivityLoginRegister", "REGISTER", ex, null);
                    }

                    // Widget and dialog changes must run on the UI thread, so the outcome is
                    // handled inside RunOnUiThread after the request finishes.
                    RunOnUiThread(() =>
                    {

                        // Cancel is wrapped so that a failure while closing the busy dialog is
                        // logged without skipping the outcome handling below.
                        try
                        {
                            m_D_Busy.Cancel();
                        }
                        catch (Exception ex)
                        {
                            BravodexAnalytics.HandleException("ActivityLoginRegister", "REGISTER", ex, null);
                        }

                        // On success the user is marked registered, the flag is saved and the form
                        // switches to login 100 for signing in after verification. An already used
                        // email also leads to login. Any other failure returns to 200, which drops
                        // the LightCoral email background of 201.
                        if (registered)
                        {
                            GlobalItems.S.FlagUserRegistered = true;
                            GlobalItems.S.Save();

                            GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxEndConfirm);

                            // Body_SentVerification carries a %1 placeholder that is replaced by
                            // the stored email.
                            string m1 = GetString(Resource.String.Body_SentVerification).Replace("%1", GlobalItems.S.UserEmail);
                            ShowPopupDialog(Resource.String.Title_RegisterLogin, m1);

                            _mode = 100;
                            PrepView();
                        }
                        else
                        {
                            if (emailAlreadyUsed)
                            {
                                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                                ShowPopupDialog(Resource.String.Title_Register, Resource.String.Msg_EmailAlreadyUsed);
                                _mode = 100;
                                PrepView();
                            }
                            else
                            {
                                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                                ShowPopupDialog(Resource.String.Title_Register, Resource.String.Error_Check_Connection);
                                _mode = 200;
                                PrepView();
                            }
                        }
                    });

                }).Start();
                return;

            }
            else if (_mode == 100 || _mode == 101 || _mode == 102)
            {
                // Login task: it fills loggedIn or needEmailVerification from the response, and
                // the UI callback below routes on those two flags.
                new Task(() =>
                {
                    bool loggedIn = false;
                    bool needEmailVerification = false;

                    try
                    {
                        var result = s.LoginUser(GlobalItems.S.UserEmail, GlobalItems.S.UserPassword);
                        // Login counts as successful only when status is 1 and is_verified is
                        // true. Status 1 with is_verified false sets needEmailVerification. A null
                        // result, any other status or a thrown exception leaves both flags false
                        // and ends with Msg_LoginFailed.
                        if (result != null && result["status"].ToObject<int>() == 1) // Success, No Error
                        {
                            if ((bool)result["result"]["user"]["is_verified"])
                            {
                                // The server's user id and name replace the local values. The id
                                // is what OnResume checks later to offer account editing.
                                GlobalItems.S.UserID_DB = result["result"]["user"]["id"].ToObject<long>();
                                GlobalItems.S.UserFirstName = (string)result["result"]["user"]["name"];
                                loggedIn = true;

                                // load PhoneAppWebService.Bravodex list from login
                                // Previous code may have already loaded these locally, this will overlay and update with server version
                                GlobalItems.Bravodexs.Clear();
                                // Both lists are emptied before the modules are read. A login
                                // whose modules array is empty therefore leaves no modules and
                                // routes to pairing.
                                GlobalItems.S.UserAllowedFeatures.Clear();
                                if (result["result"]["modules"].HasValues)
                                {
                                    foreach (var m in result["result"]["modules"])
                                    {
                                        // Each server module becomes a BravodexModule. Its
                                        // LastValidation is stamped with the device's local time
                                        // at this login.
                                        BravodexModule ms = new BravodexModule();
                                        ms.SerialNumber = (string)m["serial_no"];
                                        ms.MAC = (string)m["mac_address"];
                                        ms.Name = (string)m["module_name"];
                                        ms.ModuleID = (int)m["module_id"];
                                        ms.LastValidation = DateTime.Now;

                                        GlobalItems.Bravodexs.Add(ms);
                                    }
                                }

                                GlobalItems.S.M3DEmailAddr = GlobalItems.S.UserEmail;

                                // Export runs with the rebuilt list even when it is empty, so the
                                // saved module list always follows the server's answer.
                                BravodexModuleExtensions.Export(GlobalItems.Bravodexs);
                            }
                            else
                            {
                                needEmailVerification = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        BravodexAnalytics.HandleException("ActivityLoginRegister", "LOGIN", ex, null);
                    }

                    RunOnUiThread(() =>
                    {

                        try
                        {
                            m_D_Busy.Cancel();
                        }
                        catch (Exception ex)
                        {
                            BravodexAnalytics.HandleException("ActivityLoginRegister", "LOGIN", ex, null);
                        }

                        if (loggedIn)
                        {
                            GlobalItems.S.FlagUserRegistered = true;
                            GlobalItems.S.FlagHighPrecisionUnits = true; // For a logged-in user, set default to high precision UoM
                            // Saving here persists the registration flag, precision flag, server
                            // id and name together before the screen is left.
                            GlobalItems.S.Save();

                            GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxEndConfirm);

                            // The route depends on the module count: 0 opens ActivityPairBravodex,
                            // and 1 or more opens ActivityModuleList. Finish runs first, and
                            // ClearTop removes activities above an existing instance of the
                            // target.
                            if (GlobalItems.Bravodexs.Count == 0)
                            {
                                // no bravodexs, go to pair
                                Finish();
                                Intent intent1 = new Intent(this, typeof(ActivityPairBravodex));
                                intent1.AddFlags(ActivityFlags.ClearTop);
                                StartActivity(intent1);
                            }
                            else
                            {
                                // we have bravodexs to pair, go to module list
                                Finish();
                                Intent intent1 = new Intent(this, typeof(ActivityModuleList));
                                intent1.AddFlags(ActivityFlags.ClearTop);
                                StartActivity(intent1);
                            }
                        }
                        else
                        {
                            // An unverified account moves to 101, which also shows button 3 for
                            // resending the verification mail.
                            if (needEmailVerification)
                            {
                                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);

                                string m1 = GetString(Resource.String.Body_SentVerification).Replace("%1", GlobalItems.S.UserEmail);
                                ShowPopupDialog(Resource.String.Title_RegisterLogin, m1);

                                _mode = 101;
                                PrepView();
                            }
                            else
                            {
                                GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                                ShowPopupDialog(Resource.String.Title_Login, Resource.String.Msg_LoginFailed);

                                // Any other login failure returns to 100, which drops the
                                // LightCoral email background left over from 102.
                                _mode = 100;
                                PrepView();

                            }
                        }
                    });

                }).Start();
                return;

            }
            else if (_mode == 301)
            {
                // Account update task: it sends the stored id, email, password, location codes and
                // name, then reports success only for status 1.
                new Task(() =>
                {
                    bool updated = false;

                    try
                    {
                        string ccA = "unknown";
                        if (GlobalItems.mLH.Address != null)
                        {
                            ccA = GlobalItems.mLH.Address.CountryCode;
                        }
                        else if (Java.Util.Locale.Default != null)
                        {
                            ccA = Java.Util.Locale.Default.Country;
                        }

                        string ccL = "unknown";
                        if (Java.Util.Locale.Default != null)
                        {
                            ccL = Java.Util.Locale.Default.ToLanguageTag();
                        }

                        // UserID_DB is cast to int for this call.
                        JObject result = s.UpdateUserDetail((int)GlobalItems.S.UserID_DB, GlobalItems.S.UserEmail, GlobalItems.S.UserPassword, ccA, ccL, GlobalItems.S.UserFirstName);
                        if (result != null && result["status"].ToObject<int>() == 1)
                        {
                            updated = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        BravodexAnalytics.HandleException("ActivityLoginRegister", "USER_UPDATE", ex, null);
                    }

                    RunOnUiThread(() =>
                    {

                        try
                        {
                            m_D_Busy.Cancel();
                        }
                        catch (Exception ex)
                        {
                            BravodexAnalytics.HandleException("ActivityLoginRegister", "UPDATE", ex, null);
                        }

                        // After a successful update the form switches to login 100. On failure
                        // _mode stays 301, so the user can retry with the edited values still
                        // stored.
                        if (updated)
                        {
                            GlobalItems.S.FlagUserRegistered = true;
                            GlobalItems.S.Save();

                            GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxEndConfirm);

                            string m1 = GetString(Resource.String.Body_SentVerification).Replace("%1", GlobalItems.S.UserEmail);
                            ShowPopupDialog(Resource.String.Title_RegisterLogin, m1);

                            _mode = 100;
                            PrepView();

                        }
                        else
                        {
                            GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                            ShowPopupDialog(Resource.String.Title_Register, Resource.String.Error_Check_Connection);
                            PrepView();
                        }
                    });

                }).Start();
            }
        }

        private void M_B_Left_Click(object sender, EventArgs e)
        {
            // Back simply closes the screen; because of NoHistory it is not kept on the back stack
            // either way.
            this.Finish();
        }

        /// <summary>
        /// Acts only in mode 101. It calls ResendVerification on the UI thread itself rather than
        /// on a Task. A valid email leads to a confirmation popup and mode 100, and an invalid
        /// email marks the field with 102.
        /// </summary>
        private void M_B_3_Click(object sender, EventArgs e)
        {
            if (_mode == 101) // Cancel Re-Send Verification
            {
                PhoneAppWebService.PhoneAppWebService s = new PhoneAppWebService.PhoneAppWebService();

                try
                {
                    if (UtilityClass.IsValidEmail(m_ET_EMail.Text))
                    {
                        // The lower-cased field text is sent, while the popup text below uses the
                        // stored GlobalItems.S.UserEmail.
                        s.ResendVerification(m_ET_EMail.Text.ToLower());
                        var m1 = GetString(Resource.String.Body_SentVerification).Replace("%1", GlobalItems.S.UserEmail);
                        ShowPopupDialog(Resource.String.Title_RegisterLogin, m1);
                        _mode = 100;
                        PrepView();
                    }
                    else
                    {
                        ShowPopupDialog(Resource.String.Title_Register, Resource.String.App_Error_RegEmailFormat);
                        _mode = 102;
                        PrepView();
                        m_ET_EMail.RequestFocus();
                    }
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("ActivityLoginReset", "PwdReset", ex, null);
                }
            }
        }

        private void M_B_2_Click(object sender, EventArgs e)
        {
            // The reset mail is requested on a background task. Afterwards the screen switches to
            // login mode, even when it started from account editing.
            if (_mode == 100 || _mode == 101 || _mode == 102 || _mode == 300)  // normal, or editing allow reset
            {
                // Modes 200, 201 and 301 fall outside the condition, so a click there does
                // nothing.
                PhoneAppWebService.PhoneAppWebService s = new PhoneAppWebService.PhoneAppWebService();

                try
                {
                    if (UtilityClass.IsValidEmail(m_ET_EMail.Text))
                    {
                        // The email is read from the widget on the UI thread before the task
                        // starts, so the background code never touches the EditText.
                        string email = m_ET_EMail.Text.ToLower();
                        new Task(() =>
                        {
                            try
                            {
                                s.ResetPassword(email);
                            }
                            catch (Exception ex)
                            {
                                BravodexAnalytics.HandleException("ActivityLoginReset", "PwdReset", ex, null);
                                // A failed reset request is only logged. No popup appears and the
                                // mode stays as it was.
                                return;
                            }
                            RunOnUiThread(() =>
                            {
                                ShowPopupDialog(Resource.String.Title_Register, Resource.String.App_Error_RegPasswordResetEmail);
                                _mode = 100;
                                PrepView();
                            });
                        }).Start();
                    }
                    else
                    {
                        ShowPopupDialog(Resource.String.Title_Register, Resource.String.App_Error_RegEmailFormat);
                        _mode = 102;
                        PrepView();
                        m_ET_EMail.RequestFocus();
                    }
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException("ActivityLoginReset", "PwdReset", ex, null);
                }
            }
        }

        /// <summary>
        /// Button 1 toggles between the login and registration families. In 300 it signs out. In
        /// 301 no branch matches and PrepView only redraws the stored values, discarding unsaved
        /// edits.
        /// </summary>
        private void M_B_1_Click(object sender, EventArgs e)
        {
            if (_mode == 200 || _mode == 201)
            {
                _mode = 100;
            }
            else if (_mode == 100 || _mode == 101 || _mode == 102)
            {
                _mode = 200;
            }
            else if (_mode == 300)
            {
                // Signing out clears UserID_DB, the module list and its export, FlagUseBLE and the
                // allowed features, then saves. FlagUserRegistered and the stored email and
                // password are kept, so the login form opens prefilled.
                _mode = 100;
                GlobalItems.S.UserID_DB = 0;
                GlobalItems.Bravodexs.Clear();
                Model.BravodexModuleExtensions.Export(GlobalItems.Bravodexs);
                GlobalItems.S.FlagUseBLE = false;
                GlobalItems.S.UserAllowedFeatures.Clear();
                GlobalItems.S.Save();
            }
            PrepView();
        }


        // Hiện popup Error Dialog
        void ShowPopupDialog(int title, int message)
        {
            AlertDialog.Builder builder1 = new AlertDialog.Builder(this);
            if (title != 0)
            {
                builder1.SetTitle(GetString(title));
            }
            builder1.SetMessage(GetString(message));
            builder1.SetNeutralButton(GetString(Resource.String.Button_Close), delegate
            {
                return;
            });
            try
            {
                builder1.Create().Show();
            }
            catch (Exception ex)
            {
                var d = new List<string>() { title.ToString(), message.ToString() };
                BravodexAnalytics.HandleException("ActivityLoginRegister", "ShowPopupDialog1", ex, null);
            }
        }

        /// <summary>
        /// This overload takes an already formatted message, such as the verification text with %1
        /// replaced. Otherwise it behaves like the resource-id version above.
        /// </summary>
        void ShowPopupDialog(int title, string message)
        {
            AlertDialog.Builder builder1 = new AlertDialog.Builder(this);
            if (title != 0)
            {
                builder1.SetTitle(GetString(title));
            }
            builder1.SetMessage(message);
            builder1.SetNeutralButton(GetString(Resource.String.Button_Close), delegate
            {
                return;
            });
            try
            {
                builder1.Create().Show();
            }
            catch (Exception ex)
            {
                var d = new List<string>() { title.ToString(), message };
                BravodexAnalytics.HandleException("ActivityLoginRegister", "ShowPopupDialog2", ex, null);
            }
        }

    }
}
