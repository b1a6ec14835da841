/*
 * Formats an angle as text. _Convert scales the input by the inherited Multiplier, snaps it to a
 * multiple of Rounding, and prints it with exactly Digits decimals, optionally followed by
 * Display. The public methods return plain text, HTML-flagged text, or an ISpanned built by
 * UnitConvert.MakeISpanned.
 */
using System;


namespace Bravodex.Classes
{
    public class UnitAngle : Unit
    {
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


            value = value * Multiplier;
            // Divide, round and multiply back to land on a multiple of Rounding, with ties going
            // to even. For example, 6.56 with Rounding 0.5 is 13.12 steps, which rounds to 13 and
            // gives 6.5.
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

            return s;
        }



    }
}
