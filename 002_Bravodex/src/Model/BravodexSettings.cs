/*
 * Keeps the app's user settings, sensor calibration, usage counters and tutorial progress in one
 * object that is stored as a single JSON string in Android shared preferences under the key
 * "BravodexSettings". Import reads and deserializes that string. If nothing is stored or loading
 * fails, it returns a fresh default instance instead. When the stored Version differs from the
 * current constant, Import runs upgrade steps on the loaded data. Save writes the whole object
 * back, first merging any tutorial flags held aside by ClearTutFlagsUntilSave and trimming the
 * debug measurement list. Reset restores defaults and saves, and ToString builds a multi-line text
 * dump for diagnostics.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Bravodex.Classes;
using Bravodex.Model;
using BravodexLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Bravodex.Model
{
    /// <summary>
    /// JsonConvert with default settings writes the public fields and public properties of this
    /// class. Adding a public member therefore adds it to the stored JSON. A member missing from
    /// older stored JSON keeps the value its initializer or the constructor gives it.
    /// </summary>
    public class BravodexSettings
    {
        /// <summary>
        /// Import compares the stored Version with this constant. Raising it sends every stored
        /// copy through Import's upgrade block once, on the next load.
        /// </summary>
        private const int _version = 25;

        /// <summary>
        /// Stored along with the other members. If a stored copy has no Version entry, this
        /// initializer leaves it at the current value, so no upgrade step runs for that copy.
        /// </summary>
        public int Version { get; set; } = _version;
        public bool DebugMode;
        public bool MeasurementCheckTestMode;
        /// <summary>
        /// Import sets this and the other two exception counters to zero whenever the stored
        /// Version differs from the current one. ToString prints all three as stored and does not
        /// add them up.
        /// </summary>
        public int ExceptionCount = 0;      //version/upgrade tracking
        public int ExceptionSegmentCount = 0;      //version/upgrade tracking
        public int ExceptionFacebookCount = 0;      //version/upgrade tracking
        /// <summary>
        /// The constructor sets this to local time, and Import replaces it with the stored value.
        /// Reset does not touch it, so DaysSinceSetup keeps counting from the first setup.
        /// </summary>
        public DateTime SetupDate { get; set; }
        public DateTime DontRateBeforeDate { get; set; }
        /// <summary>
        /// Always placed a few minutes after "now" when assigned: 10 minutes in the constructor, 2
        /// minutes when Import upgrades a stored copy, and 1 minute on Reset.
        /// </summary>
        public DateTime ShowAdBravodexOneAfterDate { get; set; }
        public string PhoneModel { get; set; }
        public int LaunchCount { get; set; }
        /// <summary>
        /// The constructor replaces this empty initializer with a new GUID string. Deserialization
        /// then overwrites it with the stored ID when there is one, and Reset keeps it.
        /// </summary>
        public string UserID { get; set; } = "";
        /// <summary>
        /// Set to 0 by Reset and by upgrades from a stored Version below 14.
        /// </summary>
        public long UserID_DB { get; set; }
        public string UserFirstName { get; set; } = "";
        public string UserLastName { get; set; } = "";
        public string UserEmail { get; set; } = "";
        /// <summary>
        /// Reset clears this along with the other profile strings. ToString leaves this field out,
        /// while it prints the name and email fields.
        /// </summary>
        public string UserPassword { get; set; } = "";
        public bool FlagUserRegistered { get; set; }

        //-- feature list
        public bool FlagKeepDebugData = true;
        /// <summary>
        /// Import overrides the stored values of this field and FlagKeepDebugData on every load,
        /// setting false and true respectively. Only changes made during the current session last
        /// until the next Import.
        /// </summary>
        public bool FlagSaveAllCSV = false;
        public bool FlagOverrideRefPt = false;
        /// <summary>
        /// Import sets this to true on any version change, and Reset sets it back to false.
        /// </summary>
        public bool FlagShowWhatsNew = false;

        //- SENSOR INFO
        public string SensorInfo { get; set; } = "";

        //-- General App Usage
        public List<string> MeasurementDataForDebug { get; set; } = new List<string>();

        /// <summary>
        /// Holds twelve values. The defaults put 1.0 at indexes 0, 4 and 8 and zero everywhere
        /// else. The constructor and Reset assign a new array instead of editing the old one.
        /// ToString prints every element with five decimals.
        /// </summary>
        public double[] CalAccel { get; set; }
        public double[] CalGyro { get; set; }
        public double[] CalMag { get; set; }
        /// <summary>
        /// Defaults to 0.1 here and 2.0 for the gyro. During an upgrade in Import, if either stored
        /// value is below 0.01, both go back to these defaults: for example 0.005 and 2.0 become
        /// 0.1 and 2.0.
        /// </summary>
        public double CalStaticThresholdAccel { get; set; }
        public double CalStaticThresholdGyro { get; set; }

        /// <summary>
        /// Reset sets this and the four Algorithm values to zero. ToString prints the four values
        /// with three decimals.
        /// </summary>
        public int AlgorithmNumber { get; set; }
        public double AlgorithmOne { get; set; }
        public double AlgorithmTwo { get; set; }
        public double AlgorithmThree { get; set; }
        public double AlgorithmFour { get; set; }

        /// <summary>
        /// Always six entries, all true by default. ToString writes each entry followed by a comma
        /// and a space, including the last one.
        /// </summary>
        public bool[] FlagsMenuExpand { get; set; } = new bool[] { true, true, true, true, true, true };

        public double SampleFreq { get; set; } = 100.0;        //HZ

        public bool MetricUnits { get; set; } = true;         //true or english
        /// <summary>
        /// Reset restores these unit identifiers, saves, and then calls GlobalItems.UnitsUpdate.
        /// ToString shows each identifier next to the UserList of the matching GlobalItems unit.
        /// </summary>
        public int UnitID_Linear { get; set; } = 1002;
        public int UnitID_Angle { get; set; } = 101;
        public int UnitID_Area { get; set; } = 1000;
        public int UnitID_Volume { get; set; } = 1001;
        public int UnitID_Gradient { get; set; } = 100;
        public int UnitID_LinearExport { get; set; } = 1001;
        /// <summary>
        /// Copied from GlobalItems.DI, both in the constructor and in Reset.
        /// </summary>
        public double CaseWidth { get; set; }
        public double CaseLength { get; set; }
        public double CaseDepth { get; set; }
        /// <summary>
        /// Set back to true by Reset and by upgrades from a stored Version below 14.
        /// </summary>
        public bool FlagFirstTime { get; set; } = true;
        /// <summary>
        /// Upgrades below Version 14 set this from whether TutorialsCompleted has entries: false if
        /// it does, true if it does not. Upgrades from Versions 14 to 16 can only turn it off.
        /// </summary>
        public bool FlagObjectOnly { get; set; } = true;
        public bool FlagRightHanded { get; set; } = true;
        public bool FlagRedGreenMan { get; set; }
        public bool FlagSounds { get; set; } = true;
        public bool FlagMeasuringCritique { get; set; } = true;
        public bool FlagHighPrecisionUnits { get; set; }        //day 2 fract (else) vs day 3 fract or decimal
        /// <summary>
        /// Set to false by upgrades from any stored Version below 17, together with the static
        /// thresholds and SensitivityLevel.
        /// </summary>
        public bool FlagCalibrated { get; set; }

        public bool FlagRateReviewAllowed { get; set; }

        public bool FlagHeightVector { get; set; }  //2D/3D vs 2D?
        public bool FlagAutoFinish { get; set; }
        public bool FlagSMPrintDateTimeInEmail { get; set; } = true;
        public bool FlagWarnOldSavedMeasurements { get; set; } = true;

        /// <summary>
        /// ToString prints "NONE" both for MyApp.PRINT_SHOW_NONE_HEADER and for any value it does
        /// not recognise.
        /// </summary>
        public int PrintDimensionsOrLabels { get; set; } = MyApp.PRINT_SHOW_DIMENSIONS;        //standard
        /// <summary>
        /// ToString names only the four MIS_PI_ values. Any other value leaves the
        /// "CircleResultMode: " label with nothing after it.
        /// </summary>
        public int CircleResultMode { get; set; } = MyApp.MIS_PI_AREA;
        public int IrregularShapeMode { get; set; } = 1;         //0 = best fit, 1 = three point
        public int IrregularShapeOutput { get; set; }   //0 = enclosed area, 1 = length, 2 = both
        /// <summary>
        /// ToString prints "BestFit" only when this equals MyApp.MIS_BESTFIT, and "PlanView" for
        /// every other value.
        /// </summary>
        public int PolygonMode { get; set; } = 1;                //0 = best fit, 1 = plan view
        public int PolygonOutput { get; set; } = MyApp.MIS_BESTFIT_AREA_ONLY;    //0 = area, 1 = height, 2 = both
        /// <summary>
        /// ToString prints "FlatHorizon" only for MyApp.MIS_FLAT_HORIZON, and "NotchHorizon" for
        /// every other value.
        /// </summary>
        public int DigitalLevelMode { get; set; } = MyApp.MIS_NOTCH_HORIZON;
        /// <summary>
        /// Reset clears this together with FlagUseBLE and FlagUsePhone.
        /// </summary>
        public string BleDeviceName { get; set; } = "";

        //--M3D Output Rules!
        public int M3DOutputMode = MyApp.SHARE;     //file save/email, temp save email, share
        /// <summary>
        /// A public field, so it is serialized just like the properties. Upgrades from a stored
        /// Version below 19 overwrite it with UserEmail.
        /// </summary>
        public string M3DEmailAddr = "support@measuring-tool.example";
        /// <summary>
        /// ToString names CSV, DXF, DXF2D and PDF, and prints "????" for any other value.
        /// </summary>
        public int M3DOutputFormat = MyApp.OutputFormatEnum.DXF;

        /// <summary>
        /// ToString has no default case here, so an unknown value prints the label alone.
        /// </summary>
        public int ArcResultMode { get; set; } = MyApp.MIS_ARC_ArcLength;        //arc length vs arc angle vs area vs chord length vs Radius

        public int FlightPointsMode { get; set; } = 0;        //vs 1=P2P...
        public double FPDistance { get; set; } = 0.05;
        public double FPTime { get; set; } = 0.2;
        /// <summary>
        /// Only this initializer sets 8.5. Reset leaves whatever value is current.
        /// </summary>
        public double MaxMoveTime { get; set; } = 8.5;

        public bool FlagPolygonClosePathEnds { get; set; } = true;
        public bool FlagPolygonLastLeg { get; set; } = true;

        public bool Flag3DPointsClosePathEnds { get; set; } = true;
        public bool Flag3DPointsLastLeg { get; set; } = true;
        public bool Flag3DPointsShowError { get; set; } = true;

        public bool Flag3DTrajClosePathEnds { get; set; } = false;

        public bool FlagSpaceP2P { get; set; } = true;       //else perpendicular

        //---------------- MODES ---------------

        public bool FlagObjPoint2Point { get; set; } = true;	    //point to point vs end point

        public bool FlagShowConfidence { get; set; } = false;

        /// <summary>
        /// Upgrades from a stored Version below 20 copy this value into both FlagAuto2DA and
        /// FlagAuto3DV.
        /// </summary>
        public bool FlagAuto2D3D { get; set; } = false;
        public bool FlagAuto2DA { get; set; } = false;
        public bool FlagAuto3DV { get; set; } = false;

        /// <summary>
        /// Upgrades below Version 14 clear both FlagUseBLE and FlagUsePhone. Upgrades from 14 to 16
        /// clear only FlagUsePhone.
        /// </summary>
        public bool FlagUseBLE { get; set; } = false;
        public bool FlagUsePhone { get; set; } = false;

        /// <summary>
        /// Cleared only when ResetTutorialFlags is called with true, as Reset does. Import counts
        /// its entries to decide FlagObjectOnly for old stored data. ToString writes it through
        /// Serialize.
        /// </summary>
        public ModesTracker TutorialsCompleted { get; set; } = new ModesTracker();
        /// <summary>
        /// Reset empties this and ModesUsed with Clear, so the same instances stay in place.
        /// </summary>
        public ModesTracker ModesCompleted { get; set; } = new ModesTracker();
        public ModesTracker ModesUsed { get; set; } = new ModesTracker();

        /// <summary>
        /// Reset assigns a new empty list instead of clearing this one. Any code still holding the
        /// old list keeps its entries.
        /// </summary>
        public List<BravodexFeature> UserAllowedFeatures { get; set; } = new List<BravodexFeature>(); //most recently available

        // flags that keep track of whether or not the user has seen the tutorial step or not
        public bool FlagTutStartM1 { get; set; }
        public bool FlagTutStartM2 { get; set; }
        public bool FlagTutResultWhite { get; set; }
        public bool FlagTutResultYellow { get; set; }
        public bool FlagTutResultClear { get; set; }
        public bool FlagTutAvgWhite { get; set; }
        public bool FlagTutAvgYellow { get; set; }
        public bool FlagTutAvgInfo { get; set; }
        public bool FlagTutSave1 { get; set; }
        public bool FlagTutSave2 { get; set; }
        public bool FlagTutAvgClear { get; set; }
        /// <summary>
        /// Cleared by ResetTutorialFlags and by upgrades from a stored Version below 14.
        /// </summary>
        public bool FlagTutBravodexDeviceVideo { get; set; }
        /// <summary>
        /// Cleared by ResetTutorialFlags and by upgrades below Version 24. It is one of the flags
        /// ClearTutFlagsUntilSave holds aside and UpdateTutFlags merges back.
        /// </summary>
        public bool FlagDrawMeasurementOverlayGuide { get; set; }

        /// <summary>
        /// Reset sets all these counters to zero. ToString prints each count with its matching
        /// Reported count in brackets.
        /// </summary>
        public int NumMeasurementsAvgGood { get; set; }
        public int NumMeasurementsAvgPoor { get; set; }
        public int NumMeasurementsAvgGoodReported { get; set; }
        public int NumMeasurementsAvgPoorReported { get; set; }
        public int NumMeasurementsGood { get; set; }
        public int NumMeasurementsPoor { get; set; }
        public int NumMeasurementsGoodReported { get; set; }
        public int NumMeasurementsPoorReported { get; set; }
        /// <summary>
        /// NextRateEventAt is always computed from this count, in Reset and in Import's upgrade
        /// step.
        /// </summary>
        public int NumSingleMeasurements { get; set; }

        /// <summary>
        /// An absolute measurement count. The constructor sets 5, Reset sets 0 + 5 = 5, and an
        /// upgrade sets NumSingleMeasurements + 5, or + 10 if FlagRated was set. With 12
        /// measurements that gives 17, or 22.
        /// </summary>
        public int NextRateEventAt { get; set; }     //sm = #

        public bool FlagHappy { get; set; }
        /// <summary>
        /// Import reads this to choose the +10 step and then clears it on every version change.
        /// </summary>
        public bool FlagRated { get; set; }

        public double DistanceMeasuredAvgGood { get; set; }
        /// <summary>
        /// Reset sets this to 0 and SkillName to Novice.
        /// </summary>
        public double SkillLevel { get; set; }
        public Classes.SkillEnum SkillName { get; set; }
        /// <summary>
        /// Reset empties this list in place.
        /// </summary>
        public List<VideoItem.VideoItemEnum> TutVideosSeen { get; set; } = new List<VideoItem.VideoItemEnum>();

        /// <summary>
        /// A public field, so it is serialized. Reset and upgrades from a stored Version below 17
        /// set it to 0.
        /// </summary>
        public int SensitivityLevel;                //0-3 (low-high)
        public string Unit { get; set; } = "";      //unit string of the legacy settings screen, e.g. "m 99.99"
        /// <summary>
        /// These private copies hold the tutorial flags saved by ClearTutFlagsUntilSave.
        /// JsonConvert's defaults do not write private members, so the copies live only in this
        /// instance until UpdateTutFlags merges them.
        /// </summary>
        private bool _flagRedGreenMan;
        private bool _flagTutStartM1 { get; set; }
        private bool _flagTutStartM2 { get; set; }
        private bool _flagTutResultWhite { get; set; }
        private bool _flagTutResultYellow { get; set; }
        private bool _flagTutResultClear { get; set; }
        private bool _flagTutAvgWhite { get; set; }
        private bool _flagTutAvgYellow { get; set; }
        private bool _flagTutAvgInfo { get; set; }
        private bool _flagTutSave1 { get; set; }
        private bool _flagTutSave2 { get; set; }
        private bool _flagTutAvgClear { get; set; }
        private bool _flagDrawMeasurementOverlayGuide { get; set; }
        private bool _flagTutAllowSkip { get; set; }

        /// <summary>
        /// Neither Reset nor Import changes this counter.
        /// </summary>
        public int OutputFileCtr = 0;                 //appended to output files so the next time they're saved, the output file name will be different

        public int VimuSensor;                         //0=left foot, 1=right foot, ....
        /// <summary>
        /// ClearTutFlagsUntilSave sets this marker, and ResetTutorialFlags and UpdateTutFlags clear
        /// it. While it is true, the next Save ORs the held copies back into the public flags. It
        /// is private, so a reloaded instance starts with it false.
        /// </summary>
        private bool _flagUpdateTutFlagsAtSave;

        /// <summary>
        /// Three elements. ToString reads indexes 0 to 2, and Reset replaces the array with a new
        /// zeroed one.
        /// </summary>
        public double[] RefPointVector = new double[3];      //ref point vector

        /// <summary>
        /// Runs for a first install and also inside Import, because Json.NET builds the object with
        /// this constructor before filling in the stored values. Any value set here stays only if
        /// the stored JSON lacks that member.
        /// </summary>
        public BravodexSettings()
        {
            //-- assign a unique user ID
            UserID = System.Guid.NewGuid().ToString();

            //-- other defaults (not "0")
            CalAccel = new double[] { 1.0, 0, 0, 0, 1.0, 0, 0, 0, 1.0, 0, 0, 0 };
            CalGyro = new double[] { 1.0, 0, 0, 0, 1.0, 0, 0, 0, 1.0, 0, 0, 0 };
            CalMag = new double[] { 1.0, 0, 0, 0, 1.0, 0, 0, 0, 1.0, 0, 0, 0 };
            // Reads GlobalItems.DI, so that object has to be available whenever an instance is
            // built, including during Import's deserialization.
            CaseWidth = GlobalItems.DI.Width;
            CaseLength = GlobalItems.DI.Length;
            CaseDepth = GlobalItems.DI.Depth;
            SetupDate = DateTime.Now;
            DontRateBeforeDate = DateTime.Now;
            ShowAdBravodexOneAfterDate = DateTime.Now.AddMinutes(10);
            // Equals 0 + 5, the same rule Reset and Import use, because the measurement counts
            // start at zero.
            NextRateEventAt = 5;        //sm=#

            // Same threshold pair as in Reset and in Import's upgrade fallback.
            CalStaticThresholdAccel = 0.1;
            CalStaticThresholdGyro = 2.0;
        }

        /// <summary>
        /// Restores defaults for options, calibration, usage counters, profile, allowed features
        /// and tutorial progress, then saves and refreshes units. Among other things it keeps
        /// UserID, SetupDate, LaunchCount, the exception counters, MaxMoveTime, OutputFileCtr and
        /// MeasurementDataForDebug.
        /// </summary>
        public void Reset()
        {
            CalAccel = new double[] { 1.0, 0, 0, 0, 1.0, 0, 0, 0, 1.0, 0, 0, 0 };
            CalGyro = new double[] { 1.0, 0, 0, 0, 1.0, 0, 0, 0, 1.0, 0, 0, 0 };
            CalMag = new double[] { 1.0, 0, 0, 0, 1.0, 0, 0, 0, 1.0, 0, 0, 0 };
            CalStaticThresholdAccel = 0.1;    //was "0.3" - adj 9/21/2017.  
            CalStaticThresholdGyro = 2.0;     //was 2.0 - adj 9/21/2017.  

            AlgorithmNumber = 0;
            AlgorithmOne = AlgorithmTwo = AlgorithmThree = AlgorithmFour = 0;

            SampleFreq = 100.0;
            MetricUnits = true;
            UnitID_Linear = 1002;
            UnitID_LinearExport = 1001;    //v12
            UnitID_Angle = 101;
            UnitID_Area = 1000;
            UnitID_Volume = 1001;
            UnitID_Gradient = 100;

            CaseWidth = GlobalItems.DI.Width;
            CaseLength = GlobalItems.DI.Length;
            CaseDepth = GlobalItems.DI.Depth;

            FlagsMenuExpand = new bool[] { true, true, true, true, true, true };

            FlagFirstTime = true;
            FlagObjectOnly = true;
            FlagHighPrecisionUnits = false;    //prohibited at the start
            FlagCalibrated = false;

            FlagRightHanded = true;

            FlagRateReviewAllowed = false;

            FlagSounds = true;
            FlagMeasuringCritique = true;

            FlagHeightVector = false;
            FlagSMPrintDateTimeInEmail = true;
            FlagShowWhatsNew = false;

            M3DOutputMode = MyApp.SHARE;
            M3DEmailAddr = "support@measuring-tool.example";
            M3DOutputFormat = MyApp.OutputFormatEnum.DXF;

            FlagObjPoint2Point = true;
            CircleResultMode = MyApp.MIS_PI_AREA;
            ArcResultMode = MyApp.MIS_ARC_ArcLength;

            IrregularShapeMode = 1;
            IrregularShapeOutput = 0;

            FlagAuto2DA = false;
            FlagAuto3DV = false;
            DigitalLevelMode = MyApp.MIS_NOTCH_HORIZON;

            PolygonMode = 1;
            PolygonOutput = MyApp.MIS_BESTFIT_AREA_ONLY;

            FlightPointsMode = 0;
            FPDistance = 0.05;
            FPTime = 0.2;

            FlagPolygonClosePathEnds = true;
            FlagPolygonLastLeg = true;

            PrintDimensionsOrLabels = MyApp.PRINT_SHOW_DIMENSIONS;

            Flag3DPointsClosePathEnds = true;
            Flag3DPointsLastLeg = true;
            Flag3DPointsShowError = false;

            Flag3DTrajClosePathEnds = false;

            FlagSpaceP2P = true;       //else perpendicular

            FlagShowConfidence = false;

            FlagWarnOldSavedMeasurements = true;

            //--- MODES
            FlagDrawMeasurementOverlayGuide = false;

            FlagSaveAllCSV = false;
            FlagKeepDebugData = true;

            FlagUserRegistered = false;
            SkillName = SkillEnum.Novice;
            SkillLevel = 0;
            ModesCompleted.Clear();
            ModesUsed.Clear();
            DistanceMeasuredAvgGood = 0;
            NumMeasurementsAvgGood = 0;
            NumMeasurementsAvgPoor = 0;
            NumMeasurementsAvgGoodReported = 0;
            NumMeasurementsAvgPoorReported = 0;
            NumMeasurementsGood = 0;
            NumMeasurementsPoor = 0;
            NumMeasurementsGoodReported = 0;
            NumMeasurementsPoorReported = 0;
            NumSingleMeasurements = 0;

            // The counts were set to zero just above, so this gives 5.
            NextRateEventAt = NumSingleMeasurements + 5;        //sm = #

            FlagHappy = false;
            FlagRated = false;

            //-- reset profule - no registration, so null out.
            UserFirstName = "";
            UserLastName = "";
            UserEmail = "";
            UserPassword = "";
            UserID_DB = 0;

            //-- get rid of list of upgrades
            UserAllowedFeatures = new List<BravodexFeature>();

            //-- tap, tap off
            DebugMode = false;

            MeasurementCheckTestMode = false;

            // Passing true also empties TutorialsCompleted. The call clears the pending-merge
            // marker too, so flags held by an earlier ClearTutFlagsUntilSave are dropped rather
            // than ORed back by the Save below.
            ResetTutorialFlags(true);

            FlagAutoFinish = false;
            FlagAuto2D3D = false;

            FlagUsePhone = false;
            FlagUseBLE = false;
            BleDeviceName = "";

            SensitivityLevel = 0;

            TutVideosSeen.Clear();

            ShowAdBravodexOneAfterDate = DateTime.Now.AddMinutes(1);

            VimuSensor = 0;

            //-- ref pt
            RefPointVector = new double[3];
            FlagOverrideRefPt = false;

            // Save calls UpdateTutFlags, which does nothing here because the merge marker was
            // cleared above. The JSON written is the fully reset state.
            Save();
            // Called after the unit identifiers above have been restored and saved.
            GlobalItems.UnitsUpdate();
        }

        /// <summary>
        /// called when subscription expires or user does not allow subscription tutorial videos to be 
        /// shown for subsequent measuring sessions.
        /// </summary>
        public void ResetTutorialFlags(bool flagClearModes = false)
        {
            // Clears every listed tutorial flag, including FlagRedGreenMan and
            // FlagTutBravodexDeviceVideo. TutorialsCompleted is emptied only when flagClearModes
            // is true, which Reset passes and ClearTutFlagsUntilSave does not.
            FlagRedGreenMan = false;
            FlagTutStartM1 = false;
            FlagTutStartM2 = false;
            FlagTutResultWhite = false;
            FlagTutResultYellow = false;
            FlagTutResultClear = false;
            FlagTutAvgWhite = false;
            FlagTutAvgYellow = false;
            FlagTutAvgInfo = false;
            FlagTutSave1 = false;
            FlagTutSave2 = false;
            FlagTutAvgClear = false;
            FlagTutBravodexDeviceVideo = false;
            FlagDrawMeasurementOverlayGuide = false;
            if (flagClearModes)
            {
                TutorialsCompleted.Clear();
            }
            // Any pending merge is cancelled here, so held copies are discarded.
            // ClearTutFlagsUntilSave sets the marker back to true only after calling this method.
            _flagUpdateTutFlagsAtSave = false;
        }


        /// <summary>
        /// when user preempts tutorial to go back in to try again, 
        /// these tutorial flags are held until the measurement session
        /// is re-saved.  Then the flags are returned, plus any flags changed, if any.  
        /// This is accomplished via UpdateTutFlags(), which must be called at save.
        /// NOTE THIS CANNOT BE CALLED mid-tutorial (intro or segment-net). it's for
        /// allowing a break mid-stream while the user is in the process of measuring (AND HAS NOT FINISHED)
        /// </summary>
        public void ClearTutFlagsUntilSave()
        {
            // Takes a snapshot of the current flags before ResetTutorialFlags clears them. These
            // copies are what UpdateTutFlags ORs back in at the next Save.
            _flagRedGreenMan = FlagRedGreenMan;
            _flagTutStartM1 = FlagTutStartM1;
            _flagTutStartM2 = FlagTutStartM2;
            _flagTutResultWhite = FlagTutResultWhite;
            _flagTutResultYellow = FlagTutResultYellow;
            _flagTutResultClear = FlagTutResultClear;
            _flagTutAvgWhite = FlagTutAvgWhite;
            _flagTutAvgYellow = FlagTutAvgYellow;
            _flagTutAvgInfo = FlagTutAvgInfo;
            _flagTutSave1 = FlagTutSave1;
            _flagTutSave2 = FlagTutSave2;
            _flagTutAvgClear = FlagTutAvgClear;
            _flagDrawMeasurementOverlayGuide = FlagDrawMeasurementOverlayGuide;

            // Uses the default false, so TutorialsCompleted survives the pause.
            ResetTutorialFlags();
            // Has to come after the reset, because ResetTutorialFlags sets this marker to false.
            _flagUpdateTutFlagsAtSave = true;
        }

        /// <summary>
        /// ORs each held copy with the current flag, so a flag ends up true if it was true before
        /// the pause or was set again since. For example, FlagTutSave1 true before the pause and
        /// still false now becomes true. Does nothing unless ClearTutFlagsUntilSave ran after the
        /// last merge or reset.
        /// </summary>
        public void UpdateTutFlags()
        {
            if (_flagUpdateTutFlagsAtSave)
            {
                FlagRedGreenMan = _flagRedGreenMan | FlagRedGreenMan;
                FlagTutStartM1 = _flagTutStartM1 | FlagTutStartM1;
                FlagTutStartM2 = _flagTutStartM2 | FlagTutStartM2;
                FlagTutResultWhite = _flagTutResultWhite | FlagTutResultWhite;
                FlagTutResultYellow = _flagTutResultYellow | FlagTutResultYellow;
                FlagTutResultClear = _flagTutResultClear | FlagTutResultClear;
                FlagTutAvgWhite = _flagTutAvgWhite | FlagTutAvgWhite;
                FlagTutAvgYellow = _flagTutAvgYellow | FlagTutAvgYellow;
                FlagTutAvgInfo = _flagTutAvgInfo | FlagTutAvgInfo;
                FlagTutSave1 = _flagTutSave1 | FlagTutSave1;
                FlagTutSave2 = _flagTutSave2 | FlagTutSave2;
                FlagTutAvgClear = _flagTutAvgClear | FlagTutAvgClear;
                FlagDrawMeasurementOverlayGuide = _flagDrawMeasurementOverlayGuide | FlagDrawMeasurementOverlayGuide;
                // Clearing the marker makes later Saves skip the merge until the next
                // ClearTutFlagsUntilSave.
                _flagUpdateTutFlagsAtSave = false;
            }
        }

        /// <summary>
        /// Returns the stored settings, upgraded to the current version if needed, or a new default
        /// instance. It never returns null on the paths where deserialization yields an object.
        /// FlagKeepDebugData and FlagSaveAllCSV are forced to fixed values either way.
        /// </summary>
        public static BravodexSettings Import()
        {
            BravodexSettings retVal = null;
            bool flagOK = false;
            try
            {
                // Opens the private preferences file named after the package. Save writes to the
                // same file and key.
                ISharedPreferences prefs = Android.App.Application.Context.GetSharedPreferences(
                    Android.App.Application.Context.PackageName, FileCreationMode.Private);
                string jsonString = prefs.GetString("BravodexSettings", string.Empty);
                // When the key is absent, GetString returns the empty default given above. flagOK
                // then stays false and a new default instance is returned.
                if (jsonString.Length > 0)
                {
                    // Json.NET creates the object through the parameterless constructor and then
                    // fills in the stored members. Members absent from the JSON keep their
                    // constructor or initializer values.
                    retVal = JsonConvert.DeserializeObject<BravodexSettings>(jsonString);
                    // Set as soon as deserialization succeeds. An exception in the upgrade steps
                    // below is swallowed by the catch and keeps this object, possibly only partly
                    // upgraded, instead of replacing it with defaults.
                    flagOK = true;
                    // Uses != rather than <, so a stored Version higher than the constant also
                    // goes through this block and is stamped with the current value at the end.
                    if (retVal.Version != _version)
                    {
                        retVal.ExceptionCount = 0;
                        retVal.ExceptionFacebookCount = 0;
                        retVal.ExceptionSegmentCount = 0;
                        retVal.ShowAdBravodexOneAfterDate = DateTime.Now.AddMinutes(2);
                        // Example: with 12 single measurements this gives 17, or 22 if FlagRated
                        // was set. FlagRated is cleared right after.
                        retVal.NextRateEventAt = retVal.NumSingleMeasurements + 5;
                        if (retVal.FlagRated)
                        {
                            retVal.NextRateEventAt = retVal.NumSingleMeasurements + 10;
                        }
                        retVal.FlagRated = false;

                        // Only one of this branch and the Version < 17 branch runs, and Versions
                        // 14 to 16 take the second. The later < 19, < 20 and < 24 checks are
                        // independent, so a Version 13 copy passes through this branch and all
                        // three of them.
                        if (retVal.Version < 14)
                        {
                            retVal.FlagCalibrated = false;
                            retVal.CalStaticThresholdAccel = 0.1;   //was "0.3" - adj 9/21/2017.  
                            retVal.CalStaticThresholdGyro = 2.0;    //was 2.0 - adj 9/21/2017.  
                            retVal.SensitivityLevel = 0;

                            retVal.FlagFirstTime = true;
                            retVal.UserID_DB = 0;

                            retVal.FlagUseBLE = false;
                            retVal.FlagUsePhone = false;
                            retVal.FlagTutBravodexDeviceVideo = false;

                            // Here FlagObjectOnly is set in both directions from whether any
                            // tutorial is recorded. The Version < 17 branch below can only turn it
                            // off.
                            if (retVal.TutorialsCompleted != null && retVal.TutorialsCompleted.Count() > 0)
                            {
                                retVal.FlagObjectOnly = false;
                            }
                            else
                            {
                                retVal.FlagObjectOnly = true;
                            }

                            retVal.FlagUserRegistered = false;
                        }
                        else if (retVal.Version < 17)
                        {
                            retVal.FlagCalibrated = false;
                            retVal.CalStaticThresholdAccel = 0.1;
                            retVal.CalStaticThresholdGyro = 2.0;
                            retVal.SensitivityLevel = 0;

                            retVal.FlagUsePhone = false;

                            if (retVal.FlagObjectOnly)
                            {
                                if (retVal.TutorialsCompleted != null && retVal.TutorialsCompleted.Count() > 0)
                                {
                                    retVal.FlagObjectOnly = false;
                                }
                            }
                        }

                        if (retVal.Version < 19)
                        {
                            // The email address for 3D output is taken from the profile email, and
                            // the output mode is put back to sharing.
                            retVal.M3DEmailAddr = retVal.UserEmail;
                            retVal.M3DOutputMode = MyApp.SHARE;
                        }

                        if (retVal.Version < 20)
                        {
                            retVal.FlagAuto2DA = retVal.FlagAuto2D3D;
                            retVal.FlagAuto3DV = retVal.FlagAuto2D3D;
                        }
                        // Applies on every version change, whatever the stored Version, but only
                        // inside this mismatch block. A normal load with a matching Version never
                        // checks these thresholds.
                        if (retVal.CalStaticThresholdAccel < 0.01 ||
                            retVal.CalStaticThresholdGyro < 0.01)
                        {
                            retVal.CalStaticThresholdAccel = 0.1;
                            retVal.CalStaticThresholdGyro = 2.0;
                        }
                        if (retVal.Version < 24)
                        {
                            retVal.FlagDrawMeasurementOverlayGuide = false;
                        }
                        // Set on every version change so the new-version notice can be shown.
                        // Reset turns it off.
                        retVal.FlagShowWhatsNew = true;
                        // Stamped last. The next Save stores the current version, and later
                        // Imports then skip this block.
                        retVal.Version = _version;

                    }
                }
            }
            catch (Exception)
            {
            }

            // Covers both an absent string and any exception thrown before deserialization
            // returned.
            if (!flagOK)
            {
                retVal = new BravodexSettings();
            }
            // Applied to every instance returned, whether loaded or new, whatever the stored
            // values were.
            retVal.FlagKeepDebugData = true;
            retVal.FlagSaveAllCSV = false;
            return retVal;
        }

        /// <summary>
        /// Stores the whole object as JSON in the same preferences file and key that Import reads,
        /// replacing the previous string.
        /// </summary>
        public void Save()
        {
            // Runs before serializing, so any tutorial flags held by ClearTutFlagsUntilSave are
            // merged into the values written.
            UpdateTutFlags();       //store tutorial flags if we've preempted the tutorial so we can go backwards

            // Keeps the newest 40 entries. With 45 entries, RemoveRange(0, 5) drops the five
            // oldest from the front.
            if (this.MeasurementDataForDebug.Count > 40)    //keep only the last 40
            {
                this.MeasurementDataForDebug.RemoveRange(0, MeasurementDataForDebug.Count - 40);
            }

            // Every public field and property is written, including the user's name, email and
            // password, to the app's private preferences under the key "BravodexSettings".
            string jsonString = JsonConvert.SerializeObject(this);

            ISharedPreferencesEditor prefEditor = Android.App.Application.Context.GetSharedPreferences(
              Android.App.Application.Context.PackageName, FileCreationMode.Private).Edit();
            prefEditor.PutString("BravodexSettings", jsonString);
            // Commit writes the change synchronously before returning.
            prefEditor.Commit();
        }

        /// <summary>
        /// The difference uses the local clock and is truncated by the int cast. For example, 2.9
        /// days gives 2.
        /// </summary>
        public int DaysSinceSetup()
        {
            return (int)(DateTime.Now - this.SetupDate).TotalDays;
        }

        /// <summary>
        /// Returns false for every instance and state.
        /// </summary>
        public bool IsSecretMenuAllowed()
        {
            return false;
        }

        /// <summary>
        /// Joins the array elements with "; " using the invariant culture and the given format. For
        /// example, {1, 0, 0} with "N3" gives "1.000; 0.000; 0.000".
        /// </summary>
        private string PrintDoubleArray(double[] da, string format = "N3")
        {
            string retVal = "";
            int i = 0;
            // The loop stops one element early so the last element gets no trailing separator.
            // After the loop, i equals Length - 1, and da[i] is then read, so the array needs at
            // least one element.
            for (i = 0; i < da.Length - 1; i++)
            {
                retVal = retVal + da[i].ToString(format, CultureInfo.InvariantCulture) + "; ";
            }
            retVal = retVal + da[i].ToString(format, CultureInfo.InvariantCulture);

            return retVal;
        }

        /// <summary>
        /// Builds a CRLF-separated, name-and-value dump of most settings, counters and flags, using
        /// the invariant culture for numbers and booleans. The dump includes the user's name and
        /// email, the allowed features and every kept debug measurement entry.
        /// </summary>
        public override string ToString()
        {
            string retVal = "";

            retVal = retVal + "Version: " + Version.ToString() + "\r\n";
            // SetupDate is converted to UTC here. ShowAdBravodexOneAfterDate further down is
            // printed unconverted.
            retVal = retVal + "SetupDate: " + SetupDate.ToUniversalTime().ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "DaysSinceSetup: " + DaysSinceSetup().ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "LaunchCount: " + LaunchCount.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "UserID: " + UserID + "\r\n";
            retVal = retVal + "UserID (DB): " + UserID_DB.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "UserFirstName: " + UserFirstName + "\r\n";
            retVal = retVal + "UserLastName: " + UserLastName + "\r\n";
            retVal = retVal + "UserEmail: " + UserEmail + "\r\n";
            retVal = retVal + "FlagUseBLE: " + FlagUseBLE.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagUsePhone: " + FlagUsePhone.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "BLE DevName: " + this.BleDeviceName + "\r\n";

            // Shown as "P2P" when true and "E2E" when false.
            retVal = retVal + "FlagOBjectP2P: " + ((FlagObjPoint2Point) ? "P2P" : "E2E") + "\r\n";
            retVal = retVal + "FlagSpaceP2P: " + ((FlagSpaceP2P) ? "P2P" : "Perpendicular") + "\r\n";
            retVal = retVal + "Flag3DPointsClosePathEnds: " + Flag3DPointsClosePathEnds.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "Flag3DPointsLastLeg: " + Flag3DPointsLastLeg.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "Flag3DPointsShowError: " + Flag3DPointsShowError.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "Flag3DTrajClosePathEnds: " + Flag3DTrajClosePathEnds.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagShowConfidence: " + FlagShowConfidence.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagAuto2DA: " + FlagAuto2DA.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagAuto3DV: " + FlagAuto3DV.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagPolygonClosePathEnds: " + FlagPolygonClosePathEnds.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagPolygonLastLeg: " + FlagPolygonLastLeg.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "PrintDimensionsOrLabels: ";
            // Unknown values fall into the default case and print "NONE", the same as
            // PRINT_SHOW_NONE_HEADER.
            switch (PrintDimensionsOrLabels)
            {
                case MyApp.PRINT_SHOW_NONE_HEADER:
                    retVal = retVal + "NONE";
                    break;
                case MyApp.PRINT_SHOW_DIMENSIONS:
                    retVal = retVal + "Dimensions";
                    break;
                case MyApp.PRINT_SHOW_LABELS:
                    retVal = retVal + "LineNumbers";
                    break;
                default:
                    retVal = retVal + "NONE";
                    break;
            }
            retVal = retVal + "\r\n";
            retVal = retVal + "CircleResultMode: ";
            // No default case, so an unrecognised mode writes nothing before the line break.
            switch (CircleResultMode)
            {
                case (MyApp.MIS_PI_RADIUS):
                    retVal = retVal + "Radius";
                    break;
                case (MyApp.MIS_PI_DIAMETER):
                    retVal = retVal + "Diameter";
                    break;
                case (MyApp.MIS_PI_CIRCUMFERENCE):
                    retVal = retVal + "Circumference";
                    break;
                case (MyApp.MIS_PI_AREA):
                    retVal = retVal + "Area";
                    break;
            }
            retVal = retVal + "\r\n";
            retVal = retVal + "ArcResultMode: ";
            switch (ArcResultMode)
            {
                case (MyApp.MIS_ARC_ArcLength):
                    retVal = retVal + "ArcLength";
                    break;
                case (MyApp.MIS_ARC_ArcAngle):
                    retVal = retVal + "ArcAngle";
                    break;
                case (MyApp.MIS_ARC_Area):
                    retVal = retVal + "ArcArea";
                    break;
                case (MyApp.MIS_ARC_ChordLength):
                    retVal = retVal + "ChordLength";
                    break;
                case (MyApp.MIS_ARC_Radius):
                    retVal = retVal + "Radius";
                    break;
            }
            retVal = retVal + "\r\n";
            retVal = retVal + "IrregularShapeMode: " + IrregularShapeMode.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "IrregularShapeOutput: " + IrregularShapeOutput.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "PolygonMode: " + ((PolygonMode == MyApp.MIS_BESTFIT) ? "BestFit" : "PlanView") + "\r\n";
            retVal = retVal + "DigitalLevelMode: " + ((DigitalLevelMode == MyApp.MIS_FLAT_HORIZON) ? "FlatHorizon" : "NotchHorizon") + "\r\n";
            retVal = retVal + "FlightPointsMode: " + FlightPointsMode.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FPDistance: " + FPDistance.ToString("F4", CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FPTime: " + FPTime.ToString("F4", CultureInfo.InvariantCulture) + "\r\n";

            retVal = retVal + "MaxMoveTime: " + this.MaxMoveTime.ToString("F4", CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "CalAccel: " + PrintDoubleArray(CalAccel, "N5") + "\r\n";
            retVal = retVal + "CalGyro: " + PrintDoubleArray(CalGyro, "N5") + "\r\n";
            retVal = retVal + "CalMag: " + PrintDoubleArray(CalMag, "N5") + "\r\n";
            retVal = retVal + "CalStaticTh ACC: " + CalStaticThresholdAccel.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "CalStaticTh GYR: " + CalStaticThresholdGyro.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "AlgorithmNumber: " + AlgorithmNumber.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "AlgorithmOne: " + AlgorithmOne.ToString("N3", CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "AlgorithmTwo: " + AlgorithmTwo.ToString("N3", CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "AlgorithmThree: " + AlgorithmThree.ToString("N3", CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "AlgorithmFour: " + AlgorithmFour.ToString("N3", CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "SampleFreq: " + this.SampleFreq.ToString("N1", CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagsMenuExpand: ";
            // Each entry gets ", " appended, so the line ends with a trailing comma and space.
            foreach (bool b in FlagsMenuExpand)
            {
                retVal = retVal + b.ToString(CultureInfo.InvariantCulture) + ", ";
            }
            retVal = retVal + "\r\n";
            retVal = retVal + "Units:\r\n";
            // The right-hand side comes from the shared GlobalItems unit objects, not from this
            // instance's identifiers.
            retVal = retVal + $"Linear: {UnitID_Linear} -> {GlobalItems.Unit_Linear.UserList}\r\n";
            retVal = retVal + $"Angle: {UnitID_Angle} -> {GlobalItems.Unit_Angle.UserList}\r\n";
            retVal = retVal + $"Area: {UnitID_Area} -> {GlobalItems.Unit_Area.UserList}\r\n";
            retVal = retVal + $"Volume: {UnitID_Volume} -> {GlobalItems.Unit_Volume.UserList}\r\n";
            retVal = retVal + $"Gradient: {UnitID_Gradient} -> {GlobalItems.Unit_Gradient.UserList}\r\n";
            retVal = retVal + $"Export: {UnitID_LinearExport} -> {GlobalItems.Unit_LinearExport.UserList}\r\n";


            retVal = retVal + "MetricUnits: " + MetricUnits.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "CaseWidth: " + CaseWidth.ToString("N2", CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "CaseLength: " + CaseLength.ToString("N2", CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "CaseDepth: " + CaseDepth.ToString("N2", CultureInfo.InvariantCulture) + "\r\n";

            retVal = retVal + "FlagFirstTime: " + FlagFirstTime.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagObjectOnly: " + FlagObjectOnly.ToString(CultureInfo.InvariantCulture) + "\r\n";

            retVal = retVal + "FlagHighPrecisionUnits: " + FlagHighPrecisionUnits.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagCalibrated: " + FlagCalibrated.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagRateReviewAllowed: " + this.FlagRateReviewAllowed.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagSounds: " + FlagSounds.ToString(CultureInfo.InvariantCulture) + "\r\n";

            retVal = retVal + "FlagHeightVector: " + this.FlagHeightVector.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagMeasuringCritique: " + FlagMeasuringCritique.ToString(CultureInfo.InvariantCulture) + "\r\n";

            retVal = retVal + "FlagUserRegistered: " + this.FlagUserRegistered.ToString(CultureInfo.InvariantCulture) + "\r\n";

            retVal = retVal + "FlagFirstTime: " + FlagFirstTime.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagObjectOnly: " + FlagObjectOnly.ToString(CultureInfo.InvariantCulture) + "\r\n";

            retVal = retVal + "NumSingleMeasurements: " + NumSingleMeasurements.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "Num.AvgGood: " + NumMeasurementsAvgGood.ToString(CultureInfo.InvariantCulture) + " [" + NumMeasurementsAvgGoodReported.ToString(CultureInfo.InvariantCulture) + "]\r\n";
            retVal = retVal + "Num.AvgPoor: " + NumMeasurementsAvgPoor.ToString(CultureInfo.InvariantCulture) + " [" + NumMeasurementsAvgPoorReported.ToString(CultureInfo.InvariantCulture) + "]\r\n";
            retVal = retVal + "Num.Good: " + NumMeasurementsGood.ToString(CultureInfo.InvariantCulture) + " [" + NumMeasurementsGoodReported.ToString(CultureInfo.InvariantCulture) + "]\r\n";
            retVal = retVal + "Num.Poor: " + NumMeasurementsPoor.ToString(CultureInfo.InvariantCulture) + " [" + NumMeasurementsPoorReported.ToString(CultureInfo.InvariantCulture) + "]\r\n";

            retVal = retVal + "DistanceMeasuredAvgGood: " + DistanceMeasuredAvgGood.ToString("N1", CultureInfo.InvariantCulture) + "\r\n";
            // Uses each ModesTracker's own Serialize output.
            retVal = retVal + "TutorialsCompleted: " + TutorialsCompleted.Serialize() + "\r\n";
            retVal = retVal + "ModesCompleted: " + ModesCompleted.Serialize() + "\r\n";
            retVal = retVal + "ModesUsed: " + ModesUsed.Serialize() + "\r\n";
            retVal = retVal + "TutVideosSeen: " + UtilityClass.GetListString(TutVideosSeen) + "\r\n";
            retVal = retVal + "SkillLevel: " + SkillLevel.ToString("N2", CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "SkillName: " + SkillName.ToString() + "\r\n";

            retVal = retVal + "DebugMode: " + DebugMode.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "MeasurementCheckTestMode: " + MeasurementCheckTestMode.ToString(CultureInfo.InvariantCulture) + "\r\n";

            retVal = retVal + "Tutorial Flags: \r\n";
            retVal = retVal + "FlagRedGreenMan: " + FlagRedGreenMan.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutStartM1: " + FlagTutStartM1.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutStartM2: " + FlagTutStartM2.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutResultWhite: " + FlagTutResultWhite.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutResultYellow: " + FlagTutResultYellow.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutResultClear: " + FlagTutResultClear.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutAvgWhite: " + FlagTutAvgWhite.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutAvgYellow: " + FlagTutAvgYellow.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutAvgInfo: " + FlagTutAvgInfo.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutSave1: " + FlagTutSave1.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutSave2: " + FlagTutSave2.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutAvgClear: " + FlagTutAvgClear.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagTutBravodexDeviceVideo: " + FlagTutBravodexDeviceVideo.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagDrawMeasurementOverlayGuide: " + this.FlagDrawMeasurementOverlayGuide.ToString(CultureInfo.InvariantCulture) + "\r\n";

            retVal = retVal + "FlagAutoFinish: " + this.FlagAutoFinish.ToString(CultureInfo.InvariantCulture) + "\r\n";

            retVal = retVal + "Sensitivity: " + this.SensitivityLevel.ToString(CultureInfo.InvariantCulture) + "\r\n";

            retVal = retVal + "FlagHappy: " + this.FlagHappy.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "FlagRated: " + this.FlagRated.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "NextRateAt: " + this.NextRateEventAt.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "ShowAdBravodexONE: " + this.ShowAdBravodexOneAfterDate.ToString(CultureInfo.InvariantCulture) + "\r\n";

            //-- ref pt
            retVal = retVal + "FlagOverrideRefPt: " + this.FlagOverrideRefPt.ToString(CultureInfo.InvariantCulture) + "\r\n";
            // Reads indexes 0, 1 and 2, which relies on RefPointVector having three elements.
            retVal = retVal + "RefPtVec: " + this.RefPointVector[0].ToString("F3", CultureInfo.InvariantCulture) + "; " +
                                              this.RefPointVector[1].ToString("F3", CultureInfo.InvariantCulture) + "; " +
                                              this.RefPointVector[2].ToString("F3", CultureInfo.InvariantCulture) + "\r\n";

            // Prints "[none]" on the header line when the list is empty. Otherwise it prints one
            // line per feature: name, expiry and module ID.
            retVal = retVal + "\r\nUserAllowedFeatures: " + ((UserAllowedFeatures.Count == 0) ? "[none]\r\n" : "\r\n");
            foreach (BravodexFeature s in this.UserAllowedFeatures)
            {
                retVal = retVal + s.FeatureName + " - " + s.AllowedUntil.ToString(CultureInfo.InvariantCulture) + " (" + s.ModuleID.ToString() + ")\r\n";
            }

            // Prints "SaveFileOnly" only for MyApp.SAVE_FILE_ONLY, and "Share" for every other
            // value.
            retVal = retVal + "3D Output Mode: " + ((M3DOutputMode == MyApp.SAVE_FILE_ONLY) ? "SaveFileOnly" : "Share") + "\r\n";
            retVal = retVal + "3D Output Format: ";
            switch (this.M3DOutputFormat)
            {
                case MyApp.OutputFormatEnum.CSV:
                    retVal = retVal + "CSV";
                    break;
                case MyApp.OutputFormatEnum.DXF:
                    retVal = retVal + "DXF";
                    break;
                case MyApp.OutputFormatEnum.DXF2D:
                    retVal = retVal + "DXF-2D";
                    break;
                case MyApp.OutputFormatEnum.PDF:
                    retVal = retVal + "PDF";
                    break;

                default:
                    retVal = retVal + "????";
                    break;
            }
            retVal = retVal + "\r\n";
            retVal = retVal + "3D Email Addr: " + this.M3DEmailAddr + "\r\n";

            //-- SENSOR INFO
            retVal = retVal + "SensorInfo: " + this.SensorInfo + "\r\n";
            // Prints the three counters exactly as stored. The "=" only lays them out and no sum
            // is computed.
            retVal = retVal + "Exceptions (FB+Seg=Tot): " + this.ExceptionFacebookCount.ToString(CultureInfo.InvariantCulture) + " + " + this.ExceptionSegmentCount.ToString(CultureInfo.InvariantCulture) + " = " + this.ExceptionCount.ToString(CultureInfo.InvariantCulture) + "\r\n";
            retVal = retVal + "MDFD: Count=" + this.MeasurementDataForDebug.Count.ToString(CultureInfo.InvariantCulture) + "\r\n";
            // After a Save, this list holds at most 40 entries, because of the trimming in Save.
            foreach (string s in this.MeasurementDataForDebug)
            {
                retVal = retVal + ">> " + s + "\r\n";
            }
            retVal = retVal + "\r\n\r\n";
            return retVal;
        }
    }
}
