/*
 * Presents the app's settings screen: it reads the shared settings object, shows its values in
 * cards and switches, and writes changed switch values back when the screen pauses. OnCreate finds
 * every view and wires its click handlers. OnResume refreshes the display through
 * UpdateDisplayedSettings. OnPause saves only if a switch differs from the stored setting. Other
 * cards open further activities, or dialogs for sensitivity, data options and reset, which write
 * straight to the shared settings and then redraw the screen. All of this needs GlobalItems.S to
 * exist, so OnCreate returns early when it is null, and flagCreated keeps OnPause and OnResume
 * from touching views that were never found.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Bravodex.Model;

namespace Bravodex.Activities
{
    [Activity(Label = "Settings", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ActivitySettingsMain : AppCompatActivity, IDialogInterfaceOnClickListener
    {
        // Layouts.
        private CardView m_CV_MeasurementUnits = null;
        /// <summary>
        /// Tapping the Sounds, Measurement Tips and Auto Finish cards toggles the matching switch;
        /// the other cards open another activity or a dialog.
        /// </summary>
        private CardView m_CV_Sounds = null;
        private CardView m_CV_MeasurementTips = null;
        private CardView m_CV_AutoFinish = null;
        private CardView m_CV_BravodexAccount = null;
        private CardView m_CV_MeasureUsing = null;
        private CardView m_CV_PhoneDimensions = null;
        private CardView m_CV_Sensitivity = null;
        private CardView m_CV_CalibrationPhone = null;
        private CardView m_CV_MMO = null;
        private CardView m_CV_3DDataOptions = null;
        private CardView m_CV_ObjectModeP2P = null;
        private CardView m_CV_KeepData = null;
        private CardView m_CV_SavedMeasurementOptions = null;
        private CardView m_CV_Tutorial = null;
        private CardView m_CV_Achievements = null;
        private CardView m_CV_About = null;
        private CardView m_CV_Support = null;
        private CardView m_CV_TellFriend = null;
        private CardView m_CV_ResetDefaults = null;
        private CardView m_CV_Developer = null;

        // Settings.
        private Switch m_SW_Sounds = null;
        /// <summary>
        /// These switches are the values OnPause compares with the stored settings and saves when
        /// they differ.
        /// </summary>
        private Switch m_SW_MeasurementTips = null;
        private Switch m_SW_AutoFinish = null;
        private Switch m_SW_ObjectModeP2P = null;

        // Settings working variables.
        private bool m_bSounds = false;
        /// <summary>
        /// Working copies of the three switch states. They are seeded from the settings in OnCreate
        /// and kept current by each switch's CheckedChange handler. UpdateDisplayedSettings pushes
        /// them back into the switches, so every redraw keeps the user's unsaved choices instead of
        /// the stored values.
        /// </summary>
        private bool m_bMeasurementTips = false;
        private bool m_bAutoFinish = false;
        private TextView m_TV_MeasurementUnits = null;
        private TextView m_TV_MeasureUsing = null;
        private TextView m_TV_PhoneDimensions = null;
        private TextView m_TV_Sensitivity = null;
        private TextView m_TV_KeepData = null;
        private TextView m_TV_BravodexAccount = null;
        private ImageView m_IV_CalibratedPhone = null;
        /// <summary>
        /// Sensitivity picked in the open dialog's radio buttons (0, 1 or 2). It is committed to
        /// the settings only when OK is pressed.
        /// </summary>
        private int lastSensitivity;

        /// <summary>
        /// Set only after OnCreate has found every view. OnPause and OnResume check it so they skip
        /// the view work when OnCreate returned early for missing settings.
        /// </summary>
        private bool flagCreated = false;

        /// <summary>
        /// Set to 1 when the sensitivity dialog is built; OnClick acts only on that value.
        /// </summary>
        int dialogCode;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Without settings, the layout is never set and flagCreated stays false, so the
            // lifecycle handlers below do nothing for this instance.
            base.OnCreate(savedInstanceState);

            if (Bravodex.Classes.GlobalItems.S == null)
            {
                Bravodex.Classes.UtilityClass.StartupPrep(this);
                return;
            }

            // Set layout.
            SetContentView(Resource.Layout.activity_preferences_about_2020);

            // Set Nav Bar.
            Bravodex.Classes.UtilityClass.AddNavBar(this, GetString(Resource.String.ActSettingsMain_Title), true);

            // Pull settings for working variables.
            m_bSounds = Bravodex.Classes.GlobalItems.S.FlagSounds;
            // The working copies must be filled before the switches are set up, because
            // UpdateDisplayedSettings in OnResume copies them into the switches.
            m_bMeasurementTips = Bravodex.Classes.GlobalItems.S.FlagMeasuringCritique;
            m_bAutoFinish = Bravodex.Classes.GlobalItems.S.FlagAutoFinish;

            // Settings.
            #region Settings.
            m_SW_Sounds = FindViewById<Switch>(Resource.Id.SW_Sounds);
            // Each handler mirrors its switch into its working copy. The switch fires for user
            // taps and card taps, and also when code sets Checked.
            m_SW_Sounds.CheckedChange += delegate (object s, Switch.CheckedChangeEventArgs e)
            {
                m_bSounds = e.IsChecked;
            };

            m_SW_MeasurementTips = FindViewById<Switch>(Resource.Id.SW_MeasurementTips);
            m_SW_MeasurementTips.CheckedChange += delegate (object s, Switch.CheckedChangeEventArgs e)
            {
                m_bMeasurementTips = e.IsChecked;
            };

            m_SW_AutoFinish = FindViewById<Switch>(Resource.Id.SW_AutoFinish);
            m_SW_AutoFinish.CheckedChange += delegate (object s, Switch.CheckedChangeEventArgs e)
            {
                m_bAutoFinish = e.IsChecked;
            };

            // The point-to-point switch has no CheckedChange handler. Its state is read straight
            // from the switch in OnPause and set from the settings in UpdateDisplayedSettings.
            m_SW_ObjectModeP2P = FindViewById<Switch>(Resource.Id.SW_ObjectModeP2P);
            #endregion

            // Settings text.
            #region Settings_Text.
            m_TV_MeasurementUnits = FindViewById<TextView>(Resource.Id.TV_MeasurementUnits);

            m_TV_MeasureUsing = FindViewById<TextView>(Resource.Id.TV_MeasureUsing);

            m_TV_PhoneDimensions = FindViewById<TextView>(Resource.Id.TV_PhoneDimensions);

            m_TV_Sensitivity = FindViewById<TextView>(Resource.Id.TV_Sensitivity);

            m_TV_KeepData = FindViewById<TextView>(Resource.Id.TV_KeepData);
            // The keep-data text and its card are hidden here. That hides the data options dialog
            // reached through CV_KeepData as well.
            m_TV_KeepData.Visibility = ViewStates.Gone;

            m_TV_BravodexAccount = FindViewById<TextView>(Resource.Id.TV_BravodexAccount);
            #endregion

            // Settings buttons.
            #region Settings_Buttons.
            m_CV_MeasurementUnits = FindViewById<CardView>(Resource.Id.CV_MeasurementUnits);
            m_CV_MeasurementUnits.Click += M_CV_MeasurementUnits_Click;

            m_CV_Sounds = FindViewById<CardView>(Resource.Id.CV_Sounds);
            m_CV_Sounds.Click += delegate
            {
                // Flips the switch. Its CheckedChange handler then updates m_bSounds, so the card
                // and the switch stay in step.
                m_SW_Sounds.Checked = (m_SW_Sounds.Checked) ? false : true;
            };

            m_CV_MeasurementTips = FindViewById<CardView>(Resource.Id.CV_MeasurementTips);
            m_CV_MeasurementTips.Click += delegate
            {
                m_SW_MeasurementTips.Checked = (m_SW_MeasurementTips.Checked) ? false : true;
            };

            m_CV_AutoFinish = FindViewById<CardView>(Resource.Id.CV_AutoFinish);
            m_CV_AutoFinish.Click += delegate
            {
                m_SW_AutoFinish.Checked = (m_SW_AutoFinish.Checked) ? false : true;
            };

            m_CV_BravodexAccount = FindViewById<CardView>(Resource.Id.CV_BravodexAccount);
            m_CV_BravodexAccount.Click += M_CV_BravodexAccount_Click;

            m_CV_MeasureUsing = FindViewById<CardView>(Resource.Id.CV_MeasureUsing);
            m_CV_MeasureUsing.Click += M_CV_MeasureUsing_Click;

            m_CV_PhoneDimensions = FindViewById<CardView>(Resource.Id.CV_PhoneDimensions);
            m_CV_PhoneDimensions.Click += M_CV_PhoneDimensions_Click;

            m_CV_Sensitivity = FindViewById<CardView>(Resource.Id.CV_Sensitivity);
            m_CV_Sensitivity.Click += M_CV_Sensitivity_Click;

            m_CV_CalibrationPhone = FindViewById<CardView>(Resource.Id.CV_CalibrationPhone);
            m_CV_CalibrationPhone.Click += M_CV_CalibrationPhone_Click;

            m_CV_3DDataOptions = FindViewById<CardView>(Resource.Id.CV_3DDataOptions);
            m_CV_ObjectModeP2P = FindViewById<CardView>(Resource.Id.CV_ObjectModeP2P);
            // These two cards start hidden. UpdateDisplayedSettings only ever hides them again, so
            // they stay out of view in every measuring mode.
            m_CV_3DDataOptions.Visibility = ViewStates.Gone;
            m_CV_ObjectModeP2P.Visibility = ViewStates.Gone;

            m_CV_MMO = FindViewById<CardView>(Resource.Id.CV_MMO);
            m_CV_MMO.Click += M_CV_MMO_Click;

            m_CV_KeepData = FindViewById<CardView>(Resource.Id.CV_KeepData);
            m_CV_KeepData.Click += M_CV_KeepData_Click;
            m_CV_KeepData.Visibility = ViewStates.Gone;

            m_CV_SavedMeasurementOptions = FindViewById<CardView>(Resource.Id.CV_SavedMeasurementOptions);
            m_CV_SavedMeasurementOptions.Click += M_CV_SavedMeasurementOptions_Click;

            m_CV_Tutorial = FindViewById<CardView>(Resource.Id.CV_Tutorial);
            m_CV_Tutorial.Click += M_CV_Tutorial_Click;

            m_CV_Achievements = FindViewById<CardView>(Resource.Id.CV_Achievements);
            m_CV_Achievements.Click += M_CV_Achievements_Click;

            m_CV_About = FindViewById<CardView>(Resource.Id.CV_About);
            m_CV_About.Click += M_CV_About_Click;

            m_CV_Support = FindViewById<CardView>(Resource.Id.CV_Support);
            m_CV_Support.Click += M_CV_Support_Click;

            m_CV_TellFriend = FindViewById<CardView>(Resource.Id.CV_TellFriend);
            m_CV_TellFriend.Click += M_CV_TellFriend_Click;

            m_CV_ResetDefaults = FindViewById<CardView>(Resource.Id.CV_ResetDefaults);
            m_CV_ResetDefaults.Click += M_CV_ResetDefaults_Click;

            m_CV_Developer = FindViewById<CardView>(Resource.Id.CV_Developer);
            m_CV_Developer.Click += M_CV_Developer_Click;
            // The developer card is shown only when the settings allow the secret menu. Its click
            // handler checks again before opening anything.
            if (!Bravodex.Classes.GlobalItems.S.IsSecretMenuAllowed())
            {
                m_CV_Developer.Visibility = ViewStates.Gone;
            }
            #endregion

            m_IV_CalibratedPhone = FindViewById<ImageView>(Resource.Id.IV_CalibratedPhone);

            // Must stay the last statement, so it is set only once every field the lifecycle
            // handlers use has been assigned.
            flagCreated = true;
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Runs on every pause, including when a child activity opened from this screen comes
            // to the front. Changes are written before the user leaves.
            if (flagCreated)
            {
                // Save phone settings.
                bool flagSave = false;

                // Each comparison is made before the assignment and ORed into flagSave. For
                // example, if only Sounds went from false to true, flagSave becomes true and one
                // Save call stores all three values.
                flagSave |= Bravodex.Classes.GlobalItems.S.FlagSounds != m_SW_Sounds.Checked;
                Bravodex.Classes.GlobalItems.S.FlagSounds = m_SW_Sounds.Checked;

                flagSave |= Bravodex.Classes.GlobalItems.S.FlagMeasuringCritique != m_SW_MeasurementTips.Checked;
                Bravodex.Classes.GlobalItems.S.FlagMeasuringCritique = m_SW_MeasurementTips.Checked;

                flagSave |= Bravodex.Classes.GlobalItems.S.FlagAutoFinish != m_SW_AutoFinish.Checked;
                Bravodex.Classes.GlobalItems.S.FlagAutoFinish = m_SW_AutoFinish.Checked;

                // Only a real change of point-to-point mode triggers a recalculation, because
                // every saved measurement has to be corrected again.
                if (Bravodex.Classes.GlobalItems.S.FlagObjPoint2Point != m_SW_ObjectModeP2P.Checked)
                {
                    flagSave = true;

                    Bravodex.Classes.GlobalItems.S.FlagObjPoint2Point = m_SW_ObjectModeP2P.Checked;

                    // A failure while recalculating is reported through analytics and not
                    // rethrown, so the settings below are still saved and the pause goes on.
                    try
                    {
                        // Recalculate saved measurements.
                        if (Bravodex.Classes.GlobalItems.Measurements.Count > 0)
                        {
                            foreach (Model.Measurement m in Bravodex.Classes.GlobalItems.Measurements)
                            {
                                m.CorrectObjP2P(this);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Bravodex.Classes.BravodexAnalytics.HandleException("ActivitySettingsMain", "RecalcObjP2P", e, null);
                    }
                }

                // Nothing is written to storage if no value changed.
                if (flagSave)
                {
                    Bravodex.Classes.GlobalItems.S.Save();
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (flagCreated)
            {
                // In case we got terminated, restart a clean settings file.
                if (Bravodex.Classes.GlobalItems.S == null)
                {
                    Bravodex.Classes.UtilityClass.StartupPrep(this);
                }

                // Reaching this screen clears the first-time flag once, and it is saved at once.
                if (Bravodex.Classes.GlobalItems.S.FlagFirstTime)
                {
                    Bravodex.Classes.GlobalItems.S.FlagFirstTime = false;
                    Bravodex.Classes.GlobalItems.S.Save();
                }

                // Only way we should have an invalid object here, should be if everything gets deleted.
                Bravodex.Classes.GlobalItems.CheckValidMeasureUsing();

                // Force account check to return back to Settings screen.
                Bravodex.Classes.GlobalItems.FlagEditAccount = false;

                // Redrawing on every resume picks up changes made in the child activities opened
                // from this screen, such as units, device or dimensions.
                UpdateDisplayedSettings();

                // Just in case we just came back from Universal Measuring.
                Bravodex.Classes.GlobalItems.FlagBackFromUniversal = false;
            }
        }

        /// <summary>
        /// Copies the current shared settings into every label, card visibility, icon and switch on
        /// this screen. It is called on each resume and after each dialog that changes a setting.
        /// It reads GlobalItems.S without a null check, so the settings must already exist.
        /// </summary>
        private void UpdateDisplayedSettings()
        {
            if (Bravodex.Classes.GlobalItems.Unit_Linear != null)
            {
                m_TV_MeasurementUnits.Text = Bravodex.Classes.GlobalItems.Unit_Linear.UserList;
            }
            else
            {
                m_TV_MeasurementUnits.Text = GetString(Resource.String.str_Error);
            }

            // Metric dimensions are rounded to the nearest 0.5. For example, a length of 146.7
            // gives 146.7 / 0.5 = 293.4, which rounds to 293, times 0.5 = 146.5, shown as "146.5
            // mm". Math.Round here rounds exact halves to the even number, so 146.75 gives 293.5,
            // then 294, then "147.0 mm".
            if (Bravodex.Classes.GlobalItems.S.MetricUnits == true)
            {
                double dLength = Math.Round(Bravodex.Classes.GlobalItems.S.CaseLength / 0.5) * 0.5;
                double dWidth = Math.Round(Bravodex.Classes.GlobalItems.S.CaseWidth / 0.5) * 0.5;
                double dDepth = Math.Round(Bravodex.Classes.GlobalItems.S.CaseDepth / 0.5) * 0.5;

                m_TV_PhoneDimensions.Text = dLength.ToString("N1") + " x " + dWidth.ToString("N1") + " x " + dDepth.ToString("N1") + " mm";
            }
            else
            {
                // Stored dimensions are in millimetres, as the metric branch shows. This factor
                // converts them to inches, and the result is rounded to the nearest 0.02 in. For
                // example, 146.7 mm becomes about 5.7756 in; / 0.02 = 288.78, rounded to 289,
                // times 0.02 = 5.78, shown as "5.78 in".
                double dLengthIn = Bravodex.Classes.GlobalItems.S.CaseLength * 0.0393701009452343;
                double dWidthIn = Bravodex.Classes.GlobalItems.S.CaseWidth * 0.0393701009452343;
                double dDepthIn = Bravodex.Classes.GlobalItems.S.CaseDepth * 0.0393701009452343;

                dLengthIn = Math.Round(dLengthIn / 0.02, 0) * 0.02;
                dWidthIn = Math.Round(dWidthIn / 0.02, 0) * 0.02;
                dDepthIn = Math.Round(dDepthIn / 0.02, 0) * 0.02;

                m_TV_PhoneDimensions.Text = dLengthIn.ToString("N2") + " x " + dWidthIn.ToString("N2") + " x " + dDepthIn.ToString("N2") + " in";
            }

            // The email is shown only when there is both a positive database user ID and an email.
            // Otherwise the no-account text is shown.
            if (Bravodex.Classes.GlobalItems.S.UserID_DB > 0 && !string.IsNullOrEmpty(Bravodex.Classes.GlobalItems.S.UserEmail))
            {
                m_TV_BravodexAccount.Text = Bravodex.Classes.GlobalItems.S.UserEmail;
            }
            else
            {
                m_TV_BravodexAccount.Text = GetString(Resource.String.ActLoginRegister_NoAccount);
            }

            m_CV_MMO.Visibility = ViewStates.Visible;

            // The checks run in order, so BLE wins over the phone flag when both are set, and MMO
            // is the fallback when neither is set. Only the phone mode shows the dimension,
            // sensitivity and calibration cards. In the BLE branch the 3D and point-to-point cards
            // are left as they already are.
            if (Bravodex.Classes.GlobalItems.S.FlagUseBLE)
            {
                // Bluetooth unit.
                m_TV_MeasureUsing.Text = Bravodex.Classes.GlobalItems.S.BleDeviceName;
                m_CV_PhoneDimensions.Visibility = ViewStates.Gone;
                m_CV_Sensitivity.Visibility = ViewStates.Gone;
                m_CV_CalibrationPhone.Visibility = ViewStates.Gone;
            }
            else if (Bravodex.Classes.GlobalItems.S.FlagUsePhone)
            {
                // Phone.
                m_TV_MeasureUsing.Text = Bravodex.Classes.GlobalItems.DI.Name;
                m_CV_PhoneDimensions.Visibility = ViewStates.Visible;
                m_CV_Sensitivity.Visibility = ViewStates.Visible;
                m_CV_CalibrationPhone.Visibility = ViewStates.Visible;

                m_CV_3DDataOptions.Visibility = ViewStates.Gone;
                m_CV_ObjectModeP2P.Visibility = ViewStates.Gone;
            }
            else
            {
                // MMO.
                m_TV_MeasureUsing.Text = GetString(Resource.String.ActMeasureMain_MMO);
                m_CV_PhoneDimensions.Visibility = ViewStates.Gone;
                m_CV_Sensitivity.Visibility = ViewStates.Gone;
                m_CV_CalibrationPhone.Visibility = ViewStates.Gone;
                m_CV_3DDataOptions.Visibility = ViewStates.Gone;
                m_CV_ObjectModeP2P.Visibility = ViewStates.Gone;
            }

            // Levels 0, 1 and 2 map to the same three labels offered in the sensitivity dialog.
            // Any other stored value shows the error text.
            switch (Bravodex.Classes.GlobalItems.S.SensitivityLevel)
            {
                case 0:
                    m_TV_Sensitivity.Text = GetString(Resource.String.str_SensitivityElit);
                    break;
                case 1:
                    m_TV_Sensitivity.Text = GetString(Resource.String.str_SensitivityMedium);
                    break;
                case 2:
                    m_TV_Sensitivity.Text = GetString(Resource.String.str_SensitivityLow);
                    break;
                default:
                    m_TV_Sensitivity.Text = GetString(Resource.String.str_Error);
                    break;
            }

            if (Bravodex.Classes.GlobalItems.S.FlagCalibrated)
            {
                m_IV_CalibratedPhone.SetImageDrawable(GetDrawable(Resource.Drawable.aaa_CalibrateDataReceived));
            }
            else
            {
                m_IV_CalibratedPhone.SetImageDrawable(GetDrawable(Resource.Drawable.aaa_CalibrateData));
            }

            // Setting Checked fires the CheckedChange handlers. Since the working copies are
            // written back unchanged, those handlers leave them as they are.
            m_SW_Sounds.Checked = m_bSounds;
            m_SW_MeasurementTips.Checked = m_bMeasurementTips;
            m_SW_AutoFinish.Checked = m_bAutoFinish;
            m_SW_ObjectModeP2P.Checked = Bravodex.Classes.GlobalItems.S.FlagObjPoint2Point;
        }

        /// <summary>
        /// Only the toolbar's home button is handled, by closing this screen. Other items return
        /// false without calling the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            bool handled = false;

            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Finish();

                    handled = true;
                    break;
            }

            return handled;
        }

        void M_CV_BravodexAccount_Click(object sender, EventArgs e)
        {
            // The flag tells the login screen this is an account edit. OnResume clears it when the
            // user comes back here.
            Bravodex.Classes.GlobalItems.FlagEditAccount = true;
            StartActivity(typeof(ActivityLoginRegister));
        }

        void M_CV_MMO_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(ActivityMMO));
        }

        void M_CV_Developer_Click(object sender, EventArgs e)
        {
            // Checked again at click time, so the secret menu opens only while the settings still
            // allow it, even though the card is hidden otherwise.
            if (Bravodex.Classes.GlobalItems.S.IsSecretMenuAllowed())
            {
                StartActivity(typeof(SecretMenuActivity));
            }
        }

        void M_CV_ResetDefaults_Click(object sender, EventArgs e)
        {
            CreateResetDefaultsDialog();
        }

        void M_CV_TellFriend_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(TellFriendActivity));
        }

        void M_CV_Support_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(SendDataMenuActivity));
        }

        void M_CV_About_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(AboutActivity));
        }

        void M_CV_Achievements_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(AchievementsActivity));
        }

        void M_CV_Tutorial_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(TutMenuActivity));
        }

        void M_CV_SavedMeasurementOptions_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(SavedMeasurementsOptionsActivity));
        }

        void M_CV_KeepData_Click(object sender, EventArgs e)
        {
            CreateDataSelectDialog();
        }

        /// <summary>
        /// The return target is set before the calibration screen starts, so that screen can send
        /// the user back to Settings.
        /// </summary>
        void M_CV_CalibrationPhone_Click(object sender, EventArgs e)
        {
            Bravodex.Classes.GlobalItems.eMeasureUsingReturnTo = Bravodex.Classes.GlobalItems.MeasureUsingReturnTo.Settings;
            StartActivity(typeof(CalibrateActivity));
        }

        void M_CV_Sensitivity_Click(object sender, EventArgs e)
        {
            CreateSensitivityDialog();
        }

        void M_CV_PhoneDimensions_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(PhoneDimensionsActivity));
        }

        void M_CV_MeasureUsing_Click(object sender, EventArgs e)
        {
            // Like calibration, the measuring device picker is told to return to Settings. After
            // return, OnResume runs CheckValidMeasureUsing and redraws the device text and cards.
            Bravodex.Classes.GlobalItems.eMeasureUsingReturnTo = Bravodex.Classes.GlobalItems.MeasureUsingReturnTo.Settings;
            StartActivity(typeof(ActivityMeasureUsing));
        }

        void M_CV_MeasurementUnits_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(ActivitySettingsMeasuringUnits));
        }

        void SwAutoFinish_CheckedChange(object sender, Switch.CheckedChangeEventArgs e)
        {
            m_CV_PhoneDimensions.Visibility = (e.IsChecked) ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Builds one of two dialogs. When the secret menu is allowed, it offers a three-item list
        /// that sets the two debug-data flags together. Otherwise it shows only an information
        /// message with an OK button.
        /// </summary>
        private void CreateDataSelectDialog()
        {
            var dialog = new Android.Support.V7.App.AlertDialog.Builder(this);

            if (Bravodex.Classes.GlobalItems.S.IsSecretMenuAllowed())
            {
                dialog.SetTitle("Select Data Option:");

                string[] items = new string[] { "Do not keep any support data", "Keep last measurement for support", "Developer mode" };

                dialog.SetItems(items, delegate (object s, DialogClickEventArgs e)
                {
                    // Item index to flags: 0 keeps nothing (both false); 1 keeps debug data only;
                    // 2 sets both keep-debug-data and save-all-CSV. These flags are changed in
                    // memory only; nothing here calls Save.
                    if (e.Which == 0)
                    {
                        Bravodex.Classes.GlobalItems.S.FlagKeepDebugData = false;
                        Bravodex.Classes.GlobalItems.S.FlagSaveAllCSV = false;
                    }
                    else if (e.Which == 1)
                    {
                        Bravodex.Classes.GlobalItems.S.FlagKeepDebugData = true;
                        Bravodex.Classes.GlobalItems.S.FlagSaveAllCSV = false;
                    }
                    else if (e.Which == 2)
                    {
                        Bravodex.Classes.GlobalItems.S.FlagKeepDebugData = true;
                        Bravodex.Classes.GlobalItems.S.FlagSaveAllCSV = true;
                    }

                    UpdateDisplayedSettings();
                });

                // Cancel only closes the dialog and changes nothing.
                dialog.SetNegativeButton(Resource.String.str_Cancel, delegate
                {
                    return;
                });
            }
            else
            {
                dialog.SetTitle("Data Options:");
                dialog.SetMessage("Your last measurement will be stored encrypted for Support purposes. Other options are not available in this preview version.");

                dialog.SetNeutralButton(Resource.String.str_Ok, delegate
                {
                    return;
                });
            }

            dialog.Show();
        }

        /// <summary>
        /// Offers six circle result modes. The list position of the tapped item becomes
        /// CircleResultMode (0 to 5), in the same order that GetCircleResultModeString maps back to
        /// text.
        /// </summary>
        private void CreateCircleResultModeDialog()
        {
            var dialog = new Android.Support.V7.App.AlertDialog.Builder(this);
            dialog.SetTitle(Resource.String.str_MeasureCircleModeDesc);

            string[] items = new string[]
            {
                GetString(Resource.String.str_CircleModeBothPoints),
                GetString(Resource.String.str_CircleModeBothCircle),
                GetString(Resource.String.str_CircleModePointDiameter),
                GetString(Resource.String.str_CircleModeCirclePointDiameter),
                GetString(Resource.String.str_CircleModeOutsideInside),
                GetString(Resource.String.str_CircleModeInsideOutside),
            };

            dialog.SetItems(items, delegate (object s, DialogClickEventArgs e)
            {
                // The chosen mode is stored in memory and the screen is redrawn; nothing here
                // calls Save.
                Bravodex.Classes.GlobalItems.S.CircleResultMode = e.Which;
                UpdateDisplayedSettings();
            });

            dialog.SetNegativeButton(Resource.String.str_Cancel, delegate
            {
                return;
            });

            dialog.Show();
        }

        /// <summary>
        /// Asks for confirmation first. Only the Yes button reaches OnDialogReset, which wipes
        /// saved measurements and settings; Cancel does nothing.
        /// </summary>
        private void CreateResetDefaultsDialog()
        {
            var dialog = new Android.Support.V7.App.AlertDialog.Builder(this);
            dialog.SetTitle(Resource.String.ActSettingsMain_ResetTitle);
            dialog.SetMessage(Resource.String.ActSettingsMain_ResetMsg);

            dialog.SetNegativeButton(Resource.String.str_Cancel, OnDialogCancel);

            dialog.SetPositiveButton(Resource.String.str_Yes, OnDialogReset);

            dialog.Show();
        }

        /// <summary>
        /// Shows a radio-button dialog seeded with the current sensitivity level. Radio clicks
        /// change only lastSensitivity, so Cancel leaves the stored level as it was, and OK commits
        /// it through OnDialogSensitivity.
        /// </summary>
        private void CreateSensitivityDialog()
        {
            dialogCode = 1;

            var dialog = new Android.Support.V7.App.AlertDialog.Builder(this);
            dialog.SetTitle(Resource.String.str_Sensitivity);

            string[] items = new string[] { GetString(Resource.String.str_SensitivityElit) , GetString(Resource.String.str_SensitivityMedium), GetString(Resource.String.str_SensitivityLow) };

            View view = LayoutInflater.Inflate(Resource.Layout.dialog_sensitivity, null);
            dialog.SetView(view);

            // Setup radio mode.
            RadioButton radModeElit = view.FindViewById<RadioButton>(Resource.Id.RadModeElit);
            // Each radio button writes its level index; these indices must match the switch below
            // and the labels in UpdateDisplayedSettings.
            radModeElit.Click += delegate
            {
                lastSensitivity = 0;
            };
            RadioButton radModeMedium = view.FindViewById<RadioButton>(Resource.Id.RadModeMedium);
            radModeMedium.Click += delegate
            {
                lastSensitivity = 1;
            };
            RadioButton radModeLow = view.FindViewById<RadioButton>(Resource.Id.RadModeLow);
            radModeLow.Click += delegate
            {
                lastSensitivity = 2;
            };

            // Checks the radio button for the stored level. An out-of-range stored level is reset
            // to 0 in memory, and the first button is checked.
            switch (Bravodex.Classes.GlobalItems.S.SensitivityLevel)
            {
                case 0:
                    radModeElit.Checked = true;
                    break;
                case 1:
                    radModeMedium.Checked = true;
                    break;
                case 2:
                    radModeLow.Checked = true;
                    break;
                default:
                    Bravodex.Classes.GlobalItems.S.SensitivityLevel = 0;
                    radModeElit.Checked = true;
                    break;
            }

            // Just in case settings change, use a local variable.
            lastSensitivity = Bravodex.Classes.GlobalItems.S.SensitivityLevel;

            dialog.SetNegativeButton(Resource.String.str_Cancel, OnDialogCancel);

            // OK commits lastSensitivity; it stays the stored level if no radio button was
            // clicked.
            dialog.SetPositiveButton(Resource.String.str_Ok, OnDialogSensitivity);

            dialog.Show();
        }


        /// <summary>
        /// Writes the chosen level to the settings, saves at once and redraws, so the sensitivity
        /// label shows the new level.
        /// </summary>
        public void OnDialogSensitivity (object sender, DialogClickEventArgs e)
        {
            Bravodex.Classes.GlobalItems.S.SensitivityLevel = lastSensitivity;
            Bravodex.Classes.GlobalItems.S.Save();
            UpdateDisplayedSettings();
        }

        /// <summary>
        /// Clears every saved measurement and exports the now empty set, then resets all settings.
        /// Only the high precision flag is kept: it is read before Reset and written back
        /// afterwards, with an extra Save, only when it was true. Last, it refreshes the screen and
        /// opens MainActivity with ClearTop.
        /// </summary>
        public void OnDialogReset(object sender, DialogClickEventArgs e)
        {
            // Clear all saved measurements.
            Bravodex.Classes.GlobalItems.Bravodexs.Clear();
            Bravodex.Classes.GlobalItems.Bravodexs.Export();

            // Reset settings.
            bool FlagHighPrecision = Bravodex.Classes.GlobalItems.S.FlagHighPrecisionUnits;
            Bravodex.Classes.GlobalItems.S.Reset();
            if (FlagHighPrecision)
            {
                Bravodex.Classes.GlobalItems.S.FlagHighPrecisionUnits = FlagHighPrecision;
                Bravodex.Classes.GlobalItems.S.Save();
            }

            // These switches are set before UpdateDisplayedSettings on purpose. Their
            // CheckedChange handlers copy the reset values into the working copies, and
            // UpdateDisplayedSettings then writes those same values back into the switches. In the
            // other order, the redraw would bring back the pre-reset choices.
            m_SW_AutoFinish.Checked = Bravodex.Classes.GlobalItems.S.FlagAutoFinish;
            m_SW_Sounds.Checked = Bravodex.Classes.GlobalItems.S.FlagSounds;
            m_SW_MeasurementTips.Checked = Bravodex.Classes.GlobalItems.S.FlagMeasuringCritique;
            UpdateDisplayedSettings();

            Toast.MakeText(this, Resource.String.ActSettingsMain_ResetDone, ToastLength.Long).Show();

            // Restart app.
            var mainIntent = new Intent(this, typeof(MainActivity));
            mainIntent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(mainIntent);
        }

        /// <summary>
        /// Shared no-op handler for the Cancel buttons of the reset and sensitivity dialogs.
        /// </summary>
        public void OnDialogCancel (object sender, DialogClickEventArgs e)
        {
        }

        /// <summary>
        /// Dialog listener callback. It stores the clicked index as the sensitivity level only
        /// while dialogCode is 1, the value set when the sensitivity dialog is built.
        /// </summary>
        public void OnClick(IDialogInterface dialog, int which)
        {
            if (dialogCode == 1)
                Bravodex.Classes.GlobalItems.S.SensitivityLevel = which;
        }

        /// <summary>
        /// Maps a circle result mode index to its display text, in the same order as the list in
        /// CreateCircleResultModeDialog. Any value outside 1 to 5, negative ones included, falls
        /// through to the mode 0 text.
        /// </summary>
        internal string GetCircleResultModeString(int mode)
        {
            switch (mode)
            {
                case 0:
                default:
                    return GetString(Resource.String.str_CircleModeBothPoints);
                case 1:
                    return GetString(Resource.String.str_CircleModeBothCircle);
                case 2:
                    return GetString(Resource.String.str_CircleModePointDiameter);
                case 3:
                    return GetString(Resource.String.str_CircleModeCirclePointDiameter);
                case 4:
                    return GetString(Resource.String.str_CircleModeOutsideInside);
                case 5:
                    return GetString(Resource.String.str_CircleModeInsideOutside);
            }
        }
    }
}
