using System;
using Android.Text;
using Android.OS;
using Android.Graphics;
using Android.Util;

namespace Bravodex.Classes
{
    /// <summary>
    /// Unit conversion and result formatting. Input lengths are in metres.
    /// </summary>
    public static class UnitConvert
    {
        /// <summary>
        /// Conversion factor. Multiply by this to convert to ft from m.
        /// </summary>
        public const float ConvertToFeet = 3.28084f;
        /// <summary>
        /// Conversion factor. Multiply by this to convert to in from m.
        /// </summary>
        public const float ConvertToInch = 39.37008f;
        /// <summary>
        /// Conversion factor. Multiply by this to convert to ft from in.
        /// </summary>
        public const float ConvertInch2Feet = 0.0833333f;

        /// <summary>
        /// Determines whether the given string unit type represents imperial units or not.
        /// </summary>
        /// <param name="unit">Unit.</param>
        public static bool IsImperial(string unit)
        {
            bool impUnit = false;
            // Only the unit label prefix is checked, so any option after it (such as "in 9999")
            // still counts as imperial.
            if (unit.StartsWith("in") || unit.StartsWith("ft"))
            {
                impUnit = true;
            }
            return impUnit;
        }

        public static ISpanned MakeISpanned(string html)
        {
            // Html.FromHtml is given a single space in place of a null or empty string.
            if (string.IsNullOrEmpty(html))
            {
                html = " ";
            }

            // The two-argument overload only exists from Android N. Legacy mode keeps block
            // spacing the same as older versions.
            return
                Build.VERSION.SdkInt >= BuildVersionCodes.N
                    ? Html.FromHtml(html, FromHtmlOptions.ModeLegacy)
                    : Html.FromHtml(html);
        }

        /// <summary>
        /// The unit string is "&lt;label&gt; &lt;option&gt;", for example "m 99.99" or "in
        /// 9999\"1/8". The option's shape picks decimal places, a rounding step or inch fractions.
        /// </summary>
        private static string _FormatResult(double value, string unit, bool htmlFormat, int power = 1, bool showUnit = true)
        {
            string formattedValue;

            string unitLabel = "";
            string unitOption = "";
            double mult;
            double unitDivisor;
            int unitDecimals = 4;   // decimals for inches if Fractions are used
            bool unitFraction = false;
            int unitDec = 0;

            // parse the unit and option to separate variables
            if (unit.Contains(" "))
            {
                int blank = unit.IndexOf(' ');
                unitLabel = unit.Substring(0, blank);
                unitOption = unit.Substring(blank + 1);
            }
            else
            {
                // nosetting or bad format. Use default.
                unitLabel = unit;
                // With no option given, each label gets its default precision. An unknown label
                // such as "mm" or "ft" without an option falls back to metres.
                if (unitLabel == "m")
                {
                    unitOption = "99.99";
                }
                else if (unitLabel == "cm")
                {
                    unitOption = "9999";
                }
                else if (unitLabel == "in")
                {
                    unitOption = "9999\"3/4";
                }
                else
                {
                    unitLabel = "m";
                    unitOption = "99.99";
                }
            }

            switch (unitLabel)
            {
                case "m":
                    mult = 1;
                    break;
                case "cm":
                    mult = 100;
                    break;
                case "mm":
                    mult = 1000;
                    break;
                case "ft":
                    mult = UnitConvert.ConvertToFeet;
                    break;
                case "in":
                    mult = UnitConvert.ConvertToInch;
                    break;
                case "deg":
                    mult = 1;
                    unitLabel = "°";
                    break;
                default:
                    mult = 1;
                    break;
            }
            // Areas and volumes raise the factor to the power. For example, the factor for m² to
            // cm² is 100^2 = 10000.
            if (power != 1)
            {
                mult = Math.Pow(mult, power);
                unitLabel += PowerString(power, htmlFormat);
            }

            if (!showUnit)
            {
                unitLabel = "";
            }

            // The last 5 characters determine the precision and format of output (decimal, fraction, or a'b")
            // For inch:   99.99  9999  9999"1/2  9999"1/4  9999"1/8   9999"1/16
            // For other:  99.99  9999  9999"1/2  9999"1/4  9999"1/8   9999"1/16
            // For other^2: 9999  9999  9999"1/2  9999"1/4  9999"1/8   9999"1/16

            if (unitOption.Contains("\""))
            {
                // Any option containing a double quote switches to inches, whatever the label, and
                // the fraction step comes from the substring after the quote. Options not matching
                // 1/2, 3/4 or 7/8 fall through to sixteenths, so "1/8" also produces sixteenths.
                mult = UnitConvert.ConvertToInch;
                unitDivisor = 1;
                if (unitOption.Contains("1/2"))
                {
                    unitDecimals = 2;
                }
                else if (unitOption.Contains("3/4"))
                {
                    unitDecimals = 4;
                }
                else if (unitOption.Contains("7/8"))
                {
                    unitDecimals = 8;
                }
                else
                {
                    unitDecimals = 16;
                }
                unitFraction = true;
            }
            else if (unitOption.Contains("."))
            {
                // The decimal count is the number of characters after the dot. For example,
                // "99.99" gives 2 and a step of 0.01.
                unitDec = unitOption.Length - unitOption.IndexOf('.') - 1;
                unitDivisor = 1.0 / Math.Pow(10, unitDec);
                if (unitOption.Contains(".5"))  // special case for .5 increment
                {
                    unitDivisor = 0.5;
                }
                if (unitOption.Contains(".02"))  // special case for .02 increment
                {
                    unitDivisor = 0.02;
                }
            }
            else
            {
                unitDivisor = 1;
            }

            // ßpower is not a specific option. Default to decimal inches to the nearest 0.1 or 0.5
            if (power > 1 & unitFraction)
            {
                unitFraction = false;
                if (unit.StartsWith("ft"))
                {
                    if (GlobalItems.S.FlagHighPrecisionUnits)
                    {
                        unitDec = 2;
                        unitDivisor = 0.01;
                    }
                    else
                    {
                        unitDec = 1;
                        unitDivisor = 0.1;
                    }
                    mult = Math.Pow(UnitConvert.ConvertToFeet, power);
                }
                else
                {
                    if (GlobalItems.S.FlagHighPrecisionUnits)
                    {
                        unitDec = 1;
                        unitDivisor = 0.1;
                    }
                    else
                    {
                        unitDec = 1;
                        unitDivisor = 0.5;
                    }
                    mult = Math.Pow(UnitConvert.ConvertToInch, power);
                }
            }

            if (!unitFraction)
            {
                value = value * mult;
                // Rounds to the nearest multiple of the step. For example, with a step of 0.5, 3.7
                // becomes 7.4 rounded, which is 7, times 0.5, which is 3.5.
                value = Math.Round(value / unitDivisor, 0) * unitDivisor;
                string format = "{0:0";

                if (unitDec > 0)
                {
                    format += ".";
                    for (; unitDec > 0; unitDec--)
                    {
                        format += "0";
                    }
                }
                format += "}";
                formattedValue = string.Format(format, value) + unitLabel;
            }
            else
            {
                // The feet-and-inches path is only taken when the option contains an apostrophe.
                if (unitOption.Contains("'"))
                {
                    string fmt = "{0:0}";
                    value = value * UnitConvert.ConvertToInch;
                    // For example, 1 m gives 39.37 in, which is 3 ft with a remainder of 3.37 in:
                    // 3 whole inches and a fraction of 0.37.
                    int feet = (int)value / 12;
                    double rem = value % 12;
                    int inches = (int)rem;
                    double fractionpart = rem - inches;
                    string fraction_html = "";
                    if (unitDecimals == 2)
                    {
                        fraction_html = htmlFormat ?
                            UnitConvert.DecimalToFractionHalves(fractionpart) : UnitConvert.DecimalToFractionHalvesPlainText(fractionpart);
                    }
                    else if (unitDecimals == 4)
                    {
                        fraction_html = htmlFormat ?
                            UnitConvert.DecimalToFractionQuarters(fractionpart) : UnitConvert.DecimalToFractionQuartersPlainText(fractionpart);
                    }
                    else if (unitDecimals == 8)
                    {
                        fraction_html = htmlFormat ?
                            UnitConvert.DecimalToFractionEighths(fractionpart) : UnitConvert.DecimalToFractionEighthsPlainText(fractionpart);
                    }
                    else if (unitDecimals == 16)
                    {
                        fraction_html = htmlFormat ?
                            UnitConvert.DecimalToFraction(fractionpart) : UnitConvert.DecimalToFractionPlainText(fractionpart);
                    }
                    else
                    {
                        fraction_html = "\"";
                    }
                    // The fraction helpers return the sentinels "one" and "zero" for values that
                    // round to a whole number, so the fraction is folded into the inch count.
                    if (fraction_html == "one")
                    {
                        inches++;
                        fraction_html = "\"";
                    }
                    else if (fraction_html == "zero")
                    {
                        fraction_html = "\"";
                    }
                    else
                    {
                        fraction_html = " " + fraction_html;
                    }
                    // second quick check after rounding to the nearest 16th
                    if (inches >= 12)
                    {
                        inches -= 12;
                        feet++;
                    }
                    formattedValue = string.Format(fmt, (double)feet) + "' " + string.Format(fmt, (double)inches) + fraction_html;
                }
                else
                {
                    string fmt = "{0:0}";
                    value = value * UnitConvert.ConvertToInch;
                    int inches = (int)value;
                    double fractionpart = value - inches;
                    string fraction_html = "";
                    if (unitDecimals == 2)
                    {
                        fraction_html = htmlFormat ?
                            UnitConvert.DecimalToFractionHalves(fractionpart) : UnitConvert.DecimalToFractionHalvesPlainText(fractionpart);
                    }
                    else if (unitDecimals == 4)
                    {
                        fraction_html = htmlFormat ?
                            UnitConvert.DecimalToFractionQuarters(fractionpart) : UnitConvert.DecimalToFractionQuartersPlainText(fractionpart);
                    }
                    else if (unitDecimals == 8)
                    {
                        fraction_html = htmlFormat ?
                            UnitConvert.DecimalToFractionEighths(fractionpart) : UnitConvert.DecimalToFractionEighthsPlainText(fractionpart);
                    }
                    else if (unitDecimals == 16)
                    {
                        fraction_html = htmlFormat ?
                            UnitConvert.DecimalToFraction(fractionpart) : UnitConvert.DecimalToFractionPlainText(fractionpart);
                    }
                    else
                    {
                        fraction_html = "\"";
                    }
                    if (fraction_html == "one")
                    {
                        inches++;
                        fraction_html = "\"";
                    }
                    else if (fraction_html == "zero")
                    {
                        fraction_html = "\"";
                    }
                    else
                    {
                        fraction_html = " " + fraction_html;
                    }
                    // No carry is needed here because only inches are shown.
                    formattedValue = string.Format(fmt, (double)inches) + fraction_html;
                }
            }

            return formattedValue;
        }
        /// <summary>
        /// Returns formatted string for a value and unit type.
        /// </summary>
        /// <returns>The result html.</returns>
        /// <param name="value">Value.</param>
        /// <param name="unit">Unit string formatted as &lt;typeInitial&gt; &lt;option&gt; where typeInitial is m, cm, mm, in, ft or deg and option is the precision format e.g. 99.99</param>
        /// <param name="power">Power of the fractional unit.</param>
        /// <param name="showUnit">If set to <c>true</c> show unit.</param>
        public static string FormatResultHTML(double value, string unit, int power = 1, bool showUnit = true)
        {
            return _FormatResult(value, unit, true, power, showUnit);
        }

        /// <summary>
        /// Returns formatted string for a value and unit type.
        /// </summary>
        /// <returns>The result plain text.</returns>
        /// <param name="value">Value.</param>
        /// <param name="unit">Unit.</param>
        /// <param name="power">Power.</param>
        /// <param name="showUnit">If set to <c>true</c> show unit.</param>
        public static string FormatResultPlainText(double value, string unit, int power = 1, bool showUnit = true)
        {
            return _FormatResult(value, unit, false, power, showUnit);
        }

        /// <summary>
        /// Formats the value, unit pair as HTML and returns it as a spanned string.
        /// </summary>
        /// <returns>The result.</returns>
        /// <param name="value">Value.</param>
        /// <param name="unit">Unit.</param>
        /// <param name="power">Power.</param>
        /// <param name="showUnit">If set to <c>true</c> show unit.</param>
        public static ISpanned FormatResult(double value, string unit, int power = 1, bool showUnit = true)
        {
            string r_withoutHTMLescapes = FormatResultHTML(value, unit, power, showUnit);

            return MakeISpanned(r_withoutHTMLescapes);
        }


        #region Rounding to UnitOption /////////////////////////////////////////////////

        /// <summary>
        /// Attempt to round the value sensibly to nearest half
        /// </summary>
        /// <returns>The to fraction halves.</returns>
        /// <param name="value">Value.</param>
        public static string DecimalToFractionHalves(double value)
        {
            double i = Math.Abs(value);
            string n = "";

            // left over fraction should be 0, 1/2 or 1
            if (i < 0.25)
            {
                n = "zero";
            }
            else if (i < 0.75)
            {
                n = " <small><sup>1</sup>/<sub>2</sub></small>\"";
            }
            else
            {
                n = "one";
            }

            return n;
        }


        /// <summary>
        /// Attempt to round the value sensibly to nearest quarter
        /// </summary>
        /// <returns>The to fraction quarters.</returns>
        /// <param name="value">Value.</param>
        public static string DecimalToFractionQuarters(double value)
        {
            double i = Math.Abs(value);
            string n = "";

            // left over fraction should be 0, 1/4, 1/2 or 3/4
            if ((i) < 0.125)
            {
                n = "zero";
            }
            else if (i < 0.375)
            {
                n = " <small><sup>1</sup>/<sub>4</sub></small>\"";
            }
            else if (i < 0.625)
            {
                n = " <small><sup>1</sup>/<sub>2</sub></small>\"";
            }
            else if (i < 0.875)
            {
                n = " <small><sup>3</sup>/<sub>4</sub></small>\"";
            }
            else
            {
                n = "one";
            }

            return n;
        }

        /// <summary>
        /// Attempt to round the value sensibly to 8th
        /// </summary>
        /// <returns>The to fraction eighths.</returns>
        /// <param name="value">Value.</param>
        public static string DecimalToFractionEighths(double value)
        {
            // Rounds to eighths, then halves the numerator and denominator until the numerator is
            // odd. For example, 0.49 gives 3.92, rounded to 4, so 4/8 becomes 2/4 and then 1/2. A
            // value that rounds to 8/8 reduces to 1/1 and returns "one".
            double dec = value * 8;
            dec = Math.Round(dec, 0);
            int den = 8;
            while (((((dec % (double)(2))) == 0) && (den % 2) == 0))
            {
                {
                    dec = dec / (double)(2);
                    den = den / 2;
                }
            }

            string n = " <small><sup>" + dec.ToString() + "</sup>/<sub>" + den.ToString() + "</sub></small>\"";
            if (dec == 1 && den == 1)
            {
                n = "one";
            }
            if (dec == 0)
            {
                n = "zero";
            }
            return n;
        }

        /// <summary>
        /// Attempt to round the value sensibly to 16th
        /// </summary>
        /// <returns>The to fraction sixteenths.</returns>
        /// <param name="value">Value.</param>
        public static string DecimalToFraction(double value)
        {
            // Same reduction as for eighths, on sixteenths. For example, 0.8 gives 12.8, rounded
            // to 13, which stays 13/16.
            double dec = value * 16;
            dec = Math.Round(dec, 0);
            int den = 16;
            while (((((dec % (double)(2))) == 0) && (den % 2) == 0))
            {
                {
                    dec = dec / (double)(2);
                    den = den / 2;
                }
            }

            string n = " <small><sup>" + dec.ToString() + "</sup>/<sub>" + den.ToString() + "</sub></small>\"";
            if (dec == 1 && den == 1)
            {
                n = "one";
            }
            if (dec == 0)
            {
                n = "zero";
            }
            return n;
        }

        #region Plain text output against HTML output
        /// <summary>
        /// Attempt to round the value sensibly to nearest half
        /// </summary>
        /// <returns>The to fraction halves.</returns>
        /// <param name="value">Value.</param>
        public static string DecimalToFractionHalvesPlainText(double value)
        {
            double i = Math.Abs(value);
            string n = "";

            // left over fraction should be 0, 1/2 or 1
            if (i < 0.25)
            {
                n = "zero";
            }
            else if (i < 0.75)
            {
                n = " 1/2\"";
            }
            else
            {
                n = "one";
            }

            return n;
        }


        /// <summary>
        /// Attempt to round the value sensibly to nearest quarter
        /// </summary>
        /// <returns>The to fraction quarters.</returns>
        /// <param name="value">Value.</param>
        public static string DecimalToFractionQuartersPlainText(double value)
        {
            double i = Math.Abs(value);
            string n = "";

            // left over fraction should be 0, 1/4, 1/2 or 3/4
            if ((i) < 0.125)
            {
                n = "zero";
            }
            else if (i < 0.375)
            {
                n = " 1/4\"";
            }
            else if (i < 0.625)
            {
                n = " 1/2\"";
            }
            else if (i < 0.875)
            {
                n = " 3/4\"";
            }
            else
            {
                n = "one";
            }

            return n;
        }

        /// <summary>
        /// Attempt to round the value sensibly to 8th
        /// </summary>
        /// <returns>The to fraction eighths.</returns>
        /// <param name="value">Value.</param>
        public static string DecimalToFractionEighthsPlainText(double value)
        {
            double dec = value * 8;
            dec = Math.Round(dec, 0);
            int den = 8;
            while (((((dec % (double)(2))) == 0) && (den % 2) == 0))
            {
                {
                    dec = dec / (double)(2);
                    den = den / 2;
                }
            }

            string n = " " + dec.ToString() + "/" + den.ToString() + "\"";
            if (dec == 1 && den == 1)
            {
                n = "one";
            }
            if (dec == 0)
            {
                n = "zero";
            }
            return n;
        }

        /// <summary>
        /// Attempt to round the value sensibly to 16th
        /// </summary>
        /// <returns>The to fraction sixteenths.</returns>
        /// <param name="value">Value.</param>
        public static string DecimalToFractionPlainText(double value)
        {
            double dec = value * 16;
            dec = Math.Round(dec, 0);
            int den = 16;
            while (((((dec % (double)(2))) == 0) && (den % 2) == 0))
            {
                {
                    dec = dec / (double)(2);
                    den = den / 2;
                }
            }

            string n = " " + dec.ToString() + "/" + den.ToString() + "\"";
            if (dec == 1 && den == 1)
            {
                n = "one";
            }
            if (dec == 0)
            {
                n = "zero";
            }
            return n;
        }

        #endregion


        /// <summary>
        /// Only powers above 1 get a suffix: a superscript in HTML, otherwise "^n".
        /// </summary>
        private static string PowerString(int power, bool htmlFormat)
		{
			string powerString = "";
			if (power > 1)
			{
				if (htmlFormat)
				{
					powerString = "<small><sup>" + power.ToString() + "</sup></small>";
				}
				else
				{
					powerString = "^" + power.ToString();
				}
			}
			return powerString;
		}

		#endregion
	}
}
