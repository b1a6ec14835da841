/*
 * Builds and holds the app's unit catalogues in static lists: length, angle, area, volume,
 * gradient and export. It also turns fractional inches into text. Setup must run before any
 * finder, because every list starts empty and List.Find then returns null. Area and volume entries
 * point to a linear entry through ComponentUnit, so Setup fills the linear list first. Lookups go
 * by integer Id, either directly or through MatchStringToId, and the fraction helpers come in HTML
 * and plain-text pairs.
 */
using System;
using System.Collections.Generic;

namespace Bravodex.Classes
{
	public static class Units
	{
		// Linear
		public static List<UnitLinear> ListLinearUnits = new List<UnitLinear>();

		/// <summary>
		/// Percentage entry with Id 99999, kept outside ListLinearUnits; it stays null until Setup
		/// assigns it.
		/// </summary>
		public static UnitLinear LinearPercentageUnit;

		/// <summary>
		/// Shortcuts to fixed Ids that Setup registers: 1004 is the whole-meter entry, 1003 tenths
		/// of a meter, 3002 whole feet and 3001 tenths of a foot. Each returns null before Setup
		/// has run.
		/// </summary>
		public static UnitLinear MeterNoDecimals() => ListLinearUnits.Find(unit => unit.Id == 1004);
		public static UnitLinear MeterOneDecimal() => ListLinearUnits.Find(unit => unit.Id == 1003);
		public static UnitLinear FeetNoDecimals() => ListLinearUnits.Find(unit => unit.Id == 3002);
		public static UnitLinear FeetOneDecimal() => ListLinearUnits.Find(unit => unit.Id == 3001);

		/// <summary>
		/// Linear search by Id that returns null when nothing matches, for example for -1 or any Id
		/// Setup did not add.
		/// </summary>
		public static UnitLinear FindLinearWithID(int id) => ListLinearUnits.Find(unit => unit.Id == id);

		// Angle
		public static List<UnitAngle> ListAngleUnits = new List<UnitAngle>();
		public static UnitAngle FindAngleWithID(int id) => ListAngleUnits.Find(unit => unit.Id == id);
		/// <summary>
		/// Id 100 is the 0.1° entry added by Setup; null before that.
		/// </summary>
		public static UnitAngle FindDegreesOneDecimal() => FindAngleWithID(100);

		// Area
		public static List<UnitArea> ListAreaUnits = new List<UnitArea>();
		/// <summary>
		/// Area and volume Ids reuse numbers from the linear list (1000, 3000 and so on), so the
		/// same Id names a different entry in each list.
		/// </summary>
		public static UnitArea FindAreaWithID(int id) => ListAreaUnits.Find(unit => unit.Id == id);

		// Volume
		public static List<UnitVolume> ListVolumeUnits = new List<UnitVolume>();
		public static UnitVolume FindVolumeWithID(int id) => ListVolumeUnits.Find(unit => unit.Id == id);
		/// <summary>
		/// Feet per meter. The feet entries use it once for length, squared for ft² (about 10.764)
		/// and cubed for ft³ (about 35.315).
		/// </summary>
		public const float ConvertToFeet = 3.28084f;
		/// <summary>
		/// Inches per meter, likewise squared for in² (about 1550.0) and cubed for in³ (about
		/// 61024).
		/// </summary>
		public const float ConvertToInch = 39.37008f;
		/// <summary>
		/// One twelfth, the part of a foot that one inch makes.
		/// </summary>
		public const float ConvertInch2Feet = 0.0833333f;
		/// <summary>
		/// Litre-based factors. Setup multiplies them by 1000 so that quart and gallon sit on the
		/// same scale as m³ = 1 and litre = 1000, giving about 879.9 and 264.2.
		/// </summary>
		public const float ConvertLitreToQuart = 0.879877f;
		public const float ConvertLitreToGallonUS = 0.264172f;

		// Gradient
		public static List<UnitGradient> ListGradientUnits = new List<UnitGradient>();
		/// <summary>
		/// Returns null when the Id is absent, as all the finders here do.
		/// </summary>
		public static UnitGradient FindGradientWithID(int id) => ListGradientUnits.Find(unit => unit.Id == id);

		// Export
		public static List<UnitLinear> ListExportUnits = new List<UnitLinear>();

		#region General functions

		/// <summary>
		/// Maps a unit label to a linear Id by substring tests, so the order matters. "mm" and "cm"
		/// both contain "m" and must be tested before it, and any label that holds an "m" returns
		/// 1002 before the feet and inch tests are reached. A null label throws on the first
		/// Contains call.
		/// </summary>
		public static int MatchStringToId(string unitStr)
		{
			if (unitStr.Contains("mm"))
				return 1200;
			if (unitStr.Contains("cm"))
				return 1100;
			if (unitStr.Contains("m"))
				return 1002;
			// Reached only when the label has no "m". The label must begin with "ft", and a double
			// quote anywhere in it picks the feet-and-inches special 5000 instead of decimal feet
			// 3000; for example "ft 1\"" gives 5000.
			if (unitStr.StartsWith("ft"))
			{  // Special
				if (unitStr.Contains("\""))
					return 5000;  // ft-in; 
				else
					return 3000;
			}
			// Same rule for inches: a quote gives the fractional-inch special 5002, otherwise
			// decimal inches 3100. For example "in" gives 3100.
			if (unitStr.StartsWith("in"))
			{  // Special
				if (unitStr.Contains("\""))
					return 5002;  // in
				else
					return 3100;
			}
			// Labels that match nothing fall back to 1002, for example "yd".
			return 1002;
		}

		/// <summary>
		/// Rebuilds every catalogue from scratch, clearing each list first so that repeated calls
		/// do not duplicate entries. The lock is taken only on ListLinearUnits, but the angle,
		/// area, volume, gradient and export lists are also refilled inside it. Code that locks the
		/// same object therefore never sees a half-built set.
		/// </summary>
		public static void Setup()
		{

			// Assigned before the lock is taken; it is a tenth-of-percent entry that is not part
			// of any list.
			LinearPercentageUnit = new UnitLinear { Id = 99999, IsHighPrecision = false, UserList = "0.1 %", Display = "%", Multiplier = 1, IsImperial = false, IsSpecial = false, Digits = 1, Rounding = 0.1f };
			lock (ListLinearUnits)
			{
				// Linear table. Each high-precision entry names a coarser one through
				// LowerPrecisionId: 1001→1002, 1100→1101, 1200→1101, 3000→3001, 3100→3101,
				// 5000→5001 and 5002→5003. Multiplier is relative to the meter entries at 1, for
				// example 100 for cm, 1000 for mm and ConvertToFeet for feet.
				ListLinearUnits.Clear();
				// Linear
				ListLinearUnits.Add(new UnitLinear { Id = 1001, IsHighPrecision = true, LowerPrecisionId = 1002, UserList = "0.001 m", Display = "m", Multiplier = 1, IsImperial = false, IsSpecial = false, Digits = 3, Rounding = 0.001f, UseForExport = true, UnitForDXF = "meter" });
				ListLinearUnits.Add(new UnitLinear { Id = 1002, IsHighPrecision = false, UserList = "0.01 m", Display = "m", Multiplier = 1, IsImperial = false, IsSpecial = false, Digits = 2, Rounding = 0.01f, UseForExport = true, UnitForDXF = "meter" });
				ListLinearUnits.Add(new UnitLinear { Id = 1003, IsHighPrecision = false, UserList = "0.1 m", Display = "m", Multiplier = 1, IsImperial = false, IsSpecial = false, Digits = 1, Rounding = 0.1f, UseForExport = true, UnitForDXF = "meter" });
				// Unlike the three meter entries above it, this one sets neither UseForExport nor
				// UnitForDXF.
				ListLinearUnits.Add(new UnitLinear { Id = 1004, IsHighPrecision = false, UserList = "1 m", Display = "m", Multiplier = 1, IsImperial = false, IsSpecial = false, Digits = 0, Rounding = 1 });
				ListLinearUnits.Add(new UnitLinear { Id = 1100, IsHighPrecision = true, LowerPrecisionId = 1101, UserList = "0.1 cm", Display = "cm", Multiplier = 100, IsImperial = false, IsSpecial = false, Digits = 1, Rounding = 0.1f });
				ListLinearUnits.Add(new UnitLinear { Id = 1101, IsHighPrecision = false, UserList = "1 cm", Display = "cm", Multiplier = 100, IsImperial = false, IsSpecial = false, Digits = 0, Rounding = 1 });
				ListLinearUnits.Add(new UnitLinear { Id = 1200, IsHighPrecision = true, LowerPrecisionId = 1101, UserList = "1 mm", Display = "mm", Multiplier = 1000, IsImperial = false, IsSpecial = false, Digits = 0, Rounding = 1 });
				ListLinearUnits.Add(new UnitLinear { Id = 3000, IsHighPrecision = true, LowerPrecisionId = 3001, UserList = "0.01 ft", Display = "ft", Multiplier = ConvertToFeet, IsImperial = true, IsSpecial = false, Digits = 2, Rounding = 0.01f, UseForExport = true, UnitForDXF = "feet" });
				ListLinearUnits.Add(new UnitLinear { Id = 3001, IsHighPrecision = false, UserList = "0.1 ft", Display = "ft", Multiplier = ConvertToFeet, IsImperial = true, IsSpecial = false, Digits = 1, Rounding = 0.1f, UseForExport = true, UnitForDXF = "feet" });
				ListLinearUnits.Add(new UnitLinear { Id = 3002, IsHighPrecision = false, UserList = "1 ft", Display = "ft", Multiplier = ConvertToFeet, IsImperial = true, IsSpecial = false, Digits = 0, Rounding = 1 });
				ListLinearUnits.Add(new UnitLinear { Id = 3100, IsHighPrecision = true, LowerPrecisionId = 3101, UserList = "0.1 in", Display = "in", Multiplier = ConvertToInch, IsImperial = true, IsSpecial = false, Digits = 1, Rounding = 0.1f, UseForExport = true, UnitForDXF = "inch" });
				// Half-inch rounding still shows one digit, so values read like 2.5 in.
				ListLinearUnits.Add(new UnitLinear { Id = 3101, IsHighPrecision = false, UserList = "0.5 in", Display = "in", Multiplier = ConvertToInch, IsImperial = true, IsSpecial = false, Digits = 1, Rounding = 0.5f });
				ListLinearUnits.Add(new UnitLinear { Id = 3102, IsHighPrecision = false, UserList = "1 in", Display = "in", Multiplier = ConvertToInch, IsImperial = true, IsSpecial = false, Digits = 0, Rounding = 1, UseForExport = true, UnitForDXF = "inch" });
				// The fractional specials set no Digits or Rounding. FracDenom gives the fraction
				// step instead: sixteenths for the high-precision entries and halves for the
				// coarse ones, steps the fraction helpers below can produce.
				ListLinearUnits.Add(new UnitLinear { Id = 5000, IsHighPrecision = true, LowerPrecisionId = 5001, UserList = "0' 0 ¹/₁₆\" (ft/in)", Display = "ft/in", Multiplier = ConvertToInch, IsImperial = true, IsSpecial = true, SpecialMode = UnitLinear.SpecialsEnum.FeetInches, FracDenom = 16 });
				ListLinearUnits.Add(new UnitLinear { Id = 5001, IsHighPrecision = false, UserList = "0' 0 ½\" (ft/in)", Display = "ft/in", Multiplier = ConvertToInch, IsImperial = true, IsSpecial = true, SpecialMode = UnitLinear.SpecialsEnum.FeetInches, FracDenom = 2 });
				ListLinearUnits.Add(new UnitLinear { Id = 5002, IsHighPrecision = true, LowerPrecisionId = 5003, UserList = "0 ¹/₁₆\" (in)", Display = "in", Multiplier = ConvertToInch, IsImperial = true, IsSpecial = true, SpecialMode = UnitLinear.SpecialsEnum.Inches, FracDenom = 16 });
				ListLinearUnits.Add(new UnitLinear { Id = 5003, IsHighPrecision = false, UserList = "0 ½\" (in)", Display = "in", Multiplier = ConvertToInch, IsImperial = true, IsSpecial = true, SpecialMode = UnitLinear.SpecialsEnum.Inches, FracDenom = 2 });

				// Angle
				ListAngleUnits.Clear();
				// Angle multipliers are relative to degrees: 1 for degrees and π/180 (about
				// 0.017453) for radians, computed in double and then cast to float.
				ListAngleUnits.Add(new UnitAngle { Id = 100, IsHighPrecision = true, LowerPrecisionId = 101, UserList = "0.1°", Display = "°", Multiplier = 1, Digits = 1, Rounding = 0.1f });
				ListAngleUnits.Add(new UnitAngle { Id = 101, IsHighPrecision = false, UserList = "1°", Display = "°", Multiplier = 1, Digits = 0, Rounding = 1f });
				ListAngleUnits.Add(new UnitAngle { Id = 200, IsHighPrecision = true, LowerPrecisionId = 201, UserList = "0.001 rad", Display = "rad", Multiplier = (float)(1 / 180.0 * Math.PI), Digits = 3, Rounding = 0.001f });
				ListAngleUnits.Add(new UnitAngle { Id = 201, IsHighPrecision = false, UserList = "0.01 rad", Display = "rad", Multiplier = (float)(1 / 180.0 * Math.PI), Digits = 2, Rounding = 0.01f });

				// Area
				ListAreaUnits.Clear();
				// Each area entry looks up its ComponentUnit in the linear list filled just above,
				// and a missing Id would store null. Multipliers are squares of the linear ones,
				// for example 10000 for cm² and ConvertToFeet² for ft².
				ListAreaUnits.Add(new UnitArea { Id = 1000, IsHighPrecision = false, Multiplier = 1f, Rounding = 0.001f, Digits = 3, UserList = "0.001 m²", Display = "m²", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1001) });
				ListAreaUnits.Add(new UnitArea { Id = 1001, IsHighPrecision = false, Multiplier = 1f, Rounding = 0.01f, Digits = 2, UserList = "0.01 m²", Display = "m²", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1002) });
				ListAreaUnits.Add(new UnitArea { Id = 1002, IsHighPrecision = false, Multiplier = 1f, Rounding = 0.1f, Digits = 1, UserList = "0.1 m²", Display = "m²", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1003) });
				ListAreaUnits.Add(new UnitArea { Id = 1100, IsHighPrecision = false, Multiplier = 10000f, Rounding = 0.1f, Digits = 1, UserList = "0.1 cm²", Display = "cm²", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1100) });
				ListAreaUnits.Add(new UnitArea { Id = 1101, IsHighPrecision = false, Multiplier = 10000f, Rounding = 1, Digits = 0, UserList = "1 cm²", Display = "cm²", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1101) });
				ListAreaUnits.Add(new UnitArea { Id = 3000, IsHighPrecision = false, Multiplier = ConvertToFeet * ConvertToFeet, Rounding = 0.01f, Digits = 2, UserList = "0.01 ft²", Display = "ft²", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3000) });
				ListAreaUnits.Add(new UnitArea { Id = 3001, IsHighPrecision = false, Multiplier = ConvertToFeet * ConvertToFeet, Rounding = 0.1f, Digits = 1, UserList = "0.1 ft²", Display = "ft²", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3001) });
				ListAreaUnits.Add(new UnitArea { Id = 3002, IsHighPrecision = false, Multiplier = ConvertToFeet * ConvertToFeet, Rounding = 1, Digits = 0, UserList = "1 ft²", Display = "ft²", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3002) });
				ListAreaUnits.Add(new UnitArea { Id = 3100, IsHighPrecision = false, Multiplier = ConvertToInch * ConvertToInch, Rounding = 0.1f, Digits = 1, UserList = "0.1 in²", Display = "in²", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3100) });
				// The whole-inch area entry links to linear 3102 rather than 3101, whose step is
				// half an inch.
				ListAreaUnits.Add(new UnitArea { Id = 3101, IsHighPrecision = false, Multiplier = ConvertToInch * ConvertToInch, Rounding = 1, Digits = 0, UserList = "1 in²", Display = "in²", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3102) });

				// Volume
				ListVolumeUnits.Clear();
				// Volume multipliers are cubes of the linear ones (1 for m³, 1000000 for cm³), and
				// each entry again borrows a linear ComponentUnit.
				ListVolumeUnits.Add(new UnitVolume { Id = 1000, IsHighPrecision = false, Multiplier = 1f, Rounding = 0.001f, Digits = 3, UserList = "0.001 m³", Display = "m³", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1001) });
				ListVolumeUnits.Add(new UnitVolume { Id = 1001, IsHighPrecision = false, Multiplier = 1f, Rounding = 0.01f, Digits = 2, UserList = "0.01 m³", Display = "m³", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1002) });
				ListVolumeUnits.Add(new UnitVolume { Id = 1002, IsHighPrecision = false, Multiplier = 1f, Rounding = 0.1f, Digits = 1, UserList = "0.1 m³", Display = "m³", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1003) });
				ListVolumeUnits.Add(new UnitVolume { Id = 1003, IsHighPrecision = false, Multiplier = 1f, Rounding = 1, Digits = 0, UserList = "1 m³", Display = "m³", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1004) });
				// The CBM entry keeps the m³ multiplier of 1 and three digits, but links to the
				// whole-centimeter linear entry 1101.
				ListVolumeUnits.Add(new UnitVolume { Id = 1020, IsHighPrecision = false, Multiplier = 1f, Rounding = 0.001f, Digits = 3, UserList = "CBM", Display = "cbm", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1101) });
				ListVolumeUnits.Add(new UnitVolume { Id = 1100, IsHighPrecision = false, Multiplier = 1000000f, Rounding = 1, Digits = 0, UserList = "1 cm³", Display = "cm³", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1101) });
				ListVolumeUnits.Add(new UnitVolume { Id = 3000, IsHighPrecision = false, Multiplier = ConvertToFeet * ConvertToFeet * ConvertToFeet, Rounding = 0.01f, Digits = 2, UserList = "0.01 ft³", Display = "ft³", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3000) });
				ListVolumeUnits.Add(new UnitVolume { Id = 3001, IsHighPrecision = false, Multiplier = ConvertToFeet * ConvertToFeet * ConvertToFeet, Rounding = 0.1f, Digits = 1, UserList = "0.1 ft³", Display = "ft³", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3001) });
				ListVolumeUnits.Add(new UnitVolume { Id = 3002, IsHighPrecision = false, Multiplier = ConvertToFeet * ConvertToFeet * ConvertToFeet, Rounding = 1, Digits = 0, UserList = "1 ft³", Display = "ft³", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3002) });
				ListVolumeUnits.Add(new UnitVolume { Id = 3100, IsHighPrecision = false, Multiplier = ConvertToInch * ConvertToInch * ConvertToInch, Rounding = 0.1f, Digits = 1, UserList = "0.1 in³", Display = "in³", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3100) });
				ListVolumeUnits.Add(new UnitVolume { Id = 3101, IsHighPrecision = false, Multiplier = ConvertToInch * ConvertToInch * ConvertToInch, Rounding = 1, Digits = 0, UserList = "1 in³", Display = "in³", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3102) });

				// Liquid units use the same scale: one cubic meter is 1000 l or 1000000 ml, and
				// quart and gallon multiply the litre factors by 1000.
				ListVolumeUnits.Add(new UnitVolume { Id = 4000, IsHighPrecision = false, Multiplier = 1000000, Rounding = 1, Digits = 0, UserList = "1 ml", Display = "ml", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1101) });
				ListVolumeUnits.Add(new UnitVolume { Id = 4101, IsHighPrecision = false, Multiplier = 1000, Rounding = 0.1f, Digits = 1, UserList = "0.1 l", Display = "l", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1100) });
				ListVolumeUnits.Add(new UnitVolume { Id = 4102, IsHighPrecision = false, Multiplier = 1000, Rounding = 1, Digits = 0, UserList = "1 l", Display = "l", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 1101) });
				ListVolumeUnits.Add(new UnitVolume { Id = 4501, IsHighPrecision = false, Multiplier = 1000 * ConvertLitreToQuart, Rounding = 0.1f, Digits = 1, UserList = "0.1 qt", Display = "qt", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3100) });
				ListVolumeUnits.Add(new UnitVolume { Id = 4502, IsHighPrecision = false, Multiplier = 1000 * ConvertLitreToQuart, Rounding = 1, Digits = 0, UserList = "1 qt", Display = "qt", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3102) });
				ListVolumeUnits.Add(new UnitVolume { Id = 4601, IsHighPrecision = false, Multiplier = 1000 * ConvertLitreToGallonUS, Rounding = 0.1f, Digits = 1, UserList = "0.1 gal (us)", Display = "gal", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3100) });
				ListVolumeUnits.Add(new UnitVolume { Id = 4602, IsHighPrecision = false, Multiplier = 1000 * ConvertLitreToGallonUS, Rounding = 1, Digits = 0, UserList = "1 gal (us)", Display = "gal", ComponentUnit = ListLinearUnits.Find(unit => unit.Id == 3102) });

				// Gradient
				ListGradientUnits.Clear();
				// Gradient multipliers are relative to a percentage: 1% equals 0.01 m/m, 10 mm/m
				// or 0.12 in/ft.
				ListGradientUnits.Add(new UnitGradient { Id = 100, IsHighPrecision = false, UserList = "0.1%", Display = "%", Multiplier = 1, Digits = 1, Rounding = 0.1f });
				ListGradientUnits.Add(new UnitGradient { Id = 200, IsHighPrecision = false, UserList = "0.01 m/m", Display = "m/m", Multiplier = 0.01f, Digits = 2, Rounding = 0.01f });
				ListGradientUnits.Add(new UnitGradient { Id = 201, IsHighPrecision = false, UserList = "1 mm/m", Display = "mm/m", Multiplier = 10f, Digits = 0, Rounding = 1 });
				ListGradientUnits.Add(new UnitGradient { Id = 300, IsHighPrecision = false, UserList = "0.1 in/ft", Display = "in/ft", Multiplier = 0.12f, Digits = 1, Rounding = 0.1f });
				// The 1:X entries and the degree entry are specials whose SpecialMode selects the
				// conversion. The degree entry sets no Multiplier at all.
				ListGradientUnits.Add(new UnitGradient { Id = 500, IsHighPrecision = false, UserList = "1:0.X", Display = "", Multiplier = 1, IsSpecial = true, SpecialMode = UnitGradient.SpecialsEnum.OneInX, Digits = 1, Rounding = 0.1f });
				ListGradientUnits.Add(new UnitGradient { Id = 501, IsHighPrecision = false, UserList = "1:X", Display = "", Multiplier = 1, IsSpecial = true, SpecialMode = UnitGradient.SpecialsEnum.OneInX, Digits = 0, Rounding = 1 });
				ListGradientUnits.Add(new UnitGradient { Id = 1000, IsHighPrecision = false, UserList = "0.1°", Display = "°", IsSpecial = true, SpecialMode = UnitGradient.SpecialsEnum.Degrees, Digits = 1, Rounding = 0.1f });

				// Runs last so that it sees the full linear list. FindAll returns a new list,
				// which replaces the old ListExportUnits reference instead of refilling it. The
				// result holds 1001, 1002, 1003, 3000, 3001, 3100 and 3102.
				ListExportUnits = ListLinearUnits.FindAll(item => item.UseForExport == true);
			}
		}

		/// <summary>
		/// Snaps the absolute value to the nearest half and returns HTML superscript markup. Below
		/// 0.25 gives "zero", below 0.75 gives the ½ markup, and anything else gives "one". For
		/// example 0.3 gives a half and 0.8 gives "one"; the sign is dropped, so -0.3 also gives a
		/// half.
		/// </summary>
		public static string DecimalToFractionHalves(double value)
		{
			double val_abs = Math.Abs(value);
			// above zero+.25 is not zero (so is one=0'1 in)
			string val_str = "";
			// "zero" and "one" come back as bare words, while a fraction string starts with a
			// space and ends with an inch mark.
			if (val_abs < 0.250) val_str = "zero";
			else if (val_abs < 0.750) val_str = " <small><sup>1</sup>/<sub>2</sub></small>\"";
			else val_str = "one";
			return val_str;
		}
		/// <summary>
		/// Same banding in quarter steps, with cut points at 0.125, 0.375, 0.625 and 0.875. For
		/// example 0.4 gives ½, 0.7 gives ¾ and 0.9 gives "one".
		/// </summary>
		public static string DecimalToFractionQuarters(double value)
		{
			double val_abs = Math.Abs(value);
			// above zero+.125 is not zero (so is one=0'1 in)
			string val_str = "";
			if (val_abs < 0.125) val_str = "zero";
			else if (val_abs < 0.375) val_str = " <small><sup>1</sup>/<sub>4</sub></small>\"";
			else if (val_abs < 0.625) val_str = " <small><sup>1</sup>/<sub>2</sub></small>\"";
			else if (val_abs < 0.875) val_str = " <small><sup>3</sup>/<sub>4</sub></small>\"";
			else val_str = "one";
			return val_str;
		}
		/// <summary>
		/// Rounds value×8 to a whole number of eighths, then halves numerator and denominator while
		/// both are even. For example 0.37 → 2.96 → 3 → 3/8, and 0.5 → 4/8 → 1/2. For 0.95 → 7.6 →
		/// 8, the fraction reduces to 1/1 and "one" is returned.
		/// </summary>
		public static string DecimalToFractionEighths(double value)
		{
			double fraction_num = value * 8.0;
			// Math.Round defaults to banker's rounding, so a midpoint goes to the even count. For
			// example 0.0625×8 = 0.5 rounds to 0 ("zero"), and 0.1875×8 = 1.5 rounds to 2, which
			// becomes 1/4.
			fraction_num = Math.Round(fraction_num, 0);
			int fract_denom = 8;
			// Zero is even too, so 0/8 reduces down to 0/1, and the check on fraction_num alone
			// below still catches it. There is no Math.Abs here, so a negative value keeps its
			// sign in the numerator.
			while (fraction_num % 2 == 0 && fract_denom % 2 == 0)
			{
				fraction_num /= 2;
				fract_denom /= 2;
			}

			// After rounding, fraction_num is a whole double, so ToString prints it without
			// decimals, for example "3".
			string fraction_str = " <small><sup>" + fraction_num.ToString() + "</sup>/<sub>" + fract_denom.ToString() + "</sub></small>\"";
			if (fraction_num == 1 && fract_denom == 1)
				fraction_str = "one";
			if (fraction_num == 0)
				fraction_str = "zero";

			return fraction_str;

		}
		/// <summary>
		/// Sixteenth-inch version of the eighths method: value×16 is rounded, then reduced. For
		/// example 0.3 → 4.8 → 5 → 5/16, 0.25 → 4/16 → 1/4, and 0.97 → 15.52 → 16, which returns
		/// "one".
		/// </summary>
		public static string DecimalToFraction(double value)
		{
			double fraction_num = value * 16.0;
			fraction_num = Math.Round(fraction_num, 0);
			int fract_denom = 16;
			// Stops as soon as the numerator is odd or the denominator reaches 1, so 5/16 is left
			// as it is.
			while (fraction_num % 2 == 0 && fract_denom % 2 == 0)
			{
				fraction_num /= 2;
				fract_denom /= 2;
			}

			string fraction_str = " <small><sup>" + fraction_num.ToString() + "</sup>/<sub>" + fract_denom.ToString() + "</sub></small>\"";
			if (fraction_num == 1 && fract_denom == 1)
				fraction_str = "one";
			if (fraction_num == 0)
				fraction_str = "zero";

			return fraction_str;
		}

		/// <summary>
		/// Plain-text twin of DecimalToFractionHalves, with the same 0.25 and 0.75 cut points but
		/// returning " 1/2\"" instead of markup.
		/// </summary>
		public static string DecimalToFractionHalvesPlainText(double value)
		{
			double val_abs = Math.Abs(value);
			// above zero+.25 is not zero (so is one=0'1 in)
			string val_str = "";
			if (val_abs < 0.250) val_str = "zero";
			else if (val_abs < 0.750) val_str = " 1/2\"";
			else val_str = "one";
			return val_str;
		}
		/// <summary>
		/// Plain-text quarters with the same cut points as the HTML version; for example 0.3 gives
		/// " 1/4\"".
		/// </summary>
		public static string DecimalToFractionQuartersPlainText(double value)
		{
			double val_abs = Math.Abs(value);
			// above zero+.125 is not zero (so is one=0'1 in)
			string val_str = "";
			if (val_abs < 0.125) val_str = "zero";
			else if (val_abs < 0.375) val_str = " 1/4\"";
			else if (val_abs < 0.625) val_str = " 1/2\"";
			else if (val_abs < 0.875) val_str = " 3/4\"";
			else val_str = "one";
			return val_str;
		}
		/// <summary>
		/// Same rounding and reduction as DecimalToFractionEighths, but writes text in the form "
		/// 3/8\"", returning "zero" and "one" in the same cases.
		/// </summary>
		public static string DecimalToFractionEighthsPlainText(double value)
		{
			double fraction_num = value * 8.0;
			fraction_num = Math.Round(fraction_num, 0);
			int fract_denom = 8;
			while (fraction_num % 2 == 0 && fract_denom % 2 == 0)
			{
				fraction_num /= 2;
				fract_denom /= 2;
			}

			string fraction_str = " " + fraction_num.ToString() + "/" + fract_denom.ToString() + "\"";
			if (fraction_num == 1 && fract_denom == 1)
				fraction_str = "one";
			if (fraction_num == 0)
				fraction_str = "zero";

			return fraction_str;

		}
		/// <summary>
		/// Plain-text sixteenths that match DecimalToFraction step for step; for example 0.3 gives
		/// " 5/16\"".
		/// </summary>
		public static string DecimalToFractionPlainText(double value)
		{
			double fraction_num = value * 16.0;
			fraction_num = Math.Round(fraction_num, 0);
			int fract_denom = 16;
			while (fraction_num % 2 == 0 && fract_denom % 2 == 0)
			{
				fraction_num /= 2;
				fract_denom /= 2;
			}

			string fraction_str = " " + fraction_num.ToString() + "/" + fract_denom.ToString() + "\"";
			if (fraction_num == 1 && fract_denom == 1)
				fraction_str = "one";
			if (fraction_num == 0)
				fraction_str = "zero";

			return fraction_str;
		}

		#endregion
	}
}
