/*
 * Shows and edits the app's settings stored in GlobalItems.S. OnCreate binds the custom setting
 * rows from the layout, gives them labels and text sizes, sets the three toggles from the stored
 * flags and registers the activity as the click listener. OnResume rebuilds the unit lists and
 * refreshes each row's subtext, and OnPause copies the toggles back and saves only if one changed.
 * Row taps either start another activity or open a dialog whose OK handler writes to
 * GlobalItems.S, saves and refreshes the rows; dialogCode tells the shared single-choice callback
 * which dialog is open.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Bravodex.Classes;
using Bravodex.Views;
using Math = System.Math;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Bravodex.Activities {
	[Activity (Label="Settings", ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait)]			
	public class SettingsActivity : AppCompatActivity, View.IOnClickListener, IDialogInterfaceOnClickListener {

		SettingsWithSubView _phoneDim;
		SettingsWithSubView _units;
		/// <summary>
		/// Parallel to unitsArrayInternal: the entry at the same index is the label shown for the
		/// unit key stored there. Both lists are rebuilt by CreateUnitsLists on every resume.
		/// </summary>
		List<string> unitsArrayUser;
		List<string> unitsArrayInternal;
		SettingsWithSubView _sensitivity;
		SettingsImageView _calibrate;
		SettingsOnOffView _sounds;
		SettingsOnOffView _measTips;
		SettingsOnOffView _autoFin;
		SettingsWithSubView _support;
		SettingsButton _about;
		SettingsButton _accessory;
		SettingsButton _tutorial;
		SettingsButton _savedMeasOpt;
		SettingsButton _buttonTellFriend;
		SettingsButton _achieve;
		SettingsWithSubView _secret;
		SettingsButton _resetDef;

		const int BLE_PERMISSION_CODE = 1001;
		const int BLE_ENABLE_CODE = 1002;

		/// <summary>
		/// Pending index into the unit lists while the units dialog is open; it is -1 when the
		/// stored unit is not in the current list.
		/// </summary>
		int lastUnitSelection;
		/// <summary>
		/// Pending sensitivity level from the radio buttons, written to settings only when OK is
		/// pressed.
		/// </summary>
		int lastSensitivity;
		/// <summary>
		/// Set only at the end of OnCreate, so OnPause and OnResume skip their work when OnCreate
		/// returned early through StartupPrep and no views were bound.
		/// </summary>
		bool flagCreated = false;

		/// <summary>
		/// 0 while the units dialog is open and 1 for the sensitivity dialog; it routes
		/// OnClick(IDialogInterface, int).
		/// </summary>
		int dialogCode;

		#region Lifecycle
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			// Without loaded settings, startup preparation takes over and no views are bound,
			// leaving flagCreated false.
			if (GlobalItems.S == null) {
				UtilityClass.StartupPrep (this);
				return;
			}

			// A layout inflation failure is reported to analytics and is not rethrown.
			try {
				SetContentView (Resource.Layout.SettingsLayout);
			} catch (Exception ex) {
				BravodexAnalytics.HandleException ("SettingsActivity", "OnCreate", ex, null);
			}

			UtilityClass.AddNavBar (this, GetString(Resource.String.settings_menu_title), true);

			_phoneDim = FindViewById<SettingsWithSubView> (Resource.Id.phoneDimensions);
			_phoneDim.MainText = GetString (Resource.String.phone_dims_title);
			_phoneDim.MainTextSize = 20;
			_phoneDim.SubTextSize = 14;
			_phoneDim.SetOnClickListener (this);

			_units = FindViewById<SettingsWithSubView> (Resource.Id.units);
			_units.MainText = GetString (Resource.String.units_label);
			_units.MainTextSize = 20;
			_units.SubTextSize = 14;
			_units.SetOnClickListener (this);

			_sensitivity = FindViewById<SettingsWithSubView> (Resource.Id.sensitivity);
			_sensitivity.MainText = GetString (Resource.String.sensitivity_label);
			_sensitivity.MainTextSize = 20; 
			_sensitivity.SubTextSize = 14;
			_sensitivity.SetOnClickListener (this);

			_calibrate = FindViewById<SettingsImageView> (Resource.Id.calibrate);
			_calibrate.Text = GetString (Resource.String.calibrate_label);
			_calibrate.TextSize = 20;
			_calibrate.SetOnClickListener (this);

			_sounds = FindViewById<SettingsOnOffView> (Resource.Id.soundToggle);
			_sounds.Text = GetString (Resource.String.sounds_label);
			_sounds.TextSize = 20;
			// Toggle states are read from settings here and written back in OnPause, not on each
			// tap.
			_sounds.Checked = GlobalItems.S.FlagSounds;

			_measTips = FindViewById<SettingsOnOffView> (Resource.Id.measTipToggle);
			_measTips.Text = GetString (Resource.String.meas_tips_label);
			_measTips.TextSize = 20;
			_measTips.Checked = GlobalItems.S.FlagMeasuringCritique;

			_autoFin = FindViewById<SettingsOnOffView> (Resource.Id.autoFinToggle);
			_autoFin.Text = GetString (Resource.String.auto_finish_label);
			_autoFin.TextSize = 20;
			_autoFin.Checked = GlobalItems.S.FlagAutoFinish;

			_support = FindViewById<SettingsWithSubView> (Resource.Id.supportButton);
			_support.MainText = GetString (Resource.String.support_label);
			_support.MainTextSize = 20;
			_support.SubText = GetString (Resource.String.sendData);
			_support.SubTextSize = 14;
			_support.SetOnClickListener (this);

			_buttonTellFriend = FindViewById<SettingsButton> (Resource.Id.tellFriendButton);
			_buttonTellFriend.MainText = GetString (Resource.String.tell_friend_button_title);
			_buttonTellFriend.MainTextSize = 20;
			_buttonTellFriend.RightArrowTextSize = 24;
			_buttonTellFriend.SetOnClickListener (this);

			_about = FindViewById<SettingsButton> (Resource.Id.aboutButton);
			_about.MainText = GetString (Resource.String.about_label);
			_about.MainTextSize = 20;
			_about.RightArrowTextSize = 24;
			_about.SetOnClickListener (this);

			_savedMeasOpt = FindViewById<SettingsButton> (Resource.Id.savedMeasOpt);
			_savedMeasOpt.MainText = GetString (Resource.String.saved_meas_options_label);
			_savedMeasOpt.MainTextSize = 20;
			_savedMeasOpt.RightArrowTextSize = 24;
			_savedMeasOpt.SetOnClickListener (this);

			_tutorial = FindViewById<SettingsButton> (Resource.Id.tutorialButton);
			_tutorial.MainText = GetString (Resource.String.tutorial_label);
			_tutorial.MainTextSize = 20;
			_tutorial.RightArrowTextSize = 24;
			_tutorial.SetOnClickListener (this);

			_achieve = FindViewById<SettingsButton> (Resource.Id.achieveButton);
			_achieve.MainText = GetString (Resource.String.achieve_title);
			_achieve.MainTextSize = 20;
			_achieve.RightArrowTextSize = 24;
			_achieve.SetOnClickListener (this);

			_accessory = FindViewById<SettingsButton> (Resource.Id.accessoryButton);
			_accessory.MainText = GetString (Resource.String.accessory_label);
			_accessory.MainTextSize = 20;
			_accessory.RightArrowTextSize = 24;
			_accessory.SetOnClickListener (this);

			_secret = FindViewById<SettingsWithSubView> (Resource.Id.secret);
			// The test row gets text and a click listener only when allowed; otherwise it is
			// hidden with Gone and never reports clicks.
			if (GlobalItems.S.IsSecretMenuAllowed ()) {
				_secret.MainText = "Secret Menu";
				_secret.MainTextSize = 20;
				_secret.SubText = "For testing purposes only";
				_secret.SubTextSize = 14;
				_secret.SetOnClickListener (this);
			}
			else
				_secret.Visibility = ViewStates.Gone;

			_resetDef = FindViewById<SettingsButton> (Resource.Id.resetDefaultsButton);
			_resetDef.MainText = GetString (Resource.String.reset_defaults_title);
			_resetDef.MainTextSize = 20;
			_resetDef.RightArrowTextSize = 24;
			_resetDef.SetOnClickListener (this);

			flagCreated = true;
		}

		protected override void OnPause() {
			base.OnPause ();
			if (flagCreated) {
				int changed = 0;

				// Each change test must run before the assignment below it. A mismatch ORs 1 into
				// changed, so if only sounds was flipped, changed is 1 and Save runs once.
				changed |= GlobalItems.S.FlagSounds == _sounds.Checked ? 0 : 1;
				GlobalItems.S.FlagSounds = _sounds.Checked;

				changed |= GlobalItems.S.FlagMeasuringCritique == _measTips.Checked ? 0 : 1;
				GlobalItems.S.FlagMeasuringCritique = _measTips.Checked;	

				changed |= GlobalItems.S.FlagAutoFinish == _autoFin.Checked ? 0 : 1;
				GlobalItems.S.FlagAutoFinish = _autoFin.Checked;

				if (changed > 0)
					GlobalItems.S.Save ();
			}
		}

		/// <summary>
		/// Refreshes every row on each resume, so the subtexts match GlobalItems.S after returning
		/// from other screens. CreateUnitsLists must run before ShowUnit, which indexes those
		/// lists.
		/// </summary>
		protected override void OnResume() {
			base.OnResume ();
			Log.Debug ("Bravodex", "SettingsActivity.OnResume()");

			if (flagCreated) {
				if (GlobalItems.S == null) {
					UtilityClass.StartupPrep (this);
				}

				// The first-time flag is cleared and saved once, on the first resume that finds it
				// set.
				if (GlobalItems.S.FlagFirstTime) {
					GlobalItems.S.FlagFirstTime = false;
					GlobalItems.S.Save ();
				}

				CreateUnitsLists ();
				ShowPhoneDimension ();
				ShowUnit ();
				ShowSensitivity ();
				ShowCalibratedStatus ();

				GlobalItems.FlagBackFromUniversal = false;
			}
		}

		public void ShowCalibratedStatus() {
			if (GlobalItems.S.FlagCalibrated)
				_calibrate.Image = Resource.Drawable.greencheckmark;
			else
				_calibrate.Image = Resource.Drawable.redx;
		}

		/// <summary>
		/// Case dimensions are shown as millimetres in the metric branch without conversion. That
		/// branch rounds to 0.5 mm: 71.3 / 0.5 = 142.6, which rounds to 143, giving 71.5.
		/// Math.Round's default rounds halves to even, so 142.5 becomes 142.
		/// </summary>
		public void ShowPhoneDimension() {
			if (GlobalItems.S.MetricUnits) {
				double phoneLength = Math.Round ((GlobalItems.S.CaseLength) / 0.5) * 0.5;
				double phoneWidth = Math.Round ((GlobalItems.S.CaseWidth) / 0.5) * 0.5;
				double phoneDepth = Math.Round ((GlobalItems.S.CaseDepth) / 0.5) * 0.5;
				_phoneDim.SubText = phoneLength.ToString ("N1") + " x " + phoneWidth.ToString ("N1") + " x " + phoneDepth.ToString ("N1") + " mm";
			} else {
				// Converts millimetres to inches (about 1/25.4), then rounds to 0.02 in: 71.5 mm
				// gives 2.815, and 2.815 / 0.02 = 140.75 rounds to 141, which shows as "2.82 in".
				// The "N" formats use the current culture's separators.
				double phoneLength = (GlobalItems.S.CaseLength) * 0.0393701009452343;
				double phoneWidth = (GlobalItems.S.CaseWidth) * 0.0393701009452343;
				double phoneDepth = (GlobalItems.S.CaseDepth) * 0.0393701009452343;
				phoneLength = Math.Round (phoneLength / 0.02) * 0.02;
				phoneWidth = Math.Round (phoneWidth / 0.02) * 0.02;
				phoneDepth = Math.Round (phoneDepth / 0.02) * 0.02;
				_phoneDim.SubText = phoneLength.ToString("N2") + " x " + phoneWidth.ToString ("N2") + " x " + phoneDepth.ToString ("N2") + " in";
			}	
		}

		/// <summary>
		/// Finds the stored unit key in the internal list and shows the label at the same index. A
		/// key missing from the list, such as a high-precision unit while FlagHighPrecisionUnits is
		/// off, shows the not-applicable text.
		/// </summary>
		public void ShowUnit() {
			int index = unitsArrayInternal.IndexOf (GlobalItems.S.Unit);

			if (index >= 0)
				_units.SubText = unitsArrayUser [index];
			else
				_units.SubText = GetString (Resource.String.not_aplet_label);
		}

		/// <summary>
		/// Unknown levels show the not-applicable text and leave the setting unchanged; only
		/// CreateSensitivityDialog corrects them.
		/// </summary>
		public void ShowSensitivity() {
			switch (GlobalItems.S.SensitivityLevel) {
			case GlobalItems.SENSITIVITY_HIGH:
				_sensitivity.SubText = GetString (Resource.String.sensitivity_high_label);
				break;
			case GlobalItems.SENSITIVITY_MEDIUM:
				_sensitivity.SubText = GetString (Resource.String.sensitivity_medium_label);
				break;
			case GlobalItems.SENSITIVITY_LOW:
				_sensitivity.SubText = GetString (Resource.String.sensitivity_low_label);
				break;
			default:
				_sensitivity.SubText = GetString (Resource.String.not_aplet_label);
				break;
			}
		}
			
		/// <summary>
		/// Only the home/up item is handled, and it finishes the activity. Other items return false
		/// without calling the base method.
		/// </summary>
		public override bool OnOptionsItemSelected(IMenuItem item) {
			bool flag = false;

			switch (item.ItemId) {
			case Android.Resource.Id.Home:
				this.Finish ();
				flag = true;
				break;
			}

			return flag;
		}
		#endregion

		#region Settings Button Handling
		/// <summary>
		/// Each row is matched by view id in a separate if. The row flashes first, then starts its
		/// activity or opens its dialog.
		/// </summary>
		public void OnClick(View v) {
			if (v.Id == _phoneDim.Id) {
				_phoneDim.TriggerFlash ();
				StartActivity (typeof (PhoneDimensionsActivity));	
			}

			if (v.Id == _units.Id) {
				_units.TriggerFlash ();
				CreateUnitsDialog ();
			}

			if (v.Id == _sensitivity.Id) {
				_sensitivity.TriggerFlash ();
				CreateSensitivityDialog ();
			}

			if (v.Id == _calibrate.Id) {
				_calibrate.TriggerFlash ();
				StartActivity (typeof (CalibrateActivity));	
			}

			if (v.Id == _support.Id) {
				_support.TriggerFlash ();
				StartActivity (typeof (SendDataMenuActivity));	
			}

			if (v.Id == _about.Id) {
				_about.TriggerFlash ();
				StartActivity (typeof (AboutActivity));	
			}

			if (v.Id == _accessory.Id) {
				_accessory.TriggerFlash ();
				// Postpones the accessory ad by seven days and saves before opening the buy link
				// with an ACTION_VIEW intent.
				GlobalItems.S.ShowAdBravodexOneAfterDate = DateTime.Now.AddDays (7);
				GlobalItems.S.Save ();

				var uri = Android.Net.Uri.Parse (this.GetString(Resource.String.buy_link));
				var intent = new Intent (Intent.ActionView, uri);

				StartActivity (intent);
			}

			if (v.Id == _secret.Id) {
				_secret.TriggerFlash ();
				StartActivity (typeof (SecretMenuActivity));
			}

			if (v.Id == _savedMeasOpt.Id) {
				_savedMeasOpt.TriggerFlash ();
				StartActivity (typeof (SavedMeasurementsOptionsActivity));	
			}

			if (v.Id == _tutorial.Id) {
				_tutorial.TriggerFlash ();
				StartActivity (typeof (TutMenuActivity));	
			}

			if (v.Id == _resetDef.Id) {
				_resetDef.TriggerFlash ();
				CreateResetDefaultsDialog ();
			}

			if (v.Id == _achieve.Id) {
				_achieve.TriggerFlash ();
				StartActivity (typeof (AchievementsActivity));	
			}

			if (v.Id == _buttonTellFriend.Id) {
				_buttonTellFriend.TriggerFlash ();
				StartActivity (typeof (TellFriendActivity));
			}
		}
			
		/// <summary>
		/// OK runs OnDialogReset and Cancel does nothing. This dialog has no item list, so
		/// dialogCode is left unchanged.
		/// </summary>
		private void CreateResetDefaultsDialog() {
			var builder = new AlertDialog.Builder (this);
			builder.SetTitle (Resource.String.reset_defaults_title);
			builder.SetMessage (Resource.String.reset_defaults_message);
			builder.SetNegativeButton (Resource.String.cancel_button_title, OnDialogCancel);
			builder.SetPositiveButton (Resource.String.ok_button_title, OnDialogReset);

			Dialog dialog = builder.Create ();
			dialog.Show();
		}

		private void CreateUnitsDialog() {

			// Set before the dialog opens so that item taps reach the units branch of
			// OnClick(IDialogInterface, int).
			dialogCode = 0;
			var builder = new AlertDialog.Builder (this);
			builder.SetTitle (Resource.String.units_label);

			// Preselects the current unit; -1 from IndexOf means no item starts checked.
			lastUnitSelection = unitsArrayInternal.IndexOf (GlobalItems.S.Unit);

			// Item taps only update lastUnitSelection; nothing is saved until OK.
			builder.SetSingleChoiceItems (unitsArrayUser.ToArray(), lastUnitSelection, this);
			builder.SetNegativeButton (Resource.String.cancel_button_title, OnDialogCancel);
			builder.SetPositiveButton (Resource.String.ok_label, OnDialogOK);

			Dialog dialog = builder.Create ();
			dialog.Show();
		}

		private void CreateSensitivityDialog() {

			// This dialog uses inflated radio buttons rather than SetSingleChoiceItems. Their
			// Click handlers set lastSensitivity.
			dialogCode = 1;
			var builder = new AlertDialog.Builder (this);
			builder.SetTitle (Resource.String.sensitivity_label);

			View sensitivityLayout = this.LayoutInflater.Inflate(Resource.Layout.SensitivityLayout, null);

			builder.SetView (sensitivityLayout);

			RadioButton r0 = sensitivityLayout.FindViewById<RadioButton> (Resource.Id.radio_sensitivity_high);
			r0.Click += (s, e) => {
				lastSensitivity = GlobalItems.SENSITIVITY_HIGH;
			};

			RadioButton r1 = sensitivityLayout.FindViewById<RadioButton> (Resource.Id.radio_sensitivity_medium);
			r1.Click += (s, e) => {
				lastSensitivity = GlobalItems.SENSITIVITY_MEDIUM;
			};

			RadioButton r2 = sensitivityLayout.FindViewById<RadioButton> (Resource.Id.radio_sensitivity_low);
			r2.Click += (s, e) => {
				lastSensitivity = GlobalItems.SENSITIVITY_LOW;
			};

			// Checks the radio button that matches the stored level. An unknown level is changed
			// to HIGH in memory only, and it is saved only if OK is pressed.
			switch (GlobalItems.S.SensitivityLevel) {
			case GlobalItems.SENSITIVITY_HIGH:
				r0.Checked = true;
				break;
			case GlobalItems.SENSITIVITY_MEDIUM:
				r1.Checked = true;
				break;
			case GlobalItems.SENSITIVITY_LOW:
				r2.Checked = true;
				break;
			default:
				GlobalItems.S.SensitivityLevel = GlobalItems.SENSITIVITY_HIGH;
				r0.Checked = true;
				break;
			}
				
			// Seeded after the switch, so pressing OK without a tap keeps the current or corrected
			// level.
			lastSensitivity = GlobalItems.S.SensitivityLevel;

			builder.SetNegativeButton (Resource.String.cancel_button_title, OnDialogCancel);
			builder.SetPositiveButton (Resource.String.ok_label, OnDialogSensitivity);

			Dialog dialog = builder.Create ();
			dialog.Show();
		}

		/// <summary>
		/// which is the tapped item's index. For units it is range-checked against the label list
		/// before it becomes the pending choice; for code 1 it is written directly as the
		/// sensitivity level without saving.
		/// </summary>
		public void OnClick(IDialogInterface dialog, int which) {
			if (dialogCode == 0) {
				if (which >= 0 && which < unitsArrayUser.Count)
					lastUnitSelection = which;
			} else if (dialogCode == 1) {
				GlobalItems.S.SensitivityLevel = which;
			}
		}

		/// <summary>
		/// Applies the pending level, saves, and refreshes the dimension, unit and sensitivity
		/// rows.
		/// </summary>
		public void OnDialogSensitivity(object sender, DialogClickEventArgs e) {
			GlobalItems.S.SensitivityLevel = lastSensitivity;
			GlobalItems.S.Save ();
			ShowPhoneDimension ();
			ShowUnit ();
			ShowSensitivity ();
		}

		/// <summary>
		/// A -1 or out-of-range selection skips the update and only refreshes. MetricUnits is set
		/// to the opposite of UnitConvert.IsImperial for the new key, and ShowPhoneDimension then
		/// uses it to choose mm or inches.
		/// </summary>
		public void OnDialogOK(object sender, DialogClickEventArgs e) {
			if (lastUnitSelection >= 0 && lastUnitSelection < unitsArrayInternal.Count) {
				GlobalItems.S.Unit = unitsArrayInternal [lastUnitSelection];
				GlobalItems.S.MetricUnits = !UnitConvert.IsImperial (GlobalItems.S.Unit);

				GlobalItems.S.Save ();
			}
			ShowPhoneDimension ();
			ShowUnit ();
			ShowSensitivity ();
		}

		/// <summary>
		/// FlagHighPrecisionUnits survives Reset. It is captured first, then restored and saved
		/// only when it was true.
		/// </summary>
		public void OnDialogReset(object sender, DialogClickEventArgs e) {
			bool prec = GlobalItems.S.FlagHighPrecisionUnits;
			GlobalItems.S.Reset ();
			if (prec) {
				GlobalItems.S.FlagHighPrecisionUnits = prec;
				GlobalItems.S.Save ();
			}

			ShowPhoneDimension ();
			ShowUnit ();
			ShowSensitivity ();
			ShowCalibratedStatus ();
			// The toggles must be reset too, or OnPause would copy their old states back into the
			// freshly reset settings.
			_autoFin.Checked = GlobalItems.S.FlagAutoFinish;
			_sounds.Checked = GlobalItems.S.FlagSounds;
			_measTips.Checked = GlobalItems.S.FlagMeasuringCritique;

			Toast.MakeText (this, Resource.String.reset_defaults_toast, ToastLength.Long).Show ();
			// After the toast, ClearTop returns to MainActivity and removes the screens above it.
			Intent intent = new Intent (this, typeof(MainActivity));
			intent.AddFlags (ActivityFlags.ClearTop);
			StartActivity (intent);
		}

		/// <summary>
		/// Intentionally empty; the dialog closes itself.
		/// </summary>
		public void OnDialogCancel(object sender, DialogClickEventArgs e) {
		}
		#endregion

		#region Utility
		/// <summary>
		/// Builds the two parallel lists in a fixed order. High-precision entries are added only
		/// when FlagHighPrecisionUnits is set: 7 entries without it and 14 with it. Indices
		/// therefore shift between modes, which is why the key string is stored and not the index.
		/// Labels show the smallest step in the current UI culture, for example "0.01 m" or "0,01
		/// m", while keys use InvariantCulture so stored strings are the same in every locale.
		/// </summary>
		private void CreateUnitsLists() {
			unitsArrayInternal = new List<string> ();
			unitsArrayUser = new List<string>();

			if (GlobalItems.S.FlagHighPrecisionUnits) {
				double u0Val = 0.0010;
				unitsArrayUser.Add (u0Val.ToString ("N3", CultureInfo.CurrentUICulture) + " m");
				u0Val = 99.999;
				unitsArrayInternal.Add ("m " + u0Val.ToString ("N3", CultureInfo.InvariantCulture));
			}

			double u1Val = 0.010;
			unitsArrayUser.Add (u1Val.ToString("N2", CultureInfo.CurrentUICulture) + " m");
			u1Val = 99.99;
			unitsArrayInternal.Add ("m " + u1Val.ToString ("N2", CultureInfo.InvariantCulture));
		
			double u2Val = 0.10;
			unitsArrayUser.Add (u2Val.ToString ("N1", CultureInfo.CurrentUICulture) + " m");
			u2Val = 99.9;
			unitsArrayInternal.Add ("m " + u2Val.ToString ("N1", CultureInfo.InvariantCulture));

			if (GlobalItems.S.FlagHighPrecisionUnits) {
				double u4Val = 0.10;
				unitsArrayUser.Add (u4Val.ToString("N1", CultureInfo.CurrentUICulture) + " cm");
				u4Val = 9999.9;
				// With InvariantCulture, N1 inserts a group separator, so this key is "cm
				// 9,999.9".
				unitsArrayInternal.Add ("cm " + u4Val.ToString ("N1", CultureInfo.InvariantCulture));
			}

			int u5Val = 0001;
			unitsArrayUser.Add (u5Val.ToString ("N0", CultureInfo.CurrentUICulture) + " cm");
			u5Val = 9999;
			// N0 adds a group separator here too, so the key is "cm 9,999"; the hard-coded
			// imperial keys below have none.
			unitsArrayInternal.Add ("cm " + u5Val.ToString ("N0", CultureInfo.InvariantCulture));


			if (GlobalItems.S.FlagHighPrecisionUnits) {
				int mmVal = 0001;
				unitsArrayUser.Add (mmVal.ToString ("N0", CultureInfo.CurrentUICulture) + " mm");
				mmVal = 99999;
				// This key is "mm 99,999" for the same group-separator reason.
				unitsArrayInternal.Add ("mm " + mmVal.ToString ("N0", CultureInfo.InvariantCulture));
			}

			if (GlobalItems.S.FlagHighPrecisionUnits) {
				double u6Val = 0.01;
				unitsArrayUser.Add (u6Val.ToString ("N2", CultureInfo.CurrentUICulture) + " ft");
				unitsArrayInternal.Add ("ft 999.99");
			}

			double u7Val = 0.1;
			unitsArrayUser.Add (u7Val.ToString ("N1", CultureInfo.CurrentUICulture) + " ft");
			unitsArrayInternal.Add ("ft 999.9");

			if (GlobalItems.S.FlagHighPrecisionUnits) {
				int u8Val = 0;
				// The label shows the format with a sample value, giving "0' 0 ¹⁄₈" (ft/in)" for
				// the eighth-inch feet-and-inches mode.
				unitsArrayUser.Add (u8Val.ToString ("N0", CultureInfo.CurrentUICulture) + @"' 0 ¹⁄₈"" (ft/in)");
				unitsArrayInternal.Add ("ft 999'11\"7/8");
			}
				
			int u9Val = 0;
			unitsArrayUser.Add (u9Val.ToString ("N0", CultureInfo.CurrentUICulture) + @"' 0 ½"" (ft/in)");
			unitsArrayInternal.Add ("ft 999'11\"1/2");

			if (GlobalItems.S.FlagHighPrecisionUnits) {
				double u10Val = 0.10;
				unitsArrayUser.Add (u10Val.ToString("N1", CultureInfo.CurrentUICulture) + " in");
				unitsArrayInternal.Add ("in 9999.9");
			}

			double u11Val = 0.50;
			unitsArrayUser.Add (u11Val.ToString("N1", CultureInfo.CurrentUICulture) + " in");
			unitsArrayInternal.Add ("in 9999.5");

			if (GlobalItems.S.FlagHighPrecisionUnits) {
				int u12Val = 0;
				unitsArrayUser.Add (u12Val.ToString ("N0", CultureInfo.CurrentUICulture) + @" ¹⁄₈"" (in)");
				unitsArrayInternal.Add ("in 9999\"7/8");
			}

			int u13Val = 0;
			unitsArrayUser.Add (u13Val.ToString ("N0", CultureInfo.CurrentUICulture) + @" ½"" (in)");
			unitsArrayInternal.Add ("in 9999\"1/2");
		}
		#endregion

	}
}
