using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Host;
using Bravodex.Activities;
using Bravodex.Classes;
using SyraVel;
using Xunit;

public class StartupTests
{
	// Settings saved during one run of the app are there after the next start, which counts
	// one launch more.
	[Fact]
	public void SecondStartFindsTheSettingsTheFirstSaved()
	{
		Environment.SetEnvironmentVariable("BRAVODEX_DATA", Path.Combine(Path.GetTempPath(), "bravodex-test-" + Guid.NewGuid().ToString("N")));
		AppHost.Start(typeof(Bravodex.Resource).Assembly);
		ScreenHost.Ready();
		Assert.Equal(1, ScreenHost.S.LaunchCount);
		Assert.IsNotType<SplashActivity>(AppHost.Front);
		ScreenHost.S.FlagSounds = false;
		ScreenHost.S.ModesUsed.MarkMode(BravodexModes.Ruler);
		ScreenHost.S.Save();
		var first = ScreenHost.S;

		AppHost.Start(typeof(Bravodex.Resource).Assembly);
		ScreenHost.Ready();

		Assert.NotSame(first, ScreenHost.S);
		Assert.Equal(2, ScreenHost.S.LaunchCount);
		Assert.False(ScreenHost.S.FlagSounds);
		Assert.True(ScreenHost.S.ModesUsed.Contains(BravodexModes.Ruler));
		Assert.Equal(first.UserID, ScreenHost.S.UserID);
	}

	// A screen that finds the settings gone (the process was restarted under it) starts the app
	// again: the settings are read back and the main screen replaces it.
	[Fact]
	public void ScreenWithoutSettingsStartsTheAppAgain()
	{
		ScreenHost.Ready();
		var before = ScreenHost.S;
		before.FlagFirstTime = false;
		before.Save();
		ProcessRestarted();

		AppHost.Post(() => Application.Context.StartActivity(typeof(HowWorksActivity)));
		AppHost.RunPending();

		Assert.Empty(AppHost.Errors);
		Assert.NotSame(before, ScreenHost.S);
		Assert.Equal(before.LaunchCount + 1, ScreenHost.S.LaunchCount);
		Assert.IsType<MainActivity>(Assert.Single(AppHost.Activities));
	}

	// A request from another app that starts the app cold (no settings yet) runs the start-up in
	// two stages and then answers the request.
	[Fact]
	public void RequestFromAnotherAppOnAColdStartIsAnswered()
	{
		ScreenHost.Ready();
		ProcessRestarted();

		AppHost.Deliver(new Intent("com.Bravodex.Bravodex.DevList"));

		var notices = new List<string>();
		Assert.True(ScreenHost.WaitFor(() =>
		{
			notices.AddRange(AppHost.TakeNotices());
			return notices.Exists(n => n.StartsWith("result for the calling app: Ok") && n.Contains("DevList=["));
		}));
		Assert.Empty(AppHost.Errors);
		Assert.NotNull(ScreenHost.S);
		// The request's screen has finished; the other tests need the app on screen.
		AppHost.Start(typeof(Bravodex.Resource).Assembly);
		ScreenHost.Ready();
	}

	// As after Android ended the app's process: no screens and no shared state.
	static void ProcessRestarted()
	{
		typeof(GlobalItems).GetProperty("S", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		AppHost.Activities.Clear();
		AppHost.Errors.Clear();
		AppHost.TakeNotices();
	}

	// A share hands the file to another app through a send intent with the FileProvider's
	// content Uri, as the support mail does.
	[Fact]
	public void SharePdfSendsTheFileThroughTheFileProvider()
	{
		ScreenHost.Ready();
		ScreenHost.S.M3DOutputMode = BravodexLib.MyApp.SHARE;
		string path = Path.Combine(AppHost.DataDirectory, "Room.pdf");
		File.WriteAllText(path, "%PDF-1.4");
		AppHost.TakeNotices();

		AppHost.Post(() => UtilityClass.SharePDF(AppHost.Front, path, "Room"));
		AppHost.RunPending();

		string notice = Assert.Single(AppHost.TakeNotices(), n => n.Contains("android.intent.action.SEND_MULTIPLE"));
		Assert.Contains("type=application/pdf", notice);
		Assert.Contains("content://" + AppHost.PackageName + ".fileprovider/" + path.TrimStart('/'), notice);
	}

	[Theory]
	[InlineData("ada@example.org", true)]
	[InlineData("ada@example", false)]
	[InlineData("ada example@example.org", false)]
	[InlineData("@example.org", false)]
	public void IsValidEmail(string email, bool valid)
	{
		Assert.Equal(valid, UtilityClass.IsValidEmail(email));
	}

	[Fact]
	public void RemoveIllegalsInFilenameKeepsOnlyAllowedCharacters()
	{
		Assert.Equal("Room 1 ab.dxf", UtilityClass.RemoveIllegalsInFilename("Room 1 a/b\\:*?\"<>|.dxf"));
		Assert.Equal("", UtilityClass.RemoveIllegalsInFilename("/:?"));
	}

	// The achievement is the highest threshold reached; none below the first.
	[Theory]
	[InlineData(9.9, null)]
	[InlineData(10, 10.0)]
	[InlineData(120, 100.0)]
	[InlineData(1e6, 10000.0)]
	public void GetAchievementTakesTheHighestThresholdReached(double distance, double? value)
	{
		Assert.Equal(value, Achievement.GetAchievement(distance)?.Value);
	}

	// Side 0 is the closing side from the last point back to the first; a tap too far off hits
	// nothing.
	[Fact]
	public void MinDistance2DLinesNumbersTheClosingSideZero()
	{
		var square = new List<double[]> { new[] { 0.0, 0.0 }, new[] { 1.0, 0.0 }, new[] { 1.0, 1.0 }, new[] { 0.0, 1.0 } };
		Assert.Equal(0, UtilityClass.MinDistance2DLines(square, new[] { 0.01, 0.5 }, 0.05));
		Assert.Equal(2, UtilityClass.MinDistance2DLines(square, new[] { 0.99, 0.5 }, 0.05));
		Assert.Equal(-1, UtilityClass.MinDistance2DLines(square, new[] { 0.5, 0.5 }, 0.05));
	}
}
