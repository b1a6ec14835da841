/*
 * Holds saved measurements in two shapes. SavedMeasurementFull is a flat row whose Id SQLite fills
 * in. SavedMeasurement carries a value with a unit id and a mode, and renders it as plain text,
 * spanned text, a tab-separated line or an HTML table row; the unit family used is picked by
 * BravodexMode. Static members read, write and delete one JSON file in the local application data
 * folder. Import also repairs entries read from that file before handing them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Views;
using Android.Text;
using SyraVel;
using Bravodex.Classes;
using Newtonsoft.Json;

namespace Bravodex.Model
{
    //--------------------------------------------------------------------------------------------------
    //  SavedMeasurementFull!!! 

    [Serializable]
    public class SavedMeasurementFull
    {
        /// <summary>
        /// SQLite assigns this key on insert because of AutoIncrement, so new rows can leave it at
        /// zero.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id { get; set; }
        
        public DateTime DateTime { get; set; }
        /// <summary>
        /// A string here, unlike the integer Mode code on SavedMeasurement.
        /// </summary>
        public string Mode { get; set; }
        public string Name { get; set; }
        public bool Warnings { get; set; }
        public string ValueString { get; set; }
        public string Data { get; set; }
    }

    //--------------------------------------------------------------------------------------------------
    //  SavedMeasurement!!! 

    public class SavedMeasurement
    {
        private double _value;
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private string _unit;
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public DateTime MeasureDateTime { get; set; }

        public bool FlagAngular { get; set; }

        /// <summary>
        /// Integer mode code; Import turns it into BravodexMode through BravodexModeFromCode
        /// whenever BravodexMode is still None.
        /// </summary>
        public int Mode { get; set; }

        public BravodexModes BravodexMode { get; set; }

        /// <summary>
        /// Defaults to -1, and Newtonsoft keeps that default for entries whose JSON has no UnitID.
        /// Import treats -1 as the sign that the id must be recovered from the Unit string.
        /// </summary>
        public int UnitID { get; set; } = -1;

        /// <summary>
        /// Builds one line such as Title, tab, dash, tab, then the rendered value. When the global
        /// date flag is set, the same separator and the date and time follow in the current
        /// culture's default format.
        /// </summary>
        public override string ToString()
        {
            string stResult = Title + "\t-\t";
            stResult += RenderMeasurementValue();
            if (GlobalItems.S.FlagSMPrintDateTimeInEmail)
            {
                stResult += "\t-\t";
                stResult += MeasureDateTime.ToString();
            }
            return stResult;
        }

        /// <summary>
        /// Shape and Cross share the angle unit lookup, and every mode not listed falls to linear
        /// units. Any exception from the lookup or conversion is reported and the method returns an
        /// empty string, so callers never see a throw from here.
        /// </summary>
        public string RenderMeasurementValue()
        {
            string stResult = "";
            try
            {
                switch (BravodexMode)
                {
                    case BravodexModes.Shape:
                    case BravodexModes.Cross:
                        stResult = Units.FindAngleWithID(UnitID).ConvertPlainText(Value, true);
                        break;
                    case BravodexModes.Area:
                        stResult = Units.FindAreaWithID(UnitID).ConvertPlainText(Value, true);
                        break;
                    case BravodexModes.Volume:
                        stResult = Units.FindVolumeWithID(UnitID).ConvertPlainText(Value, true);
                        break;
                    case BravodexModes.Gradient:
                        stResult = Units.FindGradientWithID(UnitID).ConvertPlainText(Value, true);
                        break;
                    default:
                        stResult = Units.FindLinearWithID(UnitID).ConvertPlainText(Value, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The report carries the mode, unit id and value to three decimals, for example
                // "Value: 2.500".
                var aList = new List<string>();
                aList.Add("BravodexMode: "+BravodexMode.ToString());
                aList.Add("UnitID: "+UnitID.ToString());
                aList.Add("Value: "+Value.ToString("F3"));
                BravodexAnalytics.HandleException("LegacySavedMeas", "RenderMeasurementValue", ex, aList);
            }
            return stResult;
        }

        /// <summary>
        /// Same mode-to-unit mapping as RenderMeasurementValue, but with no catch, so an exception
        /// from the lookup or conversion reaches the caller.
        /// </summary>
        public ISpanned RenderMeasurementValueFormatted()
        {
            ISpanned spResult;
            switch (BravodexMode)
            {
                case BravodexModes.Shape:
                case BravodexModes.Cross:
                    spResult = Units.FindAngleWithID(UnitID).Convert(Value, true);
                    break;
                case BravodexModes.Area:
                    spResult = Units.FindAreaWithID(UnitID).Convert(Value, true);
                    break;
                case BravodexModes.Volume:
                    spResult = Units.FindVolumeWithID(UnitID).Convert(Value, true);
                    break;
                case BravodexModes.Gradient:
                    spResult = Units.FindGradientWithID(UnitID).Convert(Value, true);
                    break;
                default:
                    spResult = Units.FindLinearWithID(UnitID).Convert(Value, true);
                    break;
            }
            return spResult;
        }

        /// <summary>
        /// Returns a single row fragment with no end tags; in HTML a following TR or cell start
        /// closes the previous one. With the date flag set the row has four cells (title, value,
        /// short date, short time), otherwise two.
        /// </summary>
        public string ExportHtmlTable()
        {
            string result = "";
            if (GlobalItems.S.FlagSMPrintDateTimeInEmail)
            {
                result = "<TR>" + "<TH>" + Title + "<TD>" + RenderMeasurementValue() +
                     "<TD>" + MeasureDateTime.ToShortDateString() + "<TD>" + MeasureDateTime.ToShortTimeString();
            }
            else
            {
                result = "<TR>" + "<TH>" + Title + "<TD>" + RenderMeasurementValue();
            }

            return result;
        }

        //----------------------------------------------------------------
        //  Save & Load

        public static string DataFileName { get; } = "SavedMeasurements.dat";

        /// <summary>
        /// Reads the whole file. Any exception, including a missing file, yields false, and so does
        /// a file whose text is empty.
        /// </summary>
        public static bool HasLegacySavedMeasurements()
        {
            bool resultFlag = false;
            string dataFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DataFileName);
            try
            {
                string text = File.ReadAllText(dataFilePath);
                if (!string.IsNullOrEmpty(text))
                {
                    resultFlag = true;
                }
                
            }
            catch (Exception)
            {
            }
            return resultFlag;
        }

        /// <summary>
        /// A missing file is ignored silently, while other failures are reported; both cases, and
        /// an empty file, give a new empty list. If the text deserializes to null, that null is
        /// returned as is.
        /// </summary>
        public static List<SavedMeasurement> Import()
        {
            string dataFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), SavedMeasurement.DataFileName);
            try
            {
                string text = System.IO.File.ReadAllText(dataFilePath);
                if (!string.IsNullOrEmpty(text))
                {
                    var result = JsonConvert.DeserializeObject<List<SavedMeasurement>>(text);
                    if (result != null)
                    {
                        foreach (var sm in result)
                        {
                            try
                            {
                                // Entries from older files without a unit id get their mode
                                // cleared so that it is rebuilt from the Mode code below.
                                if (sm.UnitID == -1)
                                {
                                    sm.BravodexMode = BravodexModes.None;
                                    sm.UnitID = Units.MatchStringToId(sm.Unit);
                                }
                                // Runs after the match above, so id 1000, whether read from the
                                // file or just matched, is held as 1002 from here on. The change
                                // reaches disk only through a later Export.
                                if (sm.UnitID == 1000)
                                {
                                    sm.UnitID = 1002;
                                }
                                // Only entries whose mode is still None get a mode derived from
                                // the integer Mode code; this includes the entries whose mode
                                // was reset above.
                                if (sm.BravodexMode == BravodexModes.None)
                                {
                                    sm.BravodexMode = BravodexEngineOptions.BravodexModeFromCode(sm.Mode);
                                }
                            }
                            catch (Exception exx)
                            {
                                // A failure on one entry is reported and the loop goes on; that
                                // entry stays in the list with whatever changes were made before
                                // the throw.
                                BravodexAnalytics.HandleException("SavedMeasurement", "Import", exx, null);
                            }
                        }
                    }
                    return result;
                }
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException("SavedMeasurement", "Import", ex, null);
            }
            return new List<SavedMeasurement>();
        }

        /// <summary>
        /// Overwrites the whole file with the list. Serialization runs outside the try, so its
        /// exceptions reach the caller, while write failures are only reported.
        /// </summary>
        public static void Export(List<SavedMeasurement> data)
        {
            string text = JsonConvert.SerializeObject(data);
            string dataFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), SavedMeasurement.DataFileName);
            try
            {
                System.IO.File.WriteAllText(dataFilePath, text);
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException("SavedMeasurement", "Export", ex, null);
            }
        }

        /// <summary>
        /// File.Delete does not throw for a missing file, so with no saved data this still returns
        /// true. Only a failed delete is reported and returns false.
        /// </summary>
        public static bool ResetAll()
        {
            bool result = true;
            string dataFilePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), SavedMeasurement.DataFileName);
            try
            {
                System.IO.File.Delete(dataFilePath);
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException("SavedMeasurement", "Export", ex, null);
                result = false;
            }
            return result;
        }

    }



}
