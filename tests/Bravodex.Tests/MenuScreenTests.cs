using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Host;
using Bravodex.Activities;
using Xunit;

public class MenuScreenTests
{
	// After the home menu resumes, each shown tile's example picture names a drawable (a hidden
	// tile before it does not stop the pictures), and nothing is logged into the ExceptionList.
	[Fact]
	public void HomeMenuTilesShowTheirExamplePictures()
	{
		ScreenHost.Ready();
		ScreenHost.S.FlagFirstTime = false;
		ISharedPreferences preferences = Application.Context.GetSharedPreferences(Application.Context.PackageName, FileCreationMode.Private);
		((IList)ScreenHost.Global("listExceptions")).Clear();
		preferences.Edit().PutString("ExceptionList", string.Empty).Commit();

		MainActivity main = ScreenHost.Open<MainActivity>();
		AppHost.RunPending(300);
		string[] lines = ScreenPrinter.Describe().Split('\n');
		AppHost.Post(main.Finish);
		AppHost.RunPending();

		List<string> tiles = new List<string>();
		for (int i = 0; i < lines.Length; i++)
			if (lines[i].Contains("  logoAnimation  ImageSwitcher"))
			{
				string tile = lines[i - 1].Trim();
				tiles.Add(tile);
				Assert.True(i + 1 < lines.Length && lines[i + 1].Contains("ImageView  image "), tile + " shows no example picture");
			}
		Assert.Contains(tiles, t => t.StartsWith("miHeight "));
		Assert.Contains(tiles, t => t.StartsWith("miProtractor "));
		Assert.DoesNotContain("NullReferenceException", preferences.GetString("ExceptionList", string.Empty));
	}

	// On the mode options screen a mode card opens its section with its labelled settings on a
	// tap and closes it on the next; the card that opens for the current mode closes and opens
	// again the same way.
	[Fact]
	public void ModeCardsOpenAndCloseTheirSections()
	{
		ScreenHost.Ready();
		ScreenHost.SetGlobal("BravodexMode", "Points3D");
		ActivityMMO options = ScreenHost.Open<ActivityMMO>();
		Assert.Contains("LL_SummaryOverview3DP", ScreenPrinter.Describe());
		Assert.DoesNotContain("LL_SummaryOverviewPolygon", ScreenPrinter.Describe());

		ScreenHost.Tap("CV_PolygonMode");
		string open = ScreenPrinter.Describe();
		Assert.Contains("LL_SummaryOverviewPolygon", open);
		Assert.Matches(new Regex("TV_SummarySettingPolygonClosePath  TextView  \"[^\"]+\""), open);
		Assert.Matches(new Regex("TV_SummarySettingPolygonShowLastLeg  TextView  \"[^\"]+\""), open);
		Assert.Contains("SW_PolygonClosePath  Switch", open);
		Assert.Contains("SW_PolygonShowLastLeg  Switch", open);
		Assert.Equal("-", options.FindViewById<Android.Widget.TextView>(Bravodex.Resource.Id.TV_SummaryExpanderPolygon).Text);

		ScreenHost.Tap("CV_PolygonMode");
		Assert.DoesNotContain("LL_SummaryOverviewPolygon", ScreenPrinter.Describe());
		Assert.Equal("+", options.FindViewById<Android.Widget.TextView>(Bravodex.Resource.Id.TV_SummaryExpanderPolygon).Text);

		ScreenHost.Tap("CV_Points3D");
		Assert.DoesNotContain("LL_SummaryOverview3DP", ScreenPrinter.Describe());
		ScreenHost.Tap("CV_Points3D");
		Assert.Contains("LL_SummaryOverview3DP", ScreenPrinter.Describe());

		AppHost.Post(options.Finish);
		AppHost.RunPending();
	}
}
