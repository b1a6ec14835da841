/*
 * Formats a gradient in one of three ways. When IsSpecial is false, the value is scaled, rounded
 * and formatted like the other unit classes. When it is true, SpecialMode chooses either an angle
 * in degrees derived from the value, or a "1:X" ratio. The public methods only choose the output
 * form, and Convert passes HTML-flagged text to UnitConvert.MakeISpanned.
 */
using System;
namespace Bravodex.Classes
{
    public class UnitGradient: Unit
    {

        /// <summary>
        /// SpecialMode is consulted only when IsSpecial is true; otherwise the plain scaling path
        /// ignores it.
        /// </summary>
        public SpecialsEnum SpecialMode { get; set; }

        public bool IsSpecial { get; set; }


        public UnitLinear ComponentUnit { get; set; }


        public enum SpecialsEnum
        {
            Degrees,

            OneInX //notation is 1:X
        }


        public string ConvertHTML(double value, bool appendUnit = false)
        { return _Convert(value, appendUnit, true); }

        public string ConvertPlainText(double value, bool appendUnit = false)
        { return _Convert(value, appendUnit, false); }

        public Android.Text.ISpanned Convert(double value, bool appendUnit = false)
        {
            return UnitConvert.MakeISpanned(_Convert(value, appendUnit, true));
        }



        private string _Convert(double value, bool appendUnit = false, bool htmlFormat = false)
        {
            string s = "";

            if (!IsSpecial)
            {
                value = value * Multiplier;
                value = Math.Round(value / Rounding, MidpointRounding.ToEven) * Rounding;

                string mask = "{0:0";
                int ds = Digits;

                if (ds > 0)
                {
                    mask += ".";
                        for (; ds > 0; ds--) { mask += "0"; }
                }

                mask += "}";

                s = string.Format(mask, value) + (appendUnit ? Display : "");
            }
            else
            {
               if (SpecialMode == SpecialsEnum.Degrees)
                {
                    // Treats the value as a percent slope and converts its arctangent to degrees,
                    // then rounds. Multiplier is not applied on this path. For example, 100 gives
                    // atan(1) = 45, and 50 gives about 26.57.
                    value =
                        Math.Round( (Math.Atan(value / 100d) * 180d / Math.PI )
                        / Rounding, MidpointRounding.ToEven) * Rounding;

                    string mask = "{0:0";
                    int ds = Digits;

                    if (ds > 0)
                    {
                        mask += ".";
                        for (; ds > 0; ds--) { mask += "0"; }
                    }

                    mask += "}";

                    s = string.Format(mask, value) + (appendUnit ? Display : "");
                }
               else if (SpecialMode == SpecialsEnum.OneInX)
                {
                    // A near-flat slope would make 100/value huge or infinite. Instead the value
                    // is formatted at the configured width and its zeros are replaced with dashes,
                    // so with Digits 1 the value 0.0004 becomes "1:-.-".
                    if (Math.Abs(value) < 0.001)
                    {
                        string mask = "{0:0";
                        int ds = Digits;

                        if (ds > 0)
                        {
                            mask += ".";
                            for (; ds > 0; ds--) { mask += "0"; }
                        }

                        mask += "}";

                        s = string.Format(mask, value);
                        s = s.Replace('0', '-');
                        s = "1:" + s + (appendUnit ? Display : "");
                    }
                    else
                    {
                        // Converts the percent into the run per unit of rise. For example, value 2
                        // with Multiplier 1 gives 100/2 = 50, shown as "1:50". A negative slope
                        // yields a negative X.
                        value = (100f * Multiplier) / value;

                        value = Math.Round(value / Rounding, MidpointRounding.ToEven) * Rounding;

                        string mask = "{0:0";
                        int ds = Digits;

                        if (ds > 0)
                        {
                            mask += ".";
                            for (; ds > 0; ds--) { mask += "0"; }
                        }

                        mask += "}";

                        s = "1:" + string.Format(mask, value) + (appendUnit ? Display : "");
                    }
                }
                else
                {
                    // Any SpecialMode other than the two handled cases produces the placeholder
                    // "??".
                    s = "??";
                }
            }

            return s;
        }

       



    }
}
