/*
 * Turns integer warning codes into localized titles and texts read from Android string resources
 * through a Context. It also builds one fixed critique for code 1000. CritiqueImpossible passes
 * the same code to GetWarningTitle and GetWarningText, so the title and text in a critique always
 * belong to one code. Both lookups are plain switches that keep no state. The only outside value
 * read is GlobalItems.S.FlagUseBLE, used in the distance message. Codes a switch does not list
 * fall through to a default resource.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PhoneAppWebService;

using Android.Content;
using Bravodex.Model;
using IxMilia.Dxf;

namespace Bravodex.Classes {
    /// <summary>
    /// Every method needs a usable Context, because each result comes from context.GetString.
    /// </summary>
    static class MeasurementCheck {
        
        /// <summary>
        /// Builds the critique for code 1000 with one image, phone1, whose subtitle is empty.
        /// GetWarningTitle has no case for 1000, so the title comes from its default,
        /// warning_title. GetWarningText maps 1000 to warning_sensors.
        /// </summary>
        public static MeasurementCritique CritiqueImpossible(Context context) {
            // This one value is stored in WarningCode and passed to both lookups, so changing it
            // changes all three fields together.
            int warningCode = 1000;
            List<MeasurementCritiqueImage> measurementCritiqueImageList = new List<MeasurementCritiqueImage>();
            measurementCritiqueImageList.Add(new MeasurementCritiqueImage { ImageFile = Resource.Drawable.phone1, SubTitle = "" });
            MeasurementCritique critique = new MeasurementCritique() {WarningCode = warningCode,
                                                                      Title = GetWarningTitle(context, warningCode),
                                                                      WarningText = GetWarningText(context, warningCode),
                                                                      ImageList = measurementCritiqueImageList };
            return critique;
        }

        /// <summary>
        /// Sorts codes into three title groups. Codes -1 and 1 to 5 get warning_setup_title. Codes
        /// 100 to 110 and 700, 710, 720 to 722, 730 and 731 get warning_measurement_title. Every
        /// other code, including 0 and 1000, gets warning_title. For example, 722 gives the
        /// measurement title.
        /// </summary>
        public static string GetWarningTitle(Context context, int code) {
            switch(code) {
                case -1:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    return context.GetString(Resource.String.warning_setup_title);
                case 100:
                case 101:
                case 102:
                case 103:
                case 104:
                case 105:
                case 106:
                case 107:
                case 108:
                case 109:
                case 110:
                case 700:
                case 710:
                case 720:
                case 721:
                case 722:
                case 730:
                case 731:
                    return context.GetString(Resource.String.warning_measurement_title);
                default:
                    return context.GetString(Resource.String.warning_title);
            }
        }
        
        //Returns a warning to the user based on the code
        public static string GetWarningText(Context context, int code) {
            // The text starts empty, so cases that use += build on nothing. Each case runs once,
            // so = and += give the same result here.
            string warningText = "";
            
            switch (code) {
                case -1:
                    warningText = "Todo!";
                break;
                case 0:
                    warningText = context.GetString(Resource.String.warning_sensors);
                break;
                case 1:
                    // Joins three resource strings with single spaces. Code 1 ends with
                    // warning_setup_el, and code 2 differs only in ending with warning_setup_er.
                    warningText = context.GetString(Resource.String.warning_setup_a) + " " + context.GetString(Resource.String.warning_setup_amr) + " " + context.GetString(Resource.String.warning_setup_el);
                    break;
                case 2:
                    warningText = context.GetString(Resource.String.warning_setup_a) + " " + context.GetString(Resource.String.warning_setup_amr) + " " + context.GetString(Resource.String.warning_setup_er);
                    break;
                case 3:
                    warningText += context.GetString(Resource.String.warning_setup_amr) + " " + context.GetString(Resource.String.warning_setup_al_bl);
                    break;
                case 4:
                    warningText += context.GetString(Resource.String.warning_setup_amr) + " " + context.GetString(Resource.String.warning_setup_ar_br);
                    break;
                case 5:
                    warningText += context.GetString(Resource.String.warning_setup_amr) + " " + context.GetString(Resource.String.warning_setup_er);
                    break;
                case 100:
                    warningText += context.GetString(Resource.String.warning_setup_ar);
                break;
                case 101:
                    warningText += context.GetString(Resource.String.warning_setup_br);
                break;
                case 102:
                    warningText += context.GetString(Resource.String.warning_setup_br);
                    break;
                case 103:
                    warningText += context.GetString(Resource.String.warning_setup_cr);
                    break;
                case 104:
                case 105:
                // Code 1000 is the code CritiqueImpossible uses.
                case 1000:
                    warningText = context.GetString(Resource.String.warning_sensors);
                    break;
                case 106:
                case 107:
                case 108:
                case 109:
                case 110:
                case 731:
                    // Every "%1" in warning_distance becomes "8" when FlagUseBLE is true and "4"
                    // otherwise. The flag is read on each call, so the same code can give
                    // different text when the flag changes.
                    warningText += context.GetString(Resource.String.warning_distance).Replace("%1", GlobalItems.S.FlagUseBLE ? "8" : "4");
                    break;
                case 710:
                    // Codes 710 and 720 to 722 add warning_measurement_retry after a space. Codes
                    // 720, 721 and 722 reuse the texts that codes 100, 101 or 102, and 103 show on
                    // their own.
                    warningText = context.GetString(Resource.String.warning_volta);
                    warningText += " " + context.GetString(Resource.String.warning_measurement_retry);
                    break;
                case 720:
                    warningText += context.GetString(Resource.String.warning_setup_ar);
                    warningText += " " + context.GetString(Resource.String.warning_measurement_retry);
                    break;
                case 721:
                    warningText += context.GetString(Resource.String.warning_setup_br);
                    warningText += " " + context.GetString(Resource.String.warning_measurement_retry);
                    break;
                case 722:
                    warningText += context.GetString(Resource.String.warning_setup_cr);
                    warningText += " " + context.GetString(Resource.String.warning_measurement_retry);
                    break;
                default:
                    // Codes no case lists, such as 6 or 999, get the same sensor text as codes 0,
                    // 104, 105 and 1000.
                    warningText = context.GetString(Resource.String.warning_sensors);
                    break;
                       
            }
            return warningText;
        }

    }

}
