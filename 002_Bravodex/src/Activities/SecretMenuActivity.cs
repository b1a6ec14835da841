/*
 * Shows a hidden tuning screen that loads algorithm parameters, sensor thresholds, boolean flags
 * and display factors from GlobalItems and GlobalItems.S into edit boxes and checkboxes, then
 * writes parsed values back when the activity pauses. OnCreate looks up the views and wires
 * handlers that change global state at once. One switch sets the show-all-critiques flag. Two
 * buttons mark tutorial modes complete or clear tutorial state. The reference-point switch changes
 * what the three reference fields show, and another button opens a text dump of GlobalItems.
 * OnResume and OnPause each end with GlobalItems.S.Save().
 */
using System;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Support.V7.App;
using Bravodex.Classes;
using System.Globalization;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Bravodex.Activities
{
    /// <summary>
    /// Locked to portrait, so rotating the device does not recreate the activity and reload the
    /// fields from settings.
    /// </summary>
    [Activity( Label = "SecretMenuActivity",
               ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait )]
    public class SecretMenuActivity : AppCompatActivity
    {
        /// <summary>
        /// The algorithm number plus four double parameters; OnResume shows the parameters with
        /// "N4" and OnPause parses them back.
        /// </summary>
        private EditText _algNum; 
        private EditText _param1; 
        private EditText _param2; 
        private EditText _param3; 
        private EditText _param4; 
        /// <summary>
        /// Sample frequency lives on GlobalItems.S, while the battery threshold lives on
        /// GlobalItems itself; both round-trip through OnResume and OnPause.
        /// </summary>
        private EditText _sampleFreq;
        private EditText _dialogTest;
        private EditText _battVoltThresh;

        private EditText _thStatAcc;
        private EditText _thStatGyr;
        private EditText _thJerk;
        private EditText _noJerkWindow;
        private EditText _minDurFL;
        private EditText _minDurPL;
        private EditText _minDurSL;
        private EditText _maxMoveTime;

        /// <summary>
        /// These checkboxes mirror boolean settings; OnPause copies their state back without any
        /// parsing step.
        /// </summary>
        private CheckBox _swHighPrec = null;
        private CheckBox _swRated = null;
        private CheckBox _swHappy = null;
        private CheckBox _swAllCritique = null;
        private CheckBox _swDebugMode = null;
        private CheckBox _swAllowRate = null;
        private CheckBox _swFloatData = null;

        private TextView _userID = null;

        private Button _bAllTutsDone = null;
        private Button _bAllTutsReset = null;
        private Button _bQHS2Mode = null;
        private Button _bVHS2Mode = null;
        private Button _bVErrMode = null;
        private Button _bFilterType = null;

        /// <summary>
        /// Override switch and its three reference-point fields, filled by UpdateRefVectDisplay.
        /// </summary>
        private CheckBox _swOverrideRefPt = null;
        private EditText _refPtX = null;
        private EditText _refPtY = null;
        private EditText _refPtZ = null;

        /// <summary>
        /// Holds GlobalItems.DimLineFactor, a float, shown with "F2".
        /// </summary>
        private EditText _dimLineFactor = null;

        /// <summary>
        /// Every field is looked up here, before OnResume runs, because OnResume and OnPause use
        /// the fields without null checks. The handlers wired below change global state as soon as
        /// the user acts, without waiting for OnPause.
        /// </summary>
        protected override void OnCreate( Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );
            SetContentView( Resource.Layout.Menu_SecretMenu );
            UtilityClass.AddNavBar( this, "Secret Menu", true );

            _algNum = FindViewById<EditText>( Resource.Id.EditAlgNum );
            _param1 = FindViewById<EditText>( Resource.Id.EditParam1 );
            _param2 = FindViewById<EditText>( Resource.Id.EditParam2 );
            _param3 = FindViewById<EditText>( Resource.Id.EditParam3 );
            _param4 = FindViewById<EditText>( Resource.Id.EditParam4 );
            _sampleFreq = FindViewById<EditText>( Resource.Id.EditSampFreq );
            _dialogTest = FindViewById<EditText>( Resource.Id.EditDialogTest );
            _battVoltThresh = FindViewById<EditText>( Resource.Id.EditMinBatteryVoltageThreshold );

            _thStatAcc =    FindViewById<EditText>( Resource.Id.EditThStaticAcc );
            _thStatGyr =    FindViewById<EditText>( Resource.Id.EditThStaticGyr );
            _thJerk =       FindViewById<EditText>( Resource.Id.EditThJerk );
            _noJerkWindow = FindViewById<EditText>( Resource.Id.EditNoJerkWindow );
            _minDurFL =     FindViewById<EditText>( Resource.Id.EditMinDurFL );
            _minDurPL =     FindViewById<EditText>( Resource.Id.EditMinDurPL );
            _minDurSL =     FindViewById<EditText>( Resource.Id.EditMinDurSL );
            _maxMoveTime =  FindViewById<EditText>( Resource.Id.EditMaxMoveTime );

            _swHighPrec =    FindViewById<CheckBox>( Resource.Id.SwitchHightPrecision );
            _swRated =       FindViewById<CheckBox>( Resource.Id.SwitchRate );
            _swHappy =       FindViewById<CheckBox>( Resource.Id.SwitchHappy );
            _swAllCritique = FindViewById<CheckBox>( Resource.Id.SwitchAllCritiques );
            // The flag is set on GlobalItems directly, not on GlobalItems.S, and OnPause does not
            // touch it.
            _swAllCritique.CheckedChange += ( s, e ) =>
            {
                GlobalItems.FlagShowAllCritiques = _swAllCritique.Checked;

                // A toast appears only when the switch is turned on; turning it off is silent.
                if( GlobalItems.FlagShowAllCritiques )
                    Toast.MakeText( this, "Next measurement will add ALL critiques", ToastLength.Short ).Show();
            };

            _swDebugMode =   FindViewById<CheckBox>( Resource.Id.SwitchDebugMode );
            _swAllowRate =   FindViewById<CheckBox>( Resource.Id.SwitchAllowRate );
            _swFloatData =   FindViewById<CheckBox>( Resource.Id.SwitchFloatData );

            _bAllTutsDone = FindViewById<Button>( Resource.Id.BTutAllDone );
            // Calls MarkMode once for each of 25 listed modes, then CalcSkillLevel after the last
            // one so the level reflects the full set. There is no Save call here; the next
            // GlobalItems.S.Save() comes from OnPause.
            _bAllTutsDone.Click += ( s, e ) =>
            {
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.MJunior_Static );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.MJunior_Move );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.MJunior_Vert );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.MSenior_Static );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.MSenior_Move );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.MSenior_Vert );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.DJunior_Move );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.DJunior_Static );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.DJunior_Chk );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.DJunior_Loop );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.DJunior_Xfer );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.DSenior_Static );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.DSenior_Move );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.DSenior_Loop );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.DSenior_Chk );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.DHMeter_Move );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.DHMeter_Vert );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.AJunior_Static );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.AJunior_Move );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.ASenior_Static );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.ASenior_Move );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.KJunior_Static );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.KJunior_Loop );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.JJunior_Static );
                GlobalItems.S.TutorialsCompleted.MarkMode( SyraVel.BravodexModes.KSenior_Static );
                GlobalItems.CalcSkillLevel();
                Toast.MakeText( this, "All Tut-modes marked as complete", ToastLength.Short ).Show();
            };

            _bAllTutsReset = FindViewById<Button>( Resource.Id.BTutAllReset );
            // Empties the completed-mode set and clears each listed tutorial flag, including the
            // overlay-guide flag. CalcSkillLevel then recomputes the level from the emptied state.
            _bAllTutsReset.Click += ( s, e ) =>
            {
                GlobalItems.S.TutorialsCompleted.Clear();
                GlobalItems.S.FlagTutAvgClear = false;
                GlobalItems.S.FlagTutAvgInfo = false;
                GlobalItems.S.FlagTutAvgWhite = false;
                GlobalItems.S.FlagTutAvgYellow = false;
                GlobalItems.S.FlagTutResultClear = false;
                GlobalItems.S.FlagTutResultWhite = false;
                GlobalItems.S.FlagTutResultYellow = false;
                GlobalItems.S.FlagTutSave1 = false;
                GlobalItems.S.FlagTutSave2 = false;
                GlobalItems.S.FlagTutStartM1 = false;
                GlobalItems.S.FlagTutStartM2 = false;
                GlobalItems.S.FlagTutBravodexDeviceVideo = false;
                GlobalItems.S.FlagDrawMeasurementOverlayGuide = false;
                GlobalItems.CalcSkillLevel();
                Toast.MakeText( this, "All Tut-modes and -flags RESET", ToastLength.Short ).Show();
            };

            _bQHS2Mode = FindViewById<Button>( Resource.Id.BTutQHS2Mode );
            _bVHS2Mode = FindViewById<Button>( Resource.Id.BTutVHS2Mode );
            _bVErrMode = FindViewById<Button>( Resource.Id.BTutVErrMode );
            _bFilterType = FindViewById<Button>( Resource.Id.BTutFilterType );

            _refPtX = FindViewById<EditText>( Resource.Id.EditRefPtX );
            _refPtY = FindViewById<EditText>( Resource.Id.EditRefPtY );
            _refPtZ = FindViewById<EditText>( Resource.Id.EditRefPtZ );

            // Must run after the three reference fields are looked up. It reads the stored
            // FlagOverrideRefPt, not the switch, which does not exist yet.
            UpdateRefVectDisplay();

            _swOverrideRefPt = FindViewById<CheckBox>( Resource.Id.SwitchOverrideRefPt );
            // The switch starts from the stored flag, so the field contents and the switch agree.
            _swOverrideRefPt.Checked = GlobalItems.S.FlagOverrideRefPt;
            // Click fires after the checkbox has toggled, so Checked already holds the new state.
            // That state is written to GlobalItems.S immediately and the fields are refreshed.
            _swOverrideRefPt.Click += ( s, e ) =>
            {
                GlobalItems.S.FlagOverrideRefPt = _swOverrideRefPt.Checked;
                UpdateRefVectDisplay();
            };

            _dimLineFactor = FindViewById<EditText>( Resource.Id.EditDimLineFactor );

            _userID = FindViewById<TextView>( Resource.Id.TVUserID );

            Button b = FindViewById<Button>( Resource.Id.BPrintInfo );
            b.Click += BPrintInfo_Click;
        }

        /// <summary>
        /// Shows GlobalItems.ToString(false) in a dialog. SendDataMenuActivity writes the
        /// ToString(true) form to a file instead.
        /// </summary>
        private void BPrintInfo_Click( object sender, System.EventArgs e )
        {
            AlertDialog.Builder alert = new AlertDialog.Builder( this );
            alert.SetTitle( "Print Info" );

            alert.SetMessage( GlobalItems.ToString( false ) );

            alert.SetNeutralButton( "Done", OnDialogDone );

            Dialog d = alert.Create();
            d.Show();
        }

        /// <summary>
        /// Empty on purpose: the AlertDialog neutral button closes the dialog by itself.
        /// </summary>
        public void OnDialogDone( object sender, DialogClickEventArgs e )
        {
        }

        protected override void OnResume()
        {
            base.OnResume();

            Finish();

            _algNum.Text = GlobalItems.S.AlgorithmNumber.ToString();
            // "N4" rounds to four decimals and adds current-culture group separators. For example,
            // 1234.56789 shows as "1,234.5679" in an en-US locale, and OnPause then stores
            // 1234.5679 even if the field was never edited.
            _param1.Text = GlobalItems.S.AlgorithmOne.ToString( "N4" );
            _param2.Text = GlobalItems.S.AlgorithmTwo.ToString( "N4" );
            _param3.Text = GlobalItems.S.AlgorithmThree.ToString( "N4" );
            _param4.Text = GlobalItems.S.AlgorithmFour.ToString( "N4" );
            // Only one decimal is shown, so a stored 99.95 displays as "100.0" and is saved back
            // as 100 on pause.
            _sampleFreq.Text = GlobalItems.S.SampleFreq.ToString( "N1" );

            _maxMoveTime.Text = GlobalItems.S.MaxMoveTime.ToString( "N2" );

            _thStatAcc.Text = GlobalItems.S.CalStaticThresholdAccel.ToString( "N2" );
            _thStatGyr.Text = GlobalItems.S.CalStaticThresholdGyro.ToString( "N2" );

            _swHighPrec.Checked = GlobalItems.S.FlagHighPrecisionUnits;
            _swRated.Checked = GlobalItems.S.FlagRated;
            _swHappy.Checked = GlobalItems.S.FlagHappy;
            _swDebugMode.Checked = GlobalItems.S.DebugMode;
            _swAllowRate.Checked = GlobalItems.S.FlagRateReviewAllowed;

            _userID.Text = GlobalItems.S.UserID;
            // "F2" writes no group separators; the value is rounded to two decimals, and that
            // rounded value is what OnPause parses back.
            _dimLineFactor.Text = GlobalItems.DimLineFactor.ToString( "F2" );
            _battVoltThresh.Text = GlobalItems.BatteryVoltageThreshold.ToString( "N3" );

            // No field is read here, so this saves whatever GlobalItems.S already holds.
            GlobalItems.S.Save();
        }

        /// <summary>
        /// Each field is parsed with the current culture. Text that fails to parse, such as an
        /// empty box or letters, leaves the stored value unchanged. The default style of
        /// Double.TryParse accepts group separators, so "1,234.5000" from "N4" parses back to
        /// 1234.5.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            int i;
            // Int32.TryParse's default style rejects decimals and group separators, so "12.0"
            // keeps the old number. AlgorithmNumber is shown with a plain ToString() and
            // round-trips.
            if( Int32.TryParse( _algNum.Text, out i ) )
                GlobalItems.S.AlgorithmNumber = i;

            double d;
            if( Double.TryParse( _param1.Text, out d ) )
                GlobalItems.S.AlgorithmOne = d;
            if( Double.TryParse( _param2.Text, out d ) )
                GlobalItems.S.AlgorithmTwo = d;
            if( Double.TryParse( _param3.Text, out d ) )
                GlobalItems.S.AlgorithmThree = d;
            if( Double.TryParse( _param4.Text, out d ) )
                GlobalItems.S.AlgorithmFour = d;
            if( Double.TryParse( _sampleFreq.Text, out d ) )
                GlobalItems.S.SampleFreq = d;
            if( Double.TryParse( _battVoltThresh.Text, out d ) )
                GlobalItems.BatteryVoltageThreshold = d;

            if( Double.TryParse( _thStatAcc.Text, out d ) )
                GlobalItems.S.CalStaticThresholdAccel = d;
            if( Double.TryParse( _thStatGyr.Text, out d ) )
                GlobalItems.S.CalStaticThresholdGyro = d;
            if( Double.TryParse( _maxMoveTime.Text, out d ) )
                GlobalItems.S.MaxMoveTime = d;

            // Narrowed to float, so digits beyond float precision are lost.
            if( Double.TryParse( _dimLineFactor.Text, out d ) )
                GlobalItems.DimLineFactor = (float)d;

            // Checkbox states are copied every time, whether or not they changed.
            GlobalItems.S.FlagHighPrecisionUnits = _swHighPrec.Checked;
            GlobalItems.S.FlagRated = _swRated.Checked;
            GlobalItems.S.FlagHappy = _swHappy.Checked;
            GlobalItems.S.DebugMode = _swDebugMode.Checked;
            GlobalItems.S.FlagRateReviewAllowed = _swAllowRate.Checked;

            // Runs after every assignment above, so one Save covers all edited values.
            GlobalItems.S.Save();
        }

        /// <summary>
        /// The home/up item closes the screen, which triggers OnPause and its save. Any other item
        /// returns false and is left unhandled here.
        /// </summary>
        public override bool OnOptionsItemSelected( IMenuItem item )
        {
            bool retval = false;

            if( item.ItemId == Android.Resource.Id.Home )
            {
                this.Finish();

                retval = true;
            }

            return retval;
        }   // end-method: OnOptionsItemSelected

        /// <summary>
        /// With the override on, the three stored components are shown with "F3" in invariant
        /// culture, so 0.01234 always displays as "0.012" with a dot, whatever the device locale.
        /// </summary>
        private void UpdateRefVectDisplay()
        {
            if( GlobalItems.S.FlagOverrideRefPt )
            {
                _refPtX.Text = GlobalItems.S.RefPointVector[ 0 ].ToString( "F3", CultureInfo.InvariantCulture );
                _refPtY.Text = GlobalItems.S.RefPointVector[ 1 ].ToString( "F3", CultureInfo.InvariantCulture );
                _refPtZ.Text = GlobalItems.S.RefPointVector[ 2 ].ToString( "F3", CultureInfo.InvariantCulture );
            }
            else
            {
                // With the override off, these fixed literals are shown whatever RefPointVector
                // holds.
                _refPtX.Text = "-0.0056";
                _refPtY.Text = "-0.0389";
                _refPtZ.Text = "0.0125";
            }
        }
    }
} // end-namespace: Bravodex.Activities
