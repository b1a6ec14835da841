/*
 * Holds the app's process-wide state as static members, plus the routines that keep that state
 * consistent. ImportSettings loads the stored BravodexSettings into S, then CalcSkillLevel and
 * UnitsUpdate derive the skill rank and the resolved unit objects from it. Many methods here
 * dereference S without a null check, so ImportSettings has to run first. ClearMeasurements closes
 * a batch of readings and updates the good and poor counters that CalcSkillLevel turns into a
 * skill level. Feature rights are fetched from a web service into S.UserAllowedFeatures, and
 * TestBravodexFeature checks them, while ToString gathers settings, device, location, BLE and
 * stored data into one diagnostic text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Util;
using Bravodex.Model;
using SyraVel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PhoneAppWebService;
using SkiaSharp.Views.Android;
using IxMilia.Dxf;
using IxMilia.Dxf.Entities;

namespace Bravodex.Classes
{
  public static class GlobalItems
  {
    public static bool flagManualDimensions = false;
    public static bool flagManualDimensionsFinished = false;
    public static List<PointOfInterest> listPoI = new List<PointOfInterest>();
    public static int numDimensions = 0;
    public static int cntDimensions = 0;
    public static int cntPoints = 0;

    /// <summary>
    /// UnitsUpdate fills these from the S.UnitID_* settings, so they stay null until ImportSettings
    /// or UnitsSetPreferred has run.
    /// </summary>
    public static UnitLinear Unit_Linear = null;
    public static UnitAngle Unit_Angle = null;
    public static UnitArea Unit_Area = null;
    public static UnitVolume Unit_Volume = null;
    public static UnitGradient Unit_Gradient = null;
    public static UnitLinear Unit_LinearExport = null;
    public static bool AllowPhone = false;

    /// <summary>
    /// Assigned only inside ImportSettings, through the private setter.
    /// </summary>
    internal static BravodexSettings S { get; private set; } = null;

    internal static BravodexBluetooth mBLE = null;
    internal static LocationHandler mLH = new LocationHandler();
    internal static BravodexModes BravodexMode = BravodexModes.Length;
    /// <summary>
    /// CalcSkillLevel divides both the tutorial share and the mode share by this count, so each
    /// completed item adds 25/26 points, about 0.96.
    /// </summary>
    internal const int NumBravodexModes = 26;
    internal const int RateFirstAfterMeasurements = 5;
    internal const int RateAgainAfterMeasurements = 10;
    internal const int RateAfterUpdate = 10;

    internal static bool FlagSMAddNew = false;

    internal static List<string> TempSaves = new List<string>();
    internal static List<Measurement> Measurements { get; set; } = new List<Measurement>();
    internal static Measurement AverageM = null;
    internal static DateTime DateTimeOfLastMeasurement = new DateTime(0, DateTimeKind.Utc);
    internal static List<MeasurementCritique> Critiques { get; set; } = new List<MeasurementCritique>();

    internal static string FilenameExport3D = "";

    internal static MotionMeasure Measure { get; set; } = null;
    internal static BravodexSFX SFX { get; set; } = null;

    internal static Typeface tfAvenirBook = null;
    internal static Typeface tfAvenirMedium = null;
    internal static Typeface tfAvenirBlack = null;

    /// <summary>
    /// PrepLogoAnimation fills the start of this buffer from the bravodexTrain.gif asset. Because
    /// logoSize is a const, referring to it above its declaration is valid.
    /// </summary>
    internal static byte[] logoAnimation = new byte[GlobalItems.logoSize];
    internal const int logoSize = 32768;

    internal static bool FlagPrepStandardSizes = true;
    internal static int ButtonSize = 38;
    internal static int HeightDP = 640;
    internal static int WidthDP = 360;
    internal static double BatteryVoltageThreshold = 3.55;

    // Sensitivity levels (BravodexSettings.SensitivityLevel), as the settings screen lists them.
    internal const int SENSITIVITY_HIGH = 0;
    internal const int SENSITIVITY_MEDIUM = 1;
    internal const int SENSITIVITY_LOW = 2;

    internal static bool FlagFlashResult = false;
    internal static bool FlagShowCritique = false;
    internal static bool FlagShowAllCritiques = false;
    internal static bool FlagGoodAverage = false;
    internal static bool FlagBadAverage = false;
    internal static bool FlagNewSkillName = false;
    internal static bool FlagNewAchievement = false;
    internal static bool FlagTutorialMode = false;
    internal static bool FlagModeBackTap = false;
    internal static bool FlagBackFromUniversal = false;
    internal static bool FlagStartTutorial = false;
    internal static bool FlagSoundVolumeWarning = false;
    internal static bool FlagDebugDataFileReady = true;
    internal static bool FlagDebugSettingsFileReady = true;

    /// <summary>
    /// Holds the value of the latest achievement already flagged. CalcSkillLevel raises
    /// FlagNewAchievement only when a higher value appears, and ImportSettings seeds this field
    /// from stored progress.
    /// </summary>
    internal static double LastAchievementValue = 0;

    internal static Location CurrentLocation = null;
    internal static string CountryCode = "";
    internal static TutMonitorInfo TutMon { get; set; } = new TutMonitorInfo();
    internal static List<VideoItem> TutVideoList = new List<VideoItem>();
    internal static int TutVideoListIndex = 0;

    internal static List<string> listExceptions = new List<string>();
    internal static string BravodexSerialNumber;
    internal static string BravodexMAC;

    internal static SensorHandler SH = null;
    internal static bool MainActivityShown = false;
    internal static int MainScrollY = 0;

    internal static bool FlagAPIMeasurement = false;

    internal enum MeasureUsingReturnTo { Universal, Settings, Main, FirstTime, TutMenu, DrawMeasurement };
    internal static MeasureUsingReturnTo eMeasureUsingReturnTo = MeasureUsingReturnTo.Main;
    internal static MeasureUsingReturnTo eSavedMeasurementReturnTo = MeasureUsingReturnTo.Main;

    internal static bool FlagTouchMeasure = false;
    internal static bool FlagTutUserTurnPopup = false;

    internal static List<BravodexModule> Bravodexs = new List<BravodexModule>();
    internal static DeviceInfo DI { get; set; }

    internal static BravodexModule SelectedModule { get; set; }

    internal static string url_tutorial;

    /// <summary>
    /// Loads three Typeface objects from the app's font assets. The tfAvenir* fields stay null
    /// until this has run.
    /// </summary>
    internal static void PrepFonts(Context context)
    {
      AssetManager am;

      am = context.Assets;
      tfAvenirBook = Typeface.CreateFromAsset(am, "font/avenirBook.ttf");
      tfAvenirMedium = Typeface.CreateFromAsset(am, "font/avenirMedium.ttf");
      tfAvenirBlack = Typeface.CreateFromAsset(am, "font/avenirBlack.ttf");
    }

    internal static void PrepLogoAnimation(Context context)
    {
      // Copies up to logoSize (32768) bytes of the asset into logoAnimation, starting at index 0.
      _ = context.Assets.Open("bravodexTrain.gif").Read(logoAnimation, 0, logoSize);
    }

    internal static void PrepExceptionsList()
    {
      string s;
      // Reads the JSON list that SaveExceptionsList stores under the ExceptionList key. When that
      // entry is absent or empty, listExceptions keeps its current contents.
      s = Application.Context.GetSharedPreferences(Application.Context.PackageName, FileCreationMode.Private).GetString("ExceptionList", string.Empty);
      if (!string.IsNullOrEmpty(s))
      {
        listExceptions = JsonConvert.DeserializeObject<List<string>>(s);
      }
    }
    internal static void SaveExceptionsList()
    {
      string s;
      ISharedPreferencesEditor editor;

      s = JsonConvert.SerializeObject(listExceptions);

      // PrepExceptionsList reads back the same preferences file and key. Commit writes
      // synchronously, so the list is stored before this method returns.
      editor = Application.Context.GetSharedPreferences(Application.Context.PackageName, FileCreationMode.Private).Edit();
      editor.PutString("ExceptionList", s);
      editor.Commit();
    }


    internal static BravodexModule GetSelectedModule()
    {
      return GetSelectedModule(S.BleDeviceName);
    }

    internal static BravodexModule GetSelectedModule(string name)
    {
      // Returns the cached SelectedModule when one is set. Otherwise it searches Bravodexs for the
      // entry whose Name equals S.BleDeviceName and caches the match. A failed search leaves
      // SelectedModule null, so the search repeats on the next call. Once a module is cached, it
      // is kept even if S.BleDeviceName later changes.
      return SelectedModule ?? (SelectedModule = Bravodexs.Find(item => item.Name == S.BleDeviceName));
    }

    /// <summary>
    /// Builds a diagnostic report covering package info, settings, location, device, BLE,
    /// permissions, modules, flags, recent saved measurements and the legacy data file. When
    /// showExceptions is true, each stored exception text is appended. S and DI are dereferenced
    /// outside any try, so both must be set before calling.
    /// </summary>
    internal static string ToString(bool showExceptions = false)
    {
      #region Compile log string
      string s = "";

      s += $"Version: {Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName}";
      s += $" ({Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionCode.ToString(CultureInfo.InvariantCulture)})\r\n";
      s += $"BravodexLib: {BravodexEngine.Version}\r\n";
      s += $"Timestamp: {DateTime.Now.ToString(CultureInfo.InvariantCulture)}\r\n";

      s += "Settings:\r\n";
      s += S.ToString();

      s += "Location info:\r\n";
      s += mLH.GetLocationInfo();

      s += "Device info:\r\n";
      s += $"Device Name (DB): {S.PhoneModel}\n";
      s += DI.ToString();

      if (mBLE != null)
      {
        s += "BLE info:\r\n";
        s += $"BLE Supported: {Application.Context.PackageManager.HasSystemFeature(PackageManager.FeatureBluetoothLe).ToString(CultureInfo.InvariantCulture)}\r\n";
        s += mBLE.GetInfo();
      }
      else
      {
        s += "BLE info: mBLE is null\r\n";
        s += $"BLE Supported: {Application.Context.PackageManager.HasSystemFeature(PackageManager.FeatureBluetoothLe).ToString(CultureInfo.InvariantCulture)}\r\n";
      }

      s += "\r\nPermissions:\r\n";
      s += $"Bluetooth: {Application.Context.CheckSelfPermission(Android.Manifest.Permission.Bluetooth).ToString()}\r\n";
      s += $"BluetoothAdmin: {Application.Context.CheckSelfPermission(Android.Manifest.Permission.BluetoothAdmin).ToString()}\r\n";
      s += $"Internet: {Application.Context.CheckSelfPermission(Android.Manifest.Permission.Internet).ToString()}\r\n";
      s += $"FineLocation: {Application.Context.CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation).ToString()}\r\n";
      s += $"WriteExtStorage: {Application.Context.CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage).ToString()}\r\n";

      s += "\r\nBravodex Devices:\r\n";
      s += $"{Bravodexs.GetJsonString()}\r\n\r\n";

      s += "\r\nCurrent Bravodex device: ";
      // If this lookup fails, the line after the label stays blank and the report carries on.
      try
      {
        BravodexModule mm = Bravodexs.Find(item => item.Name == S.BleDeviceName);
        if(mm != null)
        {
          s += $"{mm.Name} {(mm.UseFloatFormat ? "FLOAT/HR" : "INT/LR")}";
        }
      }
      catch (Exception) { }
      s += "\r\n";

      s += $"BravodexMode: {BravodexMode.ToString()}\r\n";
      s += $"ButtonSize: {ButtonSize.ToString(CultureInfo.InvariantCulture)}\r\n";
      s += $"HeightDP: {HeightDP.ToString(CultureInfo.InvariantCulture)}\r\n";
      s += $"WidthDP: {WidthDP.ToString(CultureInfo.InvariantCulture)}\r\n";
      s += $"FlagFlashResult: {FlagFlashResult.ToString(CultureInfo.InvariantCulture)}\r\n";
      s += $"FlagShowCritique: {FlagShowCritique.ToString(CultureInfo.InvariantCulture)}\r\n";
      s += $"FlagShowAllCritiques: {FlagShowAllCritiques.ToString(CultureInfo.InvariantCulture)}\r\n";
      s += $"FlagGoodAverage: {FlagGoodAverage.ToString(CultureInfo.InvariantCulture)}\r\n";
      s += $"FlagBadAverage: {FlagBadAverage.ToString(CultureInfo.InvariantCulture)}\r\n";
      s += $"FlagNewSkillName: {FlagNewSkillName.ToString(CultureInfo.InvariantCulture)}\r\n";
      s += $"FlagNewAchievement: {FlagNewAchievement.ToString(CultureInfo.InvariantCulture)}\r\n";
      s += $"FlagSoundVolumeWarn: {FlagSoundVolumeWarning.ToString(CultureInfo.InvariantCulture)}\r\n";
      s += $"LastAchievementValue: {LastAchievementValue.ToString("N1", CultureInfo.InvariantCulture)}\r\n";
      s += $"DateTimeOfLastMeasurement: {DateTimeOfLastMeasurement.ToUniversalTime().ToString(CultureInfo.InvariantCulture)}\r\n";

      s += $"TutMon: {TutMon.ToString()}\r\n";

      s += "\n";
      s += "Last 5 Saved Measurements:\n";
      try
      {
        // Each of up to five saved measurements becomes one JSON line. Any database error drops
        // this section without a trace.
        List<SavedMeasurementFull> list = SMFDB.ListLastNMeasurements(5);
        foreach (SavedMeasurementFull smf in list)
        {
          s += $"{JsonConvert.SerializeObject(smf)}\n";
        }
      }
      catch (Exception) { }

      s += "\r\nLegacy Saved Measurements:\r\n";
      try
      {
        // The legacy data file in the documents folder is appended as it stands. Read errors other
        // than a missing file go to analytics instead of stopping the report.
        string fileName = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), SavedMeasurement.DataFileName);
        string st = File.ReadAllText(fileName);
        s += st;
      }
      catch (FileNotFoundException) { } // lack of file is not an error here...
      catch (Exception ex) { BravodexAnalytics.HandleException(nameof(GlobalItems), nameof(ToString), ex); }

      s += "\r\n\r\n";
      s += $"ListExceptions.Count: {listExceptions.Count.ToString(CultureInfo.InvariantCulture)}\r\n";
      if (showExceptions)
      {
        foreach (string st in listExceptions)
        {
          s += $"===============\r\n{st}\r\n";
        }
      }
      #endregion
      return s;
    }

    /// <summary>
    /// Ends the current batch of measurements. Only batches of two or more are scored: if
    /// FlagGoodAverage is set, every reading must have status OK, or the batch is switched to bad.
    /// Example: with three readings where the second is not OK, FlagBadAverage is set,
    /// FlagGoodAverage is cleared and NumMeasurementsAvgPoor goes up by one. A single reading is
    /// dropped without touching the counters or saving.
    /// </summary>
    internal static void ClearMeasurements()
    {
      if (Measurements.Count >= 2)
      {
        if (GlobalItems.FlagGoodAverage)
        {
          double total = 0;
          foreach (Measurement m in Measurements)
          {
            if (m.Status != MeasurementStatus.OK)
            {
              GlobalItems.FlagBadAverage = true;
              GlobalItems.FlagGoodAverage = false;
              // The scan stops at the first reading that is not OK, because one failure is enough
              // to mark the whole average as bad.
              break;
            }
            else
            {
              total += m.Value;
            }
          }
          if (GlobalItems.FlagGoodAverage)
          {
            GlobalItems.S.NumMeasurementsAvgGood++;
            // A good average adds to NumMeasurementsAvgGood and marks the current mode as
            // completed. CalcSkillLevel reads both of these on the next line.
            GlobalItems.S.ModesCompleted.MarkMode(BravodexMode);
            Measurements[0].IsAngular();
            CalcSkillLevel();
          }
        }
        if (GlobalItems.FlagBadAverage)
        {
          GlobalItems.S.NumMeasurementsAvgPoor++;
        }
        // Settings are saved for every batch of two or more readings, even when neither flag was
        // set.
        S.Save();
      }
      // The list is cleared in every case, including batches too small to score.
      Measurements.Clear();
    }

    /// <summary>
    /// Recomputes S.SkillLevel and S.SkillName from stored progress, then checks for a new distance
    /// achievement. Worked example: 13 tutorials give 25*13/26 = 12.5, all 26 modes give 25, and 90
    /// good averages give 90/3 = 30. The total is 67.5, which ranks as Expert.
    /// </summary>
    internal static void CalcSkillLevel()
    {
      bool flagSkillValChange = false;

      // Note: S.SkillLevel is always between 0 and 100
      // starts at 0 (Novice)
      // First 25 points from number of tutorials completed
      // Next 25 points from number of modes completed
      // Up to 75 points from number of good average measurements

      double val = 0;
      val += 25.0 * S.TutorialsCompleted.Count() / GlobalItems.NumBravodexModes;
      val += 25.0 * S.ModesCompleted.Count() / GlobalItems.NumBravodexModes;
      // This is integer division, so every three good averages add one point. The 75-point cap is
      // reached at 225 good averages.
      int temp = S.NumMeasurementsAvgGood / 3;
      if (temp > 75) temp = 75;
      val += temp;
      // The three parts can add up to 125, which is why the total is clamped here.
      if(val > 100) val = 100;
      // Rank and flags change only when the value moves. A repeat call with the same progress
      // therefore does not raise FlagNewSkillName again.
      if (val != GlobalItems.S.SkillLevel)
      {
        flagSkillValChange = true;
        GlobalItems.S.SkillLevel = val;
        if (val > 99.95) // due to floating point precision we need to be wary
        {
          // val is a local copy. S.SkillLevel already holds the value assigned above, before any
          // rounding.
          val = 100;
          if (S.SkillName != SkillEnum.Master) FlagNewSkillName = true;
          S.SkillName = SkillEnum.Master;
          // Only Expert and Master turn on high-precision units and rating. Lower ranks leave
          // these settings as they are, so they are not withdrawn if the level drops.
          GlobalItems.S.FlagHighPrecisionUnits = true;
          S.FlagRateReviewAllowed = true;
        }
        else if (val >= 60)
        {
          if (S.SkillName != SkillEnum.Expert) FlagNewSkillName = true;
          S.SkillName = SkillEnum.Expert;
          GlobalItems.S.FlagHighPrecisionUnits = true;
          S.FlagRateReviewAllowed = true;
        }
        else if (val >= 30)
        {
          if (S.SkillName != SkillEnum.Journeyman) FlagNewSkillName = true;
          S.SkillName = SkillEnum.Journeyman;
        }
        else if (val >= 15)
        {
          if (S.SkillName != SkillEnum.Apprentice) FlagNewSkillName = true;
          S.SkillName = SkillEnum.Apprentice;
        }
        else // bottom-out is 0
        {
          // Falling back to Novice does not set FlagNewSkillName.
          S.SkillName = SkillEnum.Novice;
        }
      }

      // just check if there's a new achievement regardless of skill value change
      AchievementItem achievement = Achievement.GetAchievement(GlobalItems.S.DistanceMeasuredAvgGood);

      // Comparing against the last announced value means an achievement is flagged only when its
      // value rises above the one already announced.
      if ((achievement != null) && (LastAchievementValue < achievement.Value))
      {
        FlagNewAchievement = true;
        LastAchievementValue = achievement.Value;
      }

      if (flagSkillValChange)
      {
        // Only a change in skill value triggers a save. FlagNewAchievement and
        // LastAchievementValue live in memory only.
        S.Save();
      }
    }

    /// <summary>
    /// Loads the stored settings into S and must run before anything that reads S.
    /// LastAchievementValue is seeded from the stored distance before CalcSkillLevel runs. As a
    /// result, an achievement earned in an earlier session is not flagged again at launch, because
    /// the comparison in CalcSkillLevel finds the values equal.
    /// </summary>
    internal static void ImportSettings()
    {
      S = BravodexSettings.Import();
      // Every import increments the launch count and saves it at once.
      S.LaunchCount++;
      S.Save();
      AchievementItem achievement = Achievement.GetAchievement(S.DistanceMeasuredAvgGood);
      if (achievement != null)
      {
        LastAchievementValue = achievement.Value;
      }
      else
      {
        LastAchievementValue = 0;
      }

      CalcSkillLevel();
      UnitsUpdate();
    }

    /// <summary>
    /// Resolves each stored unit ID to its unit object, and an ID with no match yields null. A null
    /// Unit_Linear makes the final line throw. MetricUnits comes from the linear unit, so an
    /// imperial linear unit sets it to false.
    /// </summary>
    public static void UnitsUpdate()
    {
      Unit_Linear = Units.ListLinearUnits.Find(unit => unit.Id == S.UnitID_Linear);
      Unit_Angle = Units.ListAngleUnits.Find(unit => unit.Id == S.UnitID_Angle);
      Unit_Area = Units.ListAreaUnits.Find(unit => unit.Id == S.UnitID_Area);
      Unit_Volume = Units.FindVolumeWithID(S.UnitID_Volume);
      Unit_Gradient = Units.FindGradientWithID(S.UnitID_Gradient);
      Unit_LinearExport = Units.ListLinearUnits.Find(unit => unit.Id == S.UnitID_LinearExport);
      S.MetricUnits = !Unit_Linear.IsImperial;
    }

    /// <summary>
    /// Applies one of four preset unit sets, numbered 0 to 3. Any other option leaves the linear,
    /// export, angle, area and volume IDs as they were. It still sets the gradient unit and
    /// refreshes the unit objects.
    /// </summary>
    public static void UnitsSetPreferred(int option)
    {
      switch (option)
      {
        case 0:
          S.UnitID_Linear = 1002; // mm
          S.UnitID_LinearExport = 1001; // cm
          S.UnitID_Angle = 101; // deg
          S.UnitID_Area = 1000; // cm2
          S.UnitID_Volume = 1001; // cm3
          break;
        case 1:
          S.UnitID_Linear = 1101; // cm
          S.UnitID_LinearExport = 1002; // mm
          S.UnitID_Angle = 101; // deg
          S.UnitID_Area = 1100; // m2
          S.UnitID_Volume = 1100; // m3
          break;
        case 2:
          S.UnitID_Linear = 5001; // In
          S.UnitID_LinearExport = 3000; // Ft
          S.UnitID_Angle = 101; // deg
          S.UnitID_Area = 3000; // Ft2
          S.UnitID_Volume = 3000; // Ft3
          break;
        case 3:
          S.UnitID_Linear = 5003; // Ft
          S.UnitID_LinearExport = 3100; // Ft
          S.UnitID_Angle = 101; // deg
          S.UnitID_Area = 3100; // Ft2
          S.UnitID_Volume = 3100; // Ft3
          break;
      }
      S.UnitID_Gradient = 100; // ratio
      UnitsUpdate();
    }

    /// <summary>
    /// Each high-precision linear or angle unit is swapped for the unit with its LowerPrecisionId,
    /// and the new ID is written to S. S is not saved here, and Unit_Linear and Unit_Angle must
    /// already be resolved.
    /// </summary>
    public static void UnitsCheckHighPrecisionAllowed()
    {
      // if they're not allowed to use high precision units...downgrade to low precision if necessary
      // could also do this after canceling calibration
      if (!S.FlagHighPrecisionUnits && !S.FlagUseBLE)
      {
        if (Unit_Linear.IsHighPrecision)
        {
          S.UnitID_Linear = Unit_Linear.LowerPrecisionId;
          Unit_Linear = Units.FindLinearWithID(S.UnitID_Linear);
        }
        if (Unit_Angle.IsHighPrecision)
        {
          S.UnitID_Angle = Unit_Angle.LowerPrecisionId;
          Unit_Angle = Units.FindAngleWithID(S.UnitID_Angle);
        }
      }
    }

    /// <summary>
    /// Enforces the rules for the measuring source. Phone use needs calibration, and phone and BLE
    /// cannot both be on. BLE needs a registered user with a positive UserID_DB, a non-empty module
    /// list, a device name, and a module with exactly that name. Breaking any rule turns both
    /// sources off, clears the device name and saves.
    /// </summary>
    public static void CheckValidMeasureUsing()
    {
      bool flagValidSettings = true;

      if (S.FlagUsePhone && !S.FlagCalibrated)
      {
        // Missing calibration only turns the phone off. On its own, that neither marks the
        // settings invalid nor triggers a save.
        S.FlagUsePhone = false;
      }

      if (S.FlagUsePhone && S.FlagUseBLE)
      {
        flagValidSettings = false;
      }

      if (S.FlagUseBLE)
      {
        if (!S.FlagUserRegistered || S.UserID_DB <= 0)
        {
          flagValidSettings = false;
        }
        else if (Bravodexs == null || Bravodexs.Count == 0)
        {
          flagValidSettings = false;
        }
        else if (string.IsNullOrEmpty(S.BleDeviceName))
        {
          flagValidSettings = false;
        }
        else
        {
          // If the lookup throws, the module list and the device name are sent to analytics and
          // the lookup counts as failed.
          try
          {
            if (Bravodexs.Find(item => item.Name.Equals(S.BleDeviceName)) == null)
            {
              flagValidSettings = false;
            }
          }
          catch (Exception e)
          {
            List<string> list = new List<string>();
            list.Add(Bravodexs.GetJsonString() ?? "bravodexs is NULL");
            list.Add(string.IsNullOrEmpty(S.BleDeviceName) ? "BleDeviceName is NULL" : S.BleDeviceName);
            BravodexAnalytics.HandleException(nameof(GlobalItems), nameof(CheckValidMeasureUsing), e, list);
            flagValidSettings = false;
          }
        }
      }
      if (!flagValidSettings)
      {
        S.FlagUseBLE = false;
        S.FlagUsePhone = false;
        S.BleDeviceName = "";
        S.Save();
      }
    }

    /// <summary>
    /// Does nothing when there are no settings or no positive user ID. By default the web calls run
    /// on a started Task, so the caller does not wait. With blocking set to true, they run on the
    /// calling thread instead.
    /// </summary>
    public static void UpdateBravodexFeaturesForUser(bool blocking = false)
    {
      if (S == null) return;
      if (S.UserID_DB <= 0) return;
      // need an update async because when coming from login/measureUsing we may not be registered yet...

      if (!blocking)
      {
        new Task(() => _UpdateBravodexFeaturesForUser()).Start();
      }
      else
      {
        _UpdateBravodexFeaturesForUser();
      }

    }

    /// <summary>
    /// Rebuilds S.UserAllowedFeatures from the user's features. It then appends the features of
    /// each borrowed module that has a positive ModuleID, and saves.
    /// </summary>
    private static void _UpdateBravodexFeaturesForUser()
    {
      try
      {
        PhoneAppWebService.PhoneAppWebService s = new PhoneAppWebService.PhoneAppWebService();
        JObject jObject = s.GetUserFeatures((int)S.UserID_DB);

        // set user features 
        if (jObject != null)
        {
          Log.Debug(nameof(GlobalItems.UpdateBravodexFeaturesForUser), jObject.ToString());
          // The list is cleared only when the user query returned data. If it returned null, the
          // earlier entries stay and module features are still appended below.
          S.UserAllowedFeatures.Clear();
          foreach (JToken res in jObject["result"])
          {
            int module_id = 0;
            try
            {
              // module_id stays 0 when the field is not an integer. A missing field makes ToString
              // throw, and that exception is swallowed here, also leaving 0.
              Int32.TryParse(res["module_id"].ToString(), out module_id);
            }
            catch (Exception) { }
            // If DateTime.Parse cannot read valid_until, the exception jumps to the outer catch.
            // That leaves the list partly rebuilt and S unsaved.
            S.UserAllowedFeatures.Add(
              new BravodexFeature()
              {
                AllowedUntil = DateTime.Parse(res["valid_until"].ToString()),
                ModuleID = module_id,
                FeatureName = (string)res["feature_name"]
              });
          }
        }

        // check for borrowed modules and set those palette items
        List<BravodexModule> l = Bravodexs.FindAll(item => item.Borrowed);
        // Rows from borrowed modules are added without checking for rows already in the list.
        if (l?.Count > 0)
        {
          foreach (BravodexModule item in l)
          {
            if (item.ModuleID > 0)
            {
              jObject = s.GetModuleFeatures(item.ModuleID);
              if (jObject != null)
              {
                foreach (JToken res in jObject["result"])
                {
                  int module_id = 0;
                  try
                  {
                    Int32.TryParse(res["module_id"].ToString(), out module_id);
                  }
                  catch (Exception) { }
                  S.UserAllowedFeatures.Add(
                    new BravodexFeature()
                    {
                      AllowedUntil = DateTime.Parse(res["valid_until"].ToString()),
                      ModuleID = module_id,
                      FeatureName = (string)res["feature_name"]
                    });
                }
              }
            }
          }
        }
        // The save runs only when every web call and parse above has succeeded.
        S.Save();
      } catch (Exception ex)
      { BravodexAnalytics.HandleException(nameof(GlobalItems), "CheckBravodexFeaturesForUser", ex); }
    }

    /// <summary>
    /// Returns true when any stored feature has exactly this name (case-sensitive) and an
    /// AllowedUntil no earlier than the current local time. It always returns false when UserID_DB
    /// is not positive. Example: a feature that expired yesterday fails even if its name matches.
    /// </summary>
    public static bool TestBravodexFeature(string feature)
    {
      bool flagPass = false;
      if (S.UserID_DB > 0)
      {
        foreach (BravodexFeature mf in S.UserAllowedFeatures)
        {
          if (mf.FeatureName.Equals(feature) && (mf.AllowedUntil >= DateTime.Now))
          {
            flagPass = true;
          }
        }
      }
      return flagPass;
    }

    public static bool FlagEditAccount = false;

    internal static bool FlagBackToMeasureUsing = false;
    internal static string NameFilter = "";
    internal static BravodexModes ModeFilter = BravodexModes.Universal;

    internal static ViewModelDrawMeasurement vmDM = null;

    internal static float DimLineFactor = 2f;

    /// <summary>
    /// Store of saved measurements; ToString queries it for the last five entries.
    /// </summary>
    internal static SavedMeasurementsSQLite SMFDB = new SavedMeasurementsSQLite();
  }
}
