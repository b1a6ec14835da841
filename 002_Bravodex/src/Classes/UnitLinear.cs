/*
 * Formats lengths either as scaled decimals or, when IsSpecial is set, as imperial feet-and-inches
 * or inches with a fractional part. Every public converter funnels into _Convert, which picks the
 * path. The special paths first convert the input to inches with Units.ConvertToInch and then let
 * a Units helper render the fraction for the chosen FracDenom. ConvertDouble exposes the numeric
 * scaling step without any formatting.
 */
using System;


namespace Bravodex.Classes
{
    public class UnitLinear : Unit
    {

        public UnitLinear()
        {

        }

        public bool IsImperial { get; set; }
        public bool IsSpecial { get; set; }

        public SpecialsEnum SpecialMode { get; set; }
        /// <summary>
        /// Only 2, 4, 8 and 16 select a fraction helper. Any other value drops the fractional inch
        /// and prints just the inch mark.
        /// </summary>
        public int FracDenom { get; set; }

        public bool UseForExport { get; set; }

        public string UnitForDXF { get; set; }

        public enum SpecialsEnum
        {
            FeetInches,
            Inches
        }


        public string ConvertHTML(double value, bool appendUnit = false)
        { return _Convert(value, appendUnit, true); }

        public string ConvertPlainText(double value, bool appendUnit = false)
        { return _Convert(value, appendUnit, false); }

        public Android.Text.ISpanned Convert(double value, bool appendUnit = false)
        {
            return UnitConvert.MakeISpanned(_Convert(value, appendUnit, true));
        }

        /// <summary>
        /// Returns the same scaled and Rounding-quantised number that the non-special text path
        /// formats. For example, 2 with Multiplier 3.28 and Rounding 0.5 gives 6.5.
        /// </summary>
        public double ConvertDouble(double value)
        {        
            value = value * Multiplier;
            value = Math.Round(value / Rounding, MidpointRounding.ToEven) * Rounding;
            return value;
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
                // A SpecialMode outside the two handled cases leaves s empty, so the caller
                // receives "".
                switch (SpecialMode)
                {
                    case SpecialsEnum.FeetInches:
                        s = SpecialFeetInches(value, htmlFormat);
                        break;

                    case SpecialsEnum.Inches:
                        s = SpecialInches(value, htmlFormat);
                        break;

                    default:
                        break;
                }
            }

            return s;
        }




      

        private string SpecialFeetInches(double value, bool htmlFormat = false)
        {
            string mask = "{0:0}";

            // After converting to inches, the value is split into whole feet, whole inches and a
            // leftover fraction. For example, 40.5 inches gives 3 feet, 4.5 inches, 4 whole inches
            // and a fraction of 0.5.
            value = value * Units.ConvertToInch;
            int iFeet = ((int)value) / 12;
            double fInches = value % 12;

            int iInches = ((int)fInches);
            double fFraction = fInches - iInches;

            string sFrac = "";


            if (FracDenom == 2)
            {
                sFrac = htmlFormat ?
                Units.DecimalToFractionHalves(fFraction) :
                Units.DecimalToFractionHalvesPlainText(fFraction);
            }
            else if (FracDenom == 4)
            {
                sFrac = htmlFormat ?
               Units.DecimalToFractionQuarters(fFraction) :
               Units.DecimalToFractionQuartersPlainText(fFraction);
            }
            else if (FracDenom == 8)
            {
                sFrac = htmlFormat ? Units.DecimalToFractionEighths(fFraction) : Units.DecimalToFractionEighthsPlainText(fFraction);
            }
            else if (FracDenom == 16)
            {
                sFrac = htmlFormat ? Units.DecimalToFraction(fFraction) : Units.DecimalToFractionPlainText(fFraction);
            }
            else
            { sFrac = "\""; }


            // The helpers can return the literal "one" when the fraction rounds up to a full inch,
            // or "zero" when it rounds away. Both are turned into a plain inch mark, and "one"
            // also carries into the whole inches.
            if (sFrac == "one")
            {
                iInches = iInches + 1;
                sFrac = "\"";
            }
            else if (sFrac == "zero")
            {
                sFrac = "\"";
            }


            // A carry can push the inches to 12. For example, 11 inches plus a fraction reported
            // as "one" becomes 12, which is rewritten as 0 inches and one extra foot, so the
            // output reads 4' 0" rather than 3' 12".
            if (iInches >= 12)
            {
                iInches = iInches - 12;
                iFeet = iFeet + 1;
            }


            string s = string.Format(mask, iFeet) + "' " + string.Format(mask, iInches) + sFrac;
            return s;
        }


        /// <summary>
        /// Same fraction handling as SpecialFeetInches, but with no foot split. The whole-inch
        /// count can grow past 12, so 40.5 inches prints as 40 inches plus the helper's fraction
        /// text.
        /// </summary>
        private string SpecialInches(double value, bool htmlFormat = false)
        {
            string mask = "{0:0}";

            value = value * Units.ConvertToInch;
            int iInches = ((int)value);
            double fFraction = value - iInches;

            string sFrac = "";


            if (FracDenom == 2)
            {
                sFrac = htmlFormat ?
                Units.DecimalToFractionHalves(fFraction) :
                Units.DecimalToFractionHalvesPlainText(fFraction);
            }
            else if (FracDenom == 4)
            {
                sFrac = htmlFormat ?
               Units.DecimalToFractionQuarters(fFraction) :
               Units.DecimalToFractionQuartersPlainText(fFraction);
            }
            else if (FracDenom == 8)
            {
                sFrac = htmlFormat ? Units.DecimalToFractionEighths(fFraction) : Units.DecimalToFractionEighthsPlainText(fFraction);
            }
            else if (FracDenom == 16)
            {
                sFrac = htmlFormat ? Units.DecimalToFraction(fFraction) : Units.DecimalToFractionPlainText(fFraction);
            }
            else
            { sFrac = "\""; }


            if (sFrac == "one")
            {
                iInches = iInches + 1;
                sFrac = "\"";
            }
            else if (sFrac == "zero")
            {
                sFrac = "\"";
            }

            string s = string.Format(mask, iInches) + sFrac;
            return s;
        }



    }
}
