using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Util;
using Android.Widget;
using Bravodex.Activities;
using Bravodex.Model;
using Bravodex.Views;
using SyraVel;

namespace Bravodex.Classes
{
    /// <summary>
    /// The app's start-up and the small helpers shared by the screens.
    /// </summary>
    public static class UtilityClass
    {
        public static string MeasureSettingsFileName { get; } = "BravodexSettings.txt";
        public static string MeasureDataFileName { get; } = "BravodexData.txt";
        public static string MeasureCalFileName { get; } = "BravodexCal.txt";
        /// <summary>
        /// Subfolder of the bravodex folder that holds exported drawings and CAD files.
        /// </summary>
        public static string ExportPath { get; } = "export";

        /// <summary>
        /// Exports older than this are removed by RemoveOldExportFiles.
        /// </summary>
        private const int ExportKeepDays = 7;

        /// <summary>
        /// Valid characters of a generated module password; look-alikes (0/O, 1/l/I) are left out.
        /// </summary>
        private const string PasswordChars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789";

        /// <summary>
        /// Title string and menu icon of each mode on the main menu.
        /// </summary>
        private static readonly Dictionary<BravodexModes, (int Title, int Icon)> ModeResources = new Dictionary<BravodexModes, (int Title, int Icon)>
        {
            { BravodexModes.Ruler, (Resource.String.mi_Ruler, Resource.Drawable.iconRuler50) },
            { BravodexModes.RulerTape, (Resource.String.mi_RulerTape, Resource.Drawable.iconRulerTape50) },
            { BravodexModes.Caliper, (Resource.String.mi_Caliper, Resource.Drawable.iconCaliper50) },
            { BravodexModes.MeasuringWheel, (Resource.String.mi_Wheel, Resource.Drawable.iconWheel50) },
            { BravodexModes.Level, (Resource.String.mi_Level, Resource.Drawable.iconLevel50) },
            { BravodexModes.DigitalLevel, (Resource.String.mi_DigitalLevel, Resource.Drawable.iconDigitalLevel50) },
            { BravodexModes.RightAngle, (Resource.String.mi_RightAngle, Resource.Drawable.iconSquare50) },
            { BravodexModes.LaserLevel, (Resource.String.mi_Laser, Resource.Drawable.iconLaserLevel50) },
            { BravodexModes.LineMeasure, (Resource.String.mi_LineMeasure, Resource.Drawable.iconLineMeasure50) },
            { BravodexModes.CrossSection, (Resource.String.mi_CrossSection, Resource.Drawable.iconCrossSection50) },
            { BravodexModes.MapMeasure, (Resource.String.mi_MapMeasure, Resource.Drawable.iconMap50) },
            { BravodexModes.SurfaceArea, (Resource.String.mi_SurfaceArea, Resource.Drawable.iconSurfaceArea50) },
            { BravodexModes.ThreadGauge, (Resource.String.mi_ThreadGauge, Resource.Drawable.iconThreadGuage50) },
            { BravodexModes.GradientDegrees, (Resource.String.mi_GradientDegrees, Resource.Drawable.iconGradientDegrees50) },
            { BravodexModes.GradientDegreesPerMeter, (Resource.String.mi_GradientDegPM, Resource.Drawable.iconGradientDegreesPM50) },
            { BravodexModes.Protractor, (Resource.String.mi_Protractor, Resource.Drawable.iconProtractor50) },
            { BravodexModes.OpenAngle, (Resource.String.mi_OpenAngle, Resource.Drawable.iconAngle50) },
            { BravodexModes.OpenAngle3D, (Resource.String.mi_OpenAngle3D, Resource.Drawable.iconOpenAngle50) },
            { BravodexModes.Protractor3D, (Resource.String.mi_Protractor3D, Resource.Drawable.iconProtractor350) },
            { BravodexModes.AerialPhotography, (Resource.String.mi_AerialPhotography, Resource.Drawable.iconAerialPhotography50) },
            { BravodexModes.Pond, (Resource.String.mi_Pond, Resource.Drawable.iconPond50) },
            { BravodexModes.IrregularArea, (Resource.String.mi_IrregularArea, Resource.Drawable.iconIrregularArea50) },
            { BravodexModes.Height, (Resource.String.mi_Height, Resource.Drawable.iconHeight50) },
            { BravodexModes.DataExchange, (Resource.String.mi_DataExport, Resource.Drawable.iconDataExchange50) },
            { BravodexModes.SendFeedback, (Resource.String.mi_Feedback, Resource.Drawable.iconFeedback50) },
        };

        #region Start-up
        /// <summary>
        /// Full start: prepares the shared state and goes on to the first screen. Screens call it
        /// when GlobalItems.S is gone (the process was restarted under them); the calling screen
        /// is finished.
        /// </summary>
        public static void StartupPrep(Activity activity)
        {
            StartupPrepStage1(activity, true);
        }

        /// <summary>
        /// Stage 1 loads what the screens need at once: device info and sounds (before the
        /// settings, whose defaults read the phone's case size), the exception list, the unit
        /// lists and the settings. With flagStartApp it runs stage 2 and goes on to the first
        /// screen; without it the caller runs stage 2 itself.
        /// </summary>
        public static void StartupPrepStage1(Activity activity, bool flagStartApp)
        {
            GlobalItems.DI = new DeviceInfo();
            GlobalItems.SFX = new BravodexSFX();
            GlobalItems.PrepExceptionsList();
            Units.Setup();
            GlobalItems.ImportSettings();

            if (flagStartApp)
            {
                StartupPrepStage2(activity, true, null);
            }
        }

        /// <summary>
        /// Stage 2 needs no views, so it may run off the UI thread: the saved modules, fonts, logo
        /// animation and analytics. With flagStartApp the main screen is started (it sends a
        /// first-time user on to the welcome screen) and the calling screen finished; then
        /// callback runs.
        /// </summary>
        public static void StartupPrepStage2(Activity activity, bool flagStartApp, Action callback)
        {
            GlobalItems.Bravodexs.Import();
            GlobalItems.PrepFonts(activity);
            GlobalItems.PrepLogoAnimation(activity);
            BravodexAnalytics.InitialiseAnalytics(Application.Context);

            if (flagStartApp)
            {
                activity.RunOnUiThread(() =>
                {
                    Intent intent = new Intent(activity, typeof(MainActivity));
                    intent.AddFlags(ActivityFlags.ClearTop);
                    activity.StartActivity(intent);
                    activity.Finish();
                });
            }

            callback?.Invoke();
        }

        /// <summary>
        /// Screen size in dp, the short side as width and the long side as height, whatever the
        /// current rotation.
        /// </summary>
        public static void PrepStandardSizes(DisplayMetrics metrics)
        {
            GlobalItems.WidthDP = (int)(Math.Min(metrics.WidthPixels, metrics.HeightPixels) / metrics.Density);
            GlobalItems.HeightDP = (int)(Math.Max(metrics.WidthPixels, metrics.HeightPixels) / metrics.Density);
            GlobalItems.FlagPrepStandardSizes = false;
        }
        #endregion

        #region Screens
        public static int ConvertDpToPixels(float dp, float density)
        {
            return (int)(dp * density + 0.5f);
        }

        public static int ConvertPixelsToDp(float pixels, DisplayMetrics metrics)
        {
            return (int)(pixels / metrics.Density);
        }

        /// <summary>
        /// Button text with an arrow on the side it points to: "&lt; Back" or "Next &gt;".
        /// </summary>
        public static string GetArrowButtonText(string text, bool left)
        {
            return left ? "< " + text : text + " >";
        }

        /// <summary>
        /// Titles the screen's action bar; showBack adds the up arrow, which the screens handle
        /// as Android.Resource.Id.Home.
        /// </summary>
        public static void AddNavBar(AppCompatActivity activity, string title, bool showBack)
        {
            activity.SupportActionBar.Title = title;
            activity.SupportActionBar.SetDisplayHomeAsUpEnabled(showBack);
        }

        /// <summary>
        /// The mode's name as the main menu shows it; a mode without a menu tile keeps its enum
        /// name.
        /// </summary>
        public static string GetLocalizedMode(BravodexModes mode)
        {
            if (ModeResources.TryGetValue(mode, out var res))
            {
                return Application.Context.GetString(res.Title);
            }
            return mode.ToString();
        }

        /// <summary>
        /// The mode's menu icon, shown on the button back to the menu; the plain back icon for a
        /// mode without a menu tile.
        /// </summary>
        public static int GetModeBackIconId(BravodexModes mode)
        {
            if (ModeResources.TryGetValue(mode, out var res))
            {
                return res.Icon;
            }
            return Resource.Drawable.icon_back;
        }

        /// <summary>
        /// Opens the mode's screen in tutorial mode (the drawing screen for the drawing modes, as
        /// ModeMenuItem does); the screen ends the tutorial run. A mode screen already open is
        /// replaced. flagFromMenu tells that the tutorial was started from the mode's menu tile
        /// rather than asked for.
        /// </summary>
        public static void StartTutorial(Context context, BravodexModes mode, bool flagFromMenu)
        {
            GlobalItems.BravodexMode = mode;
            GlobalItems.AllowPhone = ModeMenuItem.AllowPhone(mode);
            GlobalItems.FlagTutorialMode = true;
            GlobalItems.FlagTutUserTurnPopup = false;
            GlobalItems.FlagStartTutorial = flagFromMenu;
            GlobalItems.TutMon.StartTutorial();

            Type screen = (mode == BravodexModes.inclineTwo || mode == BravodexModes.inclineFour || mode == BravodexModes.measureContour)
                ? typeof(ActivityDrawMeasurement)
                : typeof(UniversalBravodexActivity);
            Intent intent = new Intent(context, screen);
            intent.AddFlags(ActivityFlags.ClearTop);
            context.StartActivity(intent);
        }
        #endregion

        #region Text
        public static bool IsValidEmail(string email)
        {
            return email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s.]+$");
        }

        public static string GeneratePassword(int length)
        {
            char[] password = new char[length];
            for (int i = 0; i < length; i++)
            {
                password[i] = PasswordChars[RandomNumberGenerator.GetInt32(PasswordChars.Length)];
            }
            return new string(password);
        }

        /// <summary>
        /// The items separated by ", ".
        /// </summary>
        public static string GetListString<T>(List<T> list)
        {
            return string.Join(", ", list);
        }

        /// <summary>
        /// Drops the characters a file name may not hold (path separators, : * ? " &lt; &gt; |
        /// and control characters); the result may be empty.
        /// </summary>
        public static string RemoveIllegalsInFilename(string name)
        {
            return Regex.Replace(name, "[\\\\/:*?\"<>|\\x00-\\x1f]", "");
        }
        #endregion

        #region Geometry
        public static double DistancePointToPoint(double[] p1, double[] p2)
        {
            double sum = 0;
            for (int i = 0; i < Math.Min(p1.Length, p2.Length); i++)
            {
                sum += (p1[i] - p2[i]) * (p1[i] - p2[i]);
            }
            return Math.Sqrt(sum);
        }

        /// <summary>
        /// A copy of the points with every coordinate rounded to the given decimals.
        /// </summary>
        public static List<double[]> Round(List<double[]> points, int decimals)
        {
            List<double[]> retVal = new List<double[]>();
            foreach (double[] p in points)
            {
                retVal.Add(Array.ConvertAll(p, v => Math.Round(v, decimals)));
            }
            return retVal;
        }

        /// <summary>
        /// Index of the point nearest to pt (x, y) if it lies within threshold, else -1.
        /// </summary>
        public static int MinDistance2D(List<double[]> points, double[] pt, double threshold)
        {
            int retVal = -1;
            double min = threshold;
            for (int i = 0; i < points.Count; i++)
            {
                double d = Math.Sqrt((points[i][0] - pt[0]) * (points[i][0] - pt[0]) + (points[i][1] - pt[1]) * (points[i][1] - pt[1]));
                if (d <= min)
                {
                    min = d;
                    retVal = i;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Index of the side nearest to pt if it lies within threshold, else -1. Side i runs from
        /// point i-1 to point i; side 0 is the closing side from the last point to the first.
        /// </summary>
        public static int MinDistance2DLines(List<double[]> points, double[] pt, double threshold)
        {
            int retVal = -1;
            double min = threshold;
            for (int i = 0; i < points.Count && points.Count > 1; i++)
            {
                double[] a = points[(i == 0) ? points.Count - 1 : i - 1];
                double[] b = points[i];
                double d = DistancePointToSegment2D(pt, a, b);
                if (d <= min)
                {
                    min = d;
                    retVal = i;
                }
            }
            return retVal;
        }

        private static double DistancePointToSegment2D(double[] p, double[] a, double[] b)
        {
            double dx = b[0] - a[0];
            double dy = b[1] - a[1];
            double len2 = dx * dx + dy * dy;
            // The foot of the perpendicular, held to the segment's ends.
            double t = (len2 > 0) ? Math.Clamp(((p[0] - a[0]) * dx + (p[1] - a[1]) * dy) / len2, 0, 1) : 0;
            double x = a[0] + t * dx - p[0];
            double y = a[1] + t * dy - p[1];
            return Math.Sqrt(x * x + y * y);
        }

        /// <summary>
        /// The first point of interest of that type at that step, or null.
        /// </summary>
        public static PointOfInterest Find(List<PointOfInterest> list, PoIType type, int step)
        {
            return list.Find(poi => poi.Type == type && poi.StepNumber == step);
        }
        #endregion

        #region Files
        private static string DataFolder => Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "bravodex");

        /// <summary>
        /// Writes text to the bravodex folder on external storage. While it writes, the support
        /// mail waits (GlobalItems.FlagDebugSettingsFileReady).
        /// </summary>
        public static void SaveData(string text, string fileName, Context context)
        {
            GlobalItems.FlagDebugSettingsFileReady = false;
            try
            {
                Directory.CreateDirectory(DataFolder);
                File.WriteAllText(Path.Combine(DataFolder, fileName), text);
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException(nameof(UtilityClass), nameof(SaveData), ex);
            }
            finally
            {
                GlobalItems.FlagDebugSettingsFileReady = true;
            }
        }

        /// <summary>
        /// Writes the engine's debug data to the bravodex folder on a background task and lets the
        /// engine go. Skipped when the user keeps no support data. While it writes, the support
        /// mail waits (GlobalItems.FlagDebugDataFileReady).
        /// </summary>
        public static void SaveDataAndDispose(BravodexEngine engine, string fileName, Context context)
        {
            if (engine == null || !GlobalItems.S.FlagKeepDebugData)
            {
                return;
            }
            GlobalItems.FlagDebugDataFileReady = false;
            new System.Threading.Tasks.Task(() =>
            {
                try
                {
                    Directory.CreateDirectory(DataFolder);
                    File.WriteAllText(Path.Combine(DataFolder, fileName), engine.GetDebugData());
                }
                catch (Exception ex)
                {
                    BravodexAnalytics.HandleException(nameof(UtilityClass), nameof(SaveDataAndDispose), ex);
                }
                finally
                {
                    GlobalItems.FlagDebugDataFileReady = true;
                }
            }).Start();
        }

        /// <summary>
        /// Deletes exports older than ExportKeepDays, so a recent one can still be attached to a
        /// support mail.
        /// </summary>
        public static void RemoveOldExportFiles()
        {
            try
            {
                string folder = Path.Combine(DataFolder, ExportPath);
                if (!Directory.Exists(folder))
                {
                    return;
                }
                foreach (string file in Directory.GetFiles(folder))
                {
                    if (File.GetLastWriteTime(file) < DateTime.Now.AddDays(-ExportKeepDays))
                    {
                        File.Delete(file);
                    }
                }
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException(nameof(UtilityClass), nameof(RemoveOldExportFiles), ex);
            }
        }
        #endregion

        #region Shares
        public static void ShareCAD(AppCompatActivity activity, string path, string header)
        {
            string type = path.EndsWith(".CSV", StringComparison.OrdinalIgnoreCase) ? "text/csv" : "application/dxf";
            ShareFile(activity, path, header, type, "CAD");
        }

        public static void SharePNG(Activity activity, string path, string title)
        {
            ShareFile(activity, path, title, "image/png", "PNG");
        }

        public static void SharePDF(Activity activity, string path, string title)
        {
            ShareFile(activity, path, title, "application/pdf", "PDF");
        }

        /// <summary>
        /// Offers the file to other apps through the app's FileProvider, as the support mail
        /// does. With the 3D output mode "save file only" the file stays where it was written and
        /// its path is shown instead.
        /// </summary>
        private static void ShareFile(Activity activity, string path, string subject, string type, string how)
        {
            if (GlobalItems.S.M3DOutputMode == BravodexLib.MyApp.SAVE_FILE_ONLY)
            {
                Toast.MakeText(activity, path, ToastLength.Long).Show();
                return;
            }

            Java.IO.File file = new Java.IO.File(path);
            file.SetReadable(true, true);
            var fileUri = Android.Support.V4.Content.FileProvider.GetUriForFile(activity, activity.PackageName + ".fileprovider", file);

            Intent intent = new Intent(Intent.ActionSendMultiple);
            intent.SetType(type);
            intent.PutExtra(Intent.ExtraSubject, subject);
            intent.PutParcelableArrayListExtra(Intent.ExtraStream, new List<IParcelable> { fileUri });
            intent.SetFlags(ActivityFlags.GrantReadUriPermission);

            BravodexAnalytics.TrackShare(how, 1);
            activity.StartActivity(Intent.CreateChooser(intent, subject));
        }
        #endregion
    }
}
