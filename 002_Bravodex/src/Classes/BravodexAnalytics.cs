/*
 * Sends app usage events to two analytics back ends: the Facebook app-events logger, which takes
 * Bundle parameters, and App Center Analytics, which takes string dictionaries. Each tracking
 * method builds its payload from shared GlobalItems state (settings object S, device info DI,
 * country code, current location, connected device list) and formats numbers with the invariant
 * culture. InitialiseAnalytics must run first so the static logger exists. In each method the
 * Facebook and App Center sends sit in separate try blocks, so a failure in one still lets the
 * other go out. Caught errors go to HandleException, which keeps a rolling list of the latest
 * error reports and raises the exception counters that Identify later reports.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using static System.Math;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Hardware;
using Xamarin.Facebook.AppEvents;
using Microsoft.AppCenter.Analytics;
using Java.Util;
using Bravodex.Model;

namespace Bravodex.Classes
{
    /// <summary>
    /// Stateless apart from two static fields; every method reads the shared GlobalItems state at
    /// the moment it is called, so event values reflect settings and counters as they stand then.
    /// </summary>
    public static class BravodexAnalytics
    {
        private static Context _context = null;
        /// <summary>
        /// Stays null until InitialiseAnalytics succeeds. While it is null, every Facebook LogEvent
        /// call throws NullReferenceException. The surrounding catch records that error and adds
        /// one to ExceptionFacebookCount, so Facebook events are silently dropped but still
        /// counted.
        /// </summary>
        private static AppEventsLogger _fbEventLogger = null;

        /// <summary>
        /// Must be called before any tracking method. The context is stored and also used to create
        /// the Facebook logger. Calling it again replaces both fields.
        /// </summary>
        public static void InitialiseAnalytics(Context context)
        {
            _context = context;
            try
            {
                _fbEventLogger = Xamarin.Facebook.AppEvents.AppEventsLogger.NewLogger(context);
            }
            catch (Exception e)
            {
                // HandleException already adds one to ExceptionCount. The next line also counts
                // the failure as Facebook-specific, so one failed logger creation raises both
                // counters.
                HandleException("BravodexAnalytics", "InitialiseAnalytics", e);
                GlobalItems.S.ExceptionFacebookCount += 1;
            }
        }

        //*****************************************************
        // Facebook events analytics
        //*****************************************************
        /// <summary>
        /// Identifies again with the country already found.
        /// </summary>
        public static void Identify()
        {
            // Reuses the country code stored by an earlier Identify call. If none was stored, the
            // overload below falls back to the phone locale.
            Identify(GlobalItems.CountryCode);
        }

        /// <summary>
        /// Sends an "Identify" event to both back ends, describing the user, phone, app version,
        /// location, install age and exception counters. It also stores the resolved country code
        /// globally so later events (calibration, tutorial, feeling) report the same country.
        /// </summary>
        public static void Identify(string countryCode)
        {
            // Location fields stay 0 when no location is known or reading it fails, so the payload
            // always has numeric latitude, longitude and altitude.
            double lat = 0, lon = 0, alt = 0;
            try
            {
                if (string.IsNullOrEmpty(countryCode))
                {
                    // A null or empty argument falls back to the country of the phone's default
                    // Locale, which can itself be empty.
                    countryCode = Locale.Default.Country;
                }
                // The global code is stored before the "??" fallback below. That placeholder
                // therefore only appears in this event's payload, and the global value can remain
                // empty.
                GlobalItems.CountryCode = countryCode;
                if (GlobalItems.CurrentLocation != null)
                {
                    lat = GlobalItems.CurrentLocation.Latitude;
                    lon = GlobalItems.CurrentLocation.Longitude;
                    alt = GlobalItems.CurrentLocation.Altitude;
                }
            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "Identify", e);
            }
            // Runs outside the first try, so the placeholder is applied even if reading the locale
            // or location threw.
            if (string.IsNullOrEmpty(countryCode))
            {
                countryCode = "??";
            }
            try
            {
                Bundle parameters = new Bundle();
                parameters.PutString("Country", countryCode);
                parameters.PutString("Locale", Locale.Default.ToString());
                parameters.PutString("PhoneLanguage", Locale.Default.Language);
                parameters.PutString("PhoneModel", GlobalItems.DI.Name);
                // Facebook gets the UserID string, while the App Center payload below sends
                // UserID_DB instead; the two back ends identify the user by different fields.
                parameters.PutString("UserID", GlobalItems.S.UserID);
                parameters.PutString("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                // Looks up the installed package's VersionName at send time rather than caching
                // it; every tracking method in this class repeats this lookup.
                parameters.PutString("AppVersion", Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName);
                // "F5" keeps five decimals and the invariant culture forces a '.' separator
                // whatever the phone locale, e.g. 51.5 becomes "51.50000".
                parameters.PutString("Latitude", lat.ToString("F5", CultureInfo.InvariantCulture));
                parameters.PutString("Longitude", lon.ToString("F5", CultureInfo.InvariantCulture));
                // Altitude is reported with one decimal, e.g. 12.345 becomes "12.3".
                parameters.PutString("Altitude", alt.ToString("F1", CultureInfo.InvariantCulture));
                parameters.PutString("DaysSinceInstall", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                // These three counters come from HandleException and the per-back-end catch
                // blocks, so each Identify reports how many errors occurred up to this call.
                parameters.PutString("ExceptTot", GlobalItems.S.ExceptionCount.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("ExceptFB", GlobalItems.S.ExceptionFacebookCount.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("ExceptSeg", GlobalItems.S.ExceptionSegmentCount.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("LaunchCount", GlobalItems.S.LaunchCount.ToString(CultureInfo.InvariantCulture));
                _fbEventLogger.LogEvent("Identify", parameters);

            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "Identify", e);
                // The null check keeps this catch block from throwing again when the settings
                // object is missing, which would otherwise escape Identify.
                if (GlobalItems.S != null)
                {
                    GlobalItems.S.ExceptionFacebookCount += 1;
                }
            }

            //*****************************************************
            // Microsoft Appcenter analytics
            //*****************************************************
            try
            {
                // Carries the same keys as the Facebook bundle above. It is built in its own try
                // block so an App Center failure does not affect the Facebook event, and vice
                // versa.
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add("Country", countryCode);
                properties.Add("Locale", Locale.Default.ToString());
                properties.Add("PhoneLanguage", Locale.Default.Language);
                properties.Add("PhoneModel", GlobalItems.DI.Name);
                properties.Add("UserID", GlobalItems.S.UserID_DB.ToString());
                properties.Add("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                properties.Add("AppVersion", Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName);
                properties.Add("Latitude", lat.ToString("F5", CultureInfo.InvariantCulture));
                properties.Add("Longitude", lon.ToString("F5", CultureInfo.InvariantCulture));
                properties.Add("Altitude", alt.ToString("F1", CultureInfo.InvariantCulture));
                properties.Add("DaysSinceInstall", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                properties.Add("ExceptTot", GlobalItems.S.ExceptionCount.ToString(CultureInfo.InvariantCulture));
                properties.Add("ExceptFB", GlobalItems.S.ExceptionFacebookCount.ToString(CultureInfo.InvariantCulture));
                properties.Add("ExceptSeg", GlobalItems.S.ExceptionSegmentCount.ToString(CultureInfo.InvariantCulture));
                properties.Add("LaunchCount", GlobalItems.S.LaunchCount.ToString(CultureInfo.InvariantCulture));
                Analytics.TrackEvent("Identify", properties);
            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "Identify", e);
            }
        }

        /// <summary>
        /// Reports one finished measurement to both back ends. On the Facebook side it also emits
        /// milestone events whenever the good or poor measurement count reaches a new multiple of
        /// ten. The counts are read from settings here, not incremented, so callers must update
        /// them before calling.
        /// </summary>
        public static void TrackMeasurement(Measurement measurement)
        {
            try
            {
                Bundle eventMeasurement = new Bundle();

                // Facebook receives the mode as the integer from SensorHandler.Mode2Int, whereas
                // App Center below receives the enum's ToString name.
                eventMeasurement.PutString("Mode", SensorHandler.Mode2Int(measurement.Mode).ToString(CultureInfo.InvariantCulture));
                eventMeasurement.PutString("Using", GlobalItems.S.FlagUseBLE ? "BravodexONE" : "Phone");
                eventMeasurement.PutString("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                eventMeasurement.PutString("UnitLinear", GlobalItems.S.UnitID_Linear.ToString(CultureInfo.InvariantCulture));
                eventMeasurement.PutString("UnitAngle", GlobalItems.S.UnitID_Angle.ToString(CultureInfo.InvariantCulture));
                eventMeasurement.PutString("UnitArea", GlobalItems.S.UnitID_Area.ToString(CultureInfo.InvariantCulture));
                eventMeasurement.PutString("UnitVolume", GlobalItems.S.UnitID_Volume.ToString(CultureInfo.InvariantCulture));
                eventMeasurement.PutString("UnitGradient", GlobalItems.S.UnitID_Gradient.ToString(CultureInfo.InvariantCulture));
                // Inverted so the flag reads true when the measurement failed its IsGood check.
                eventMeasurement.PutString("WarningFlag", (!measurement.IsGood()).ToString(CultureInfo.InvariantCulture));
                eventMeasurement.PutString("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                eventMeasurement.PutString("TotalDistance", GlobalItems.S.DistanceMeasuredAvgGood.ToString(CultureInfo.InvariantCulture));
                eventMeasurement.PutString("AutoFinishEn", false.ToString(CultureInfo.InvariantCulture));
                eventMeasurement.PutString("ManualFinish", measurement.FlagManualFinish.ToString(CultureInfo.InvariantCulture));
                eventMeasurement.PutString("AutoFinishDur", 2.0.ToString(CultureInfo.InvariantCulture));
                // The measurement value goes out as the event's valueToSum. Angular readings are
                // zeroed so degrees are not summed together with linear values.
                double val = measurement.Value;
                if (measurement.IsAngular())
                {
                    val = 0;
                }
                // If this call throws (for example with a null logger), the milestone checks below
                // in the same try block are skipped for this measurement.
                _fbEventLogger.LogEvent("Measurement", val, eventMeasurement);

                // Milestone rule: send only when the count is a multiple of ten and larger than
                // the last count reported. Example: good count 30, reported 20 sends "G-30" and
                // stores 30; a later call with the count still 30 sends nothing, and 31 fails the
                // modulo test.
                if (GlobalItems.S.NumMeasurementsGood % 10 == 0)
                {
                    // A count of 0 passes the modulo test, but this comparison stops it as long as
                    // the reported value is not negative. The check also prevents repeats when
                    // only the poor count changed.
                    if (GlobalItems.S.NumMeasurementsGood > GlobalItems.S.NumMeasurementsGoodReported)
                    {
                        eventMeasurement = new Bundle();
                        // All four milestone kinds share the event name "fb_mobile_level_achieved"
                        // and are told apart only by this Level prefix: G-, B-, GA- or BA-.
                        string level = "G-" + GlobalItems.S.NumMeasurementsGood.ToString(CultureInfo.InvariantCulture);
                        eventMeasurement.PutString("Level", level);
                        eventMeasurement.PutString("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                        eventMeasurement.PutString("AppVersion", Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName);
                        eventMeasurement.PutString("DaysSinceInstall", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                        eventMeasurement.PutString("Using", GlobalItems.S.FlagUseBLE ? "BravodexONE" : "Phone");
                        eventMeasurement.PutString("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                        _fbEventLogger.LogEvent("fb_mobile_level_achieved", eventMeasurement);
                        // The reported count is updated and saved right after sending, so the same
                        // milestone is not sent twice by a later call.
                        GlobalItems.S.NumMeasurementsGoodReported = GlobalItems.S.NumMeasurementsGood;
                        GlobalItems.S.Save();
                    }
                }
                // Same milestone rule as above, applied to the poor-measurement counters with the
                // "B-" prefix.
                if (GlobalItems.S.NumMeasurementsPoor % 10 == 0)
                {
                    if (GlobalItems.S.NumMeasurementsPoor > GlobalItems.S.NumMeasurementsPoorReported)
                    {
                        eventMeasurement = new Bundle();
                        string level = "B-" + GlobalItems.S.NumMeasurementsPoor.ToString(CultureInfo.InvariantCulture);
                        eventMeasurement.PutString("Level", level);
                        eventMeasurement.PutString("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                        eventMeasurement.PutString("AppVersion", Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName);
                        eventMeasurement.PutString("DaysSinceInstall", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                        eventMeasurement.PutString("Using", GlobalItems.S.FlagUseBLE ? "BravodexONE" : "Phone");
                        eventMeasurement.PutString("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                        _fbEventLogger.LogEvent("fb_mobile_level_achieved", eventMeasurement);
                        GlobalItems.S.NumMeasurementsPoorReported = GlobalItems.S.NumMeasurementsPoor;
                        GlobalItems.S.Save();
                    }
                }
            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "TrackMeasurement", e);
                // Runs only after HandleException has returned. Any error inside HandleException
                // is swallowed there, so this increment still happens.
                GlobalItems.S.ExceptionFacebookCount += 1;
            }

            try
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                // The enum name, unlike the integer sent to Facebook above.
                properties.Add("Mode", measurement.Mode.ToString());
                properties.Add("Using", GlobalItems.S.FlagUseBLE ? "BravodexONE" : "Phone");
                properties.Add("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                properties.Add("UnitLinear", GlobalItems.S.UnitID_Linear.ToString(CultureInfo.InvariantCulture));
                properties.Add("UnitAngle", GlobalItems.S.UnitID_Angle.ToString(CultureInfo.InvariantCulture));
                properties.Add("UnitArea", GlobalItems.S.UnitID_Area.ToString(CultureInfo.InvariantCulture));
                properties.Add("UnitVolume", GlobalItems.S.UnitID_Volume.ToString(CultureInfo.InvariantCulture));
                properties.Add("UnitGradient", GlobalItems.S.UnitID_Gradient.ToString(CultureInfo.InvariantCulture));
                properties.Add("WarningFlag", (!measurement.IsGood()).ToString(CultureInfo.InvariantCulture));
                properties.Add("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                properties.Add("TotalDistance", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                properties.Add("AutoFinishEn", GlobalItems.S.FlagAutoFinish.ToString(CultureInfo.InvariantCulture));
                properties.Add("ManualFinish", measurement.FlagManualFinish.ToString(CultureInfo.InvariantCulture));
                properties.Add("AutoFinishDur", 2.0.ToString(CultureInfo.InvariantCulture));
                // App Center gets no valueToSum and no milestone events; only the Facebook branch
                // sends those.
                Analytics.TrackEvent("Measurement", properties);
            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "Measurement", e);
            }
        }

        /// <summary>
        /// Facebook-only milestone check for the averaged good-measurement count, using the same
        /// multiple-of-ten and above-reported rule as TrackMeasurement, with the "GA-" prefix.
        /// Callers update NumMeasurementsAvgGood first.
        /// </summary>
        public static void TrackGoodAvgLevelAchieved()
        {
            try
            {
                if (GlobalItems.S.NumMeasurementsAvgGood % 10 == 0)
                {
                    if (GlobalItems.S.NumMeasurementsAvgGood > GlobalItems.S.NumMeasurementsAvgGoodReported)
                    {
                        Bundle eventMeasurement = new Bundle();
                        string level = "GA-" + GlobalItems.S.NumMeasurementsAvgGood.ToString(CultureInfo.InvariantCulture);
                        eventMeasurement.PutString("Level", level);
                        eventMeasurement.PutString("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                        eventMeasurement.PutString("AppVersion", Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName);
                        eventMeasurement.PutString("DaysSinceInstall", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                        eventMeasurement.PutString("Using", GlobalItems.S.FlagUseBLE ? "BravodexONE" : "Phone");
                        eventMeasurement.PutString("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                        _fbEventLogger.LogEvent("fb_mobile_level_achieved", eventMeasurement);
                        // Stored and saved immediately so repeated calls at the same count, e.g.
                        // 40 and 40, send the "GA-40" milestone once.
                        GlobalItems.S.NumMeasurementsAvgGoodReported = GlobalItems.S.NumMeasurementsAvgGood;
                        GlobalItems.S.Save();
                    }
                }

            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "TrackGoodAvgLevelAchieved", e);
                GlobalItems.S.ExceptionFacebookCount += 1;
            }
        }

        /// <summary>
        /// Mirror of TrackGoodAvgLevelAchieved for the averaged poor count, with the "BA-" prefix
        /// and NumMeasurementsAvgPoorReported as the guard.
        /// </summary>
        public static void TrackBadAvgLevelAchieved()
        {
            try
            {
                if (GlobalItems.S.NumMeasurementsAvgPoor % 10 == 0)
                {
                    if (GlobalItems.S.NumMeasurementsAvgPoor > GlobalItems.S.NumMeasurementsAvgPoorReported)
                    {
                        Bundle eventMeasurement = new Bundle();
                        string level = "BA-" + GlobalItems.S.NumMeasurementsAvgPoor.ToString(CultureInfo.InvariantCulture);
                        eventMeasurement.PutString("Level", level);
                        eventMeasurement.PutString("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                        eventMeasurement.PutString("AppVersion", Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName);
                        eventMeasurement.PutString("DaysSinceInstall", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                        eventMeasurement.PutString("Using", GlobalItems.S.FlagUseBLE ? "BravodexONE" : "Phone");
                        eventMeasurement.PutString("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                        _fbEventLogger.LogEvent("fb_mobile_level_achieved", eventMeasurement);
                        GlobalItems.S.NumMeasurementsAvgPoorReported = GlobalItems.S.NumMeasurementsAvgPoor;
                        GlobalItems.S.Save();
                    }
                }

            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "TrackGoodAvgLevelAchieved", e);
                GlobalItems.S.ExceptionFacebookCount += 1;
            }
        }

        /// <summary>
        /// Sends a "Calibrated" event to App Center only. It includes the calibration flag, the
        /// phone and user identity, the location and the two standard deviations passed in.
        /// </summary>
        public static void TrackCalibrated(double sdAcc, double sdGyr)
        {
            double lat = 0, lon = 0, alt = 0;
            try
            {
                // As in Identify, coordinates stay 0 when there is no current location, so the
                // formatted fields are never empty.
                if (GlobalItems.CurrentLocation != null)
                {
                    lat = GlobalItems.CurrentLocation.Latitude;
                    lon = GlobalItems.CurrentLocation.Longitude;
                    alt = GlobalItems.CurrentLocation.Altitude;
                }
            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "Calibrated", e);
            }

            try
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add("Calibrated", GlobalItems.S.FlagCalibrated.ToString(CultureInfo.InvariantCulture));
                properties.Add("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                properties.Add("TotalDistance", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                // Uses the country last stored by Identify; if Identify has not run yet this is
                // whatever GlobalItems holds.
                properties.Add("Country", GlobalItems.CountryCode);
                properties.Add("Locale", Locale.Default.ToString());
                properties.Add("PhoneLanguage", Locale.Default.Language);
                properties.Add("PhoneModel", GlobalItems.DI.Name);
                properties.Add("UserID", GlobalItems.S.UserID_DB.ToString());
                properties.Add("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                properties.Add("AppVersion", Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName);
                properties.Add("Latitude", lat.ToString("F5", CultureInfo.InvariantCulture));
                properties.Add("Longitude", lon.ToString("F5", CultureInfo.InvariantCulture));
                properties.Add("Altitude", alt.ToString("F1", CultureInfo.InvariantCulture));
                // Five decimals, e.g. 0.0123456 becomes "0.01235"; these two fields use the
                // phone's current culture for formatting.
                properties.Add("sdA", sdAcc.ToString("F5"));
                properties.Add("sdG", sdGyr.ToString("F5"));
                Analytics.TrackEvent("Calibrated", properties);
            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "Calibrated", e);
            }
        }

        /// <summary>
        /// Reports tutorial monitoring data: time spent and back-tap count to Facebook, plus mode
        /// and identity context to App Center.
        /// </summary>
        public static void SendTutMon(Model.TutMonitorInfo tm, SyraVel.BravodexModes mode)
        {
            string user = GlobalItems.S.UserID;
            try
            {
                Bundle parameters = new Bundle();
                parameters.PutString("Mode", SensorHandler.Mode2Int(mode).ToString(CultureInfo.InvariantCulture));
                // "N1" rounds to one decimal and adds group separators, e.g. 1234.56 seconds
                // becomes "1,234.6" under the invariant culture.
                parameters.PutString("Time", tm.GetTutTimeInSeconds().ToString("N1", CultureInfo.InvariantCulture));
                parameters.PutString("BackTapCount", tm.BackTapCount.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("Using", GlobalItems.S.FlagUseBLE ? "BravodexONE" : "Phone");
                parameters.PutString("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                _fbEventLogger.LogEvent("TutAnalytics", parameters);

            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "SendTutMon", e);
                GlobalItems.S.ExceptionFacebookCount += 1;
            }
            try
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add("Mode", SensorHandler.Mode2Int(mode).ToString(CultureInfo.InvariantCulture));
                properties.Add("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                properties.Add("TotalDistance", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                properties.Add("Country", GlobalItems.CountryCode);
                properties.Add("Locale", Locale.Default.ToString());
                properties.Add("PhoneLanguage", Locale.Default.Language);
                properties.Add("PhoneModel", GlobalItems.DI.Name);
                properties.Add("UserID", GlobalItems.S.UserID_DB.ToString());
                properties.Add("Using", GlobalItems.S.FlagUseBLE ? "BravodexONE" : "Phone");
                properties.Add("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                properties.Add("AppVersion", Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName);
                Analytics.TrackEvent("TutAnalytics", properties);
            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "TutAnalytics", e);
            }
        }

        /// <summary>
        /// Reports a saved, averaged measurement to Facebook only. It derives a warning flag and
        /// the spread of the individual values from the list, and sends the saved value as
        /// valueToSum.
        /// </summary>
        public static void TrackSave(List<Measurement> lm, string name, double value, string unit)
        {
            bool warningFlag = false;
            double min = 1000000;
            double max = -1000000;
            double spread;
            // Returning on a null or empty list guarantees that lm[0] below exists. Nothing is
            // sent for such a call.
            if (lm == null) { return; }
            if (lm.Count == 0) { return; }
            // One pass collects both extremes and whether any reading failed IsGood. Example:
            // values 2.0, 2.3, 2.1 give max 2.3, min 2.0, spread about 0.3.
            foreach (Measurement m in lm)
            {
                if (!m.IsGood())
                {
                    warningFlag = true;
                }
                if (m.Value > max) { max = m.Value; }
                if (m.Value < min) { min = m.Value; }
            }

            // A single-element list gives a spread of 0.
            spread = max - min;

            try
            {
                Bundle parameters = new Bundle();
                // The mode of the first measurement stands for the whole list.
                parameters.PutString("Mode", SensorHandler.Mode2Int(lm[0].Mode).ToString(CultureInfo.InvariantCulture));
                parameters.PutString("Units", unit);
                parameters.PutString("Warnings", warningFlag.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("AvgCount", lm.Count.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("Spread", spread.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("TotalDistance", GlobalItems.S.DistanceMeasuredAvgGood.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("Using", GlobalItems.S.FlagUseBLE ? "BravodexONE" : "Phone");
                parameters.PutString("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                _fbEventLogger.LogEvent("SaveMeasurement", value, parameters);

            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "TrackSave", e);
                GlobalItems.S.ExceptionFacebookCount += 1;
            }
        }

        /// <summary>
        /// Facebook-only event recording how measurements were shared and how many, alongside the
        /// user's lifetime totals.
        /// </summary>
        public static void TrackShare(string how, int numMeasurements)
        {
            try
            {
                Bundle parameters = new Bundle();
                parameters.PutString("ShareHow", how);
                parameters.PutString("NumberShared", numMeasurements.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("TotalDistance", GlobalItems.S.DistanceMeasuredAvgGood.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                _fbEventLogger.LogEvent("ShareMeasurements", parameters);
            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "TrackShare", e);
                GlobalItems.S.ExceptionFacebookCount += 1;
            }
        }

        /// <summary>
        /// Sends the user's feeling score to both back ends, with usage totals and identity
        /// context.
        /// </summary>
        public static void TrackUserFeeling(int feeling)
        {
            try
            {
                Bundle parameters = new Bundle();
                parameters.PutString("Feeling", feeling.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("TotalDistance", GlobalItems.S.DistanceMeasuredAvgGood.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("days", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                parameters.PutString("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                _fbEventLogger.LogEvent("UserFeeling", parameters);
            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "TrackUserFeeling", e);
                GlobalItems.S.ExceptionFacebookCount += 1;
            }
            try
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add("Feeling", feeling.ToString(CultureInfo.InvariantCulture));
                properties.Add("TotalMeasurements", GlobalItems.S.NumSingleMeasurements.ToString(CultureInfo.InvariantCulture));
                properties.Add("TotalDistance", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                properties.Add("Country", GlobalItems.CountryCode);
                properties.Add("Locale", Locale.Default.ToString());
                properties.Add("PhoneLanguage", Locale.Default.Language);
                properties.Add("PhoneModel", GlobalItems.DI.Name);
                properties.Add("UserID", GlobalItems.S.UserID_DB.ToString());
                properties.Add("Using", GlobalItems.S.FlagUseBLE ? "BravodexONE" : "Phone");
                properties.Add("BravodexDevices", GlobalItems.Bravodexs.Count.ToString(CultureInfo.InvariantCulture));
                properties.Add("AppVersion", Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName);
                properties.Add("DaysSinceInstall", GlobalItems.S.DaysSinceSetup().ToString(CultureInfo.InvariantCulture));
                Analytics.TrackEvent("UserFeeling", properties);
            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "UserFeeling", e);
            }
        }

        /// <summary>
        /// Logs the accelerometer and gyroscope names and limits to Facebook, then caches the same
        /// data as text in settings the first time it is seen.
        /// </summary>
        public static void TrackSensorID(Sensor accel, Sensor gyro)
        {
            try
            {
                Bundle parameters = new Bundle();
                parameters.PutString("Phone", GlobalItems.DI.Name);
                parameters.PutString("Accel", accel.Name);
                parameters.PutString("AccelMinDelay", accel.MinDelay.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("AccelRange", accel.MaximumRange.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("AccelResolution", accel.Resolution.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("Gyro", gyro.Name);
                parameters.PutString("GyroMinDelay", gyro.MinDelay.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("GyroRange", gyro.MaximumRange.ToString(CultureInfo.InvariantCulture));
                parameters.PutString("GyroResolution", gyro.Resolution.ToString(CultureInfo.InvariantCulture));
                _fbEventLogger.LogEvent("AccGyrInfo", parameters);
            }
            catch (Exception e)
            {
                HandleException("BravodexAnalytics", "TrackSensorID", e);
                GlobalItems.S.ExceptionFacebookCount += 1;
            }
            // Only an empty SensorInfo is filled, so the text recorded first is kept on later
            // calls.
            if (string.IsNullOrEmpty(GlobalItems.S.SensorInfo))
            {
                try
                {
                    // Produces two lines, e.g. "[ACC] name, delay, range, resolution" and "[GYR]
                    // name, delay, range, resolution", joined by CR LF.
                    string sensorInfo = 
                    "[ACC] " +
                    accel.Name + ", " +
                    accel.MinDelay.ToString(CultureInfo.InvariantCulture) + ", " +
                    accel.MaximumRange.ToString(CultureInfo.InvariantCulture) + ", " +
                    accel.Resolution.ToString(CultureInfo.InvariantCulture) + "\r\n[GYR] " +
                    gyro.Name + ", " +
                    gyro.MinDelay.ToString(CultureInfo.InvariantCulture) + ", " +
                    gyro.MaximumRange.ToString(CultureInfo.InvariantCulture) + ", " +
                    gyro.Resolution.ToString(CultureInfo.InvariantCulture);
                    GlobalItems.S.SensorInfo = sensorInfo;
                }
                catch (Exception e)
                {
                    // The extra line tags this report so a failure while building the cached text
                    // can be told apart from a failed Facebook send in the same method.
                    HandleException("BravodexAnalytics", "TrackSensorID", e, new List<string>() { "SensorInfo" });
                }
            }
        }


        /// <summary>
        /// Records an error report in GlobalItems.listExceptions, saves the list and adds one to
        /// ExceptionCount. Any exception raised while doing so is swallowed, so callers can use it
        /// from their catch blocks without risk of a second throw.
        /// </summary>
        public static void HandleException(string module, string function, Exception e, List<string> extra = null )
        {
            // Separate cursor for walking the inner-exception chain; e itself is kept for the full
            // dump at the end.
            Exception innerE = e;
            try
            {
                // Blank labels are replaced so every report starts with a readable "module:
                // function():" header.
                if (string.IsNullOrEmpty(module))
                {
                    module = "Bravodex";
                }
                if (string.IsNullOrEmpty(function))
                {
                    function = "Unknown";
                }
                string text = module + ": " + function + "():\r\n" ;
                // The timestamp uses the invariant culture, so reports look the same whatever the
                // phone locale.
                text = text + System.DateTime.Now.ToString(CultureInfo.InvariantCulture) + "\r\n";
                if (extra != null)
                {
                    // Each extra string becomes its own line prefixed "xtra> ", placed before the
                    // stack trace.
                    foreach (string s in extra)
                    {
                        text = text + "xtra> " + s + "\r\n";
                    }
                }
                // Only the outermost exception's stack trace is written here. If e is null this
                // line throws, the catch below swallows it, and nothing is recorded.
                text = text + innerE.StackTrace + "\r\n";
                // Walks the chain so each message appears once in order, e.g. an outer error
                // wrapping one inner error adds two message lines.
                do
                {
                    text = text + innerE.Message + "\r\n";
                    innerE = innerE.InnerException;
                } while (innerE != null);
                // The full ToString repeats the type, messages and inner stack traces, so the
                // report is complete even though the lines above summarize.
                text = text + e.ToString() + "\r\n";
                GlobalItems.listExceptions.Add(text);
                // Keeps only the eight newest reports by dropping from the front, where the oldest
                // entries sit.
                while (GlobalItems.listExceptions.Count > 8)
                {
                    GlobalItems.listExceptions.RemoveAt(0);
                }
                // Saving before counting means a failed save skips the ExceptionCount increment,
                // because the catch below ends the method.
                GlobalItems.SaveExceptionsList();
                GlobalItems.S.ExceptionCount += 1;

            }
            catch (Exception)
            {
            }
        }


    }
}
