/*
 * Describes a saved measuring module and stores the module list as JSON under the key
 * "BravodexModules" in the app's private shared preferences. Import refills a list from storage
 * and Export writes the whole list back, so changes made in memory persist only after Export. The
 * FindModule overloads search by serial number, optionally together with MAC.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Bravodex.Model
{
    class BravodexModule
    {

        public string SerialNumber { get; set; }
        public string MAC { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public DateTime LastValidation { get; set; }
        public bool Borrowed { get; set; }
        public int ModuleID { get; set; }
        public int VersionMajor { get; set; }
        public int VersionMinor { get; set; }
        public bool UseFloatFormat { get; set; }

        /// <summary>
        /// selected is a public field, and Newtonsoft serializes public fields too, so it is saved
        /// by Export and restored by Import.
        /// </summary>
        public bool selected = false;

        public void SetVersion(string version)
        {
            Android.Util.Log.Debug("BravodexModule", "SetVersion: " + version);
            if(version.Contains("N/A"))
            {
                VersionMajor = 0;
                VersionMinor = 0;
                UseFloatFormat = false;
                return;
            }

            try
            {
                int vMajor = 0;
                int vMinor = 0;

                string[] vSplit = version.Split('.');
                // TryParse gives 0 for a part that is not a number, so "1.x" gives major 1 and
                // minor 0. A string without a dot makes vSplit[1] throw, and the catch only logs
                // it. Both properties are assigned only after both parses, so in that case they
                // keep their earlier values.
                int.TryParse(vSplit[0], out vMajor);
                int.TryParse(vSplit[1], out vMinor);
                VersionMajor = vMajor;
                VersionMinor = vMinor;
            }
            catch(Exception ex)
            {
                Android.Util.Log.Debug("BravodexModule", "SetVersion: Exception: " + ex.ToString());
            }

            // Only the minor number decides the format: "2.17" sets it to true and "2.9" sets it
            // to false. Minor values 12 to 15 leave UseFloatFormat as it was.
            if(VersionMinor >= 16)
            {
                UseFloatFormat = true;
                return;
            }
            if(VersionMinor <= 11)
            {
                UseFloatFormat = false;
                return;
            }
        }
    }

    static class BravodexModuleExtensions
    {
        /// <summary>
        /// Replaces the list contents with the modules saved under "BravodexModules". Any error is
        /// reported and can leave the list empty or partly filled.
        /// </summary>
        public static void Import(this List<BravodexModule> list)
        {
            try
            {
                list.Clear();

                String sharedPrefsString = Android.App.Application.Context.GetSharedPreferences(Android.App.Application.Context.PackageName, Android.Content.FileCreationMode.Private).GetString("BravodexModules", string.Empty);
                if (!string.IsNullOrEmpty(sharedPrefsString))
                {
                    var sharedPrefsList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<BravodexModule>>(sharedPrefsString);
                    foreach (BravodexModule module in sharedPrefsList)
                    {
                        // An unset LastValidation (year 1) or any date before 2019 drops the
                        // entry, so it is gone from storage after the next Export of this list.
                        if (module.LastValidation.Year >= 2019)
                        {
                            list.Add(module);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Bravodex.Classes.BravodexAnalytics.HandleException("BravodexModule", "Import", ex);
            }
        }

        public static void Export(this List<BravodexModule> list)
        {

            // The stored value is overwritten, so a module removed from the list is deleted from
            // storage.
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(list);

            // edit config object
            var SaveParameters = Android.App.Application.Context.GetSharedPreferences(Android.App.Application.Context.PackageName, Android.Content.FileCreationMode.Private);
            var editor = SaveParameters.Edit();
            editor.PutString("BravodexModules", json);
            editor.Commit();
        }

        public static string GetJsonString(this List<BravodexModule> list)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(list);
        }

        public static BravodexModule FindModule(this List<BravodexModule> list, String serialNumber, String mac)
        {
            return list.Find(m => m.SerialNumber.Equals(serialNumber) && m.MAC.Equals(mac));
        }

        /// <summary>
        /// Matches on serial number alone, so when several modules share a serial, the first in
        /// list order is returned, or null if there is none.
        /// </summary>
        public static BravodexModule FindModule(this List<BravodexModule> list, String serialNumber)
        {
            return list.Find(m => m.SerialNumber.Equals(serialNumber));
        }
    }
}
