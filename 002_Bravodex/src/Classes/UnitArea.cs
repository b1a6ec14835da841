/*
 * Formats an area value for display. The input is multiplied by Multiplier and quantised to
 * Rounding. It is then formatted with a fixed number of decimals taken from Digits, and the
 * Display suffix is added when appendUnit is set. ConvertHTML, ConvertPlainText and Convert all
 * share _Convert; Convert additionally wraps the result as an ISpanned.
 */
using System;
using Android.Text;

namespace Bravodex.Classes
{
    public class UnitArea : Unit
    {
        public UnitLinear ComponentUnit { get; set; }


        public string ConvertHTML(double value, bool appendUnit = false)
        { return _Convert(value, appendUnit, true); }

        public string ConvertPlainText(double value, bool appendUnit = false)
        { return _Convert(value, appendUnit, false); }

        public ISpanned Convert(double value, bool appendUnit = false)
        {
            return UnitConvert.MakeISpanned(_Convert(value, appendUnit, true));
        }



        private string _Convert(double value, bool appendUnit = false, bool htmlFormat = false)
        {
            string s = "";

            value = value * Multiplier;
            value = Math.Round(value / Rounding, MidpointRounding.ToEven) * Rounding;

            // The mask is built as "{0:0.00}" when Digits is 2 and as "{0:0}" when Digits is zero
            // or negative. The leading 0 guarantees at least one integer digit, so 0.4 prints as
            // "0.40".
            string mask = "{0:0";
            int ds = Digits;

            if (ds > 0)
            {
                mask += ".";
                for (; ds > 0; ds--) { mask += "0"; }
            }

            mask += "}";

            s = string.Format(mask, value) + (appendUnit ? Display : "");
           

            return s;
        }

    }
}
