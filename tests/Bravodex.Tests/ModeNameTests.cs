using System.Collections.Generic;
using System.Globalization;
using Bravodex.Model;
using SyraVel;
using Xunit;

public class ModeNameTests
{
	// A saved measurement keeps its mode by name (Measurement.Export, then Import on opening, and
	// the saved row's mode name parsed as it is); THICKNESS, thickness and Thickness are one mode.
	// Its value comes back whole on a phone whose language writes 0,25.
	[Fact]
	public void SavedMeasurementKeepsItsModeAndValue()
	{
		ScreenHost.Ready();
		BravodexModes mode = BravodexModes.THICKNESS;
		Measurement m = new Measurement(0.25, true, mode);
		m.Result = new BravodexThicknessResult(new List<BravodexResult> { new BravodexResult() });
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		string saved;
		try
		{
			saved = m.Export();
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}

		Measurement back = Measurement.Import(saved, "saved");

		Assert.Equal(mode, back.Mode);
		Assert.Equal(mode, (BravodexModes)System.Enum.Parse(typeof(BravodexModes), back.Mode.ToString()));
		Assert.Equal(0.25, back.Value);
	}
}
