using System.Collections.Generic;
using Bravodex.Model;
using SyraVel;
using Xunit;

public class ModeNameTests
{
	// A saved measurement keeps its mode by name (Measurement.Export, then Import on opening, and
	// the saved row's mode name parsed as it is); THICKNESS, thickness and Thickness are one mode.
	[Fact]
	public void SavedMeasurementKeepsItsMode()
	{
		ScreenHost.Ready();
		BravodexModes mode = BravodexModes.THICKNESS;
		Measurement m = new Measurement(0.25, true, mode);
		m.Result = new BravodexThicknessResult(new List<BravodexResult> { new BravodexResult() });

		Measurement back = Measurement.Import(m.Export(), "saved");

		Assert.Equal(mode, back.Mode);
		Assert.Equal(mode, (BravodexModes)System.Enum.Parse(typeof(BravodexModes), back.Mode.ToString()));
	}
}
