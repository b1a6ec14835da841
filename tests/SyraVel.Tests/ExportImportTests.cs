using System.Collections.Generic;
using System.Security.Cryptography;
using SyraVel;
using Xunit;

public class ExportImportTests
{
	private static BravodexThicknessResult MakeResult()
	{
		BravodexResult first = new BravodexResult { FlagWarning = true };
		first.Warnings.Add(BravodexWarnings.CrashImpact);
		BravodexResult second = new BravodexResult { IsRefined = true };
		second.Warnings.Add(BravodexWarnings.Time);
		// Two results are used so that after import the flags of both show, FlagWarning from the
		// first and IsRefined from the second.
		BravodexThicknessResult result = new BravodexThicknessResult(new List<BravodexResult> { first, second });
		result.MovementTime = 2.5;
		result.NumSteps = 2;
		result.MeasurementStatus = StatusFlag.Measurement_complete;
		result.GyroTraces.Add(new double[] { 3, 4, 0, 5 });
		result.Envelope[10] = 40;
		return result;
	}

	[Fact]
	public void ImportWithTheExportUuidGivesTheResultBack()
	{
		// The export is keyed to the uuid passed in, and Import must be given the same uuid.
		string json = MakeResult().Export("user-1");

		BravodexThicknessResult back = BravodexThicknessResult.Import(json, "user-1");

		Assert.True(back.FlagWarning);
		Assert.True(back.IsRefined);
		// The warnings of both results come back in order.
		Assert.Equal(new[] { BravodexWarnings.CrashImpact, BravodexWarnings.Time }, back.Warnings);
		Assert.Equal(2.5, back.MovementTime);
		Assert.Equal(2, back.NumSteps);
		Assert.Equal(StatusFlag.Measurement_complete, back.MeasurementStatus);
		Assert.Equal(new double[] { 3, 4, 0, 5 }, back.GyroTraces[0]);
		Assert.Equal(40, back.Envelope[10]);
	}

	[Fact]
	public void ImportWithAnotherUuidFails()
	{
		string json = MakeResult().Export("user-1");

		// The warning name does not appear as plain text in the export, and a different uuid makes
		// Import throw a CryptographicException.
		Assert.DoesNotContain("CrashImpact", json);
		Assert.ThrowsAny<CryptographicException>(() => BravodexThicknessResult.Import(json, "user-2"));
	}
}
