using System.Diagnostics;
using System.Threading.Tasks;
using Android.Host;
using Bravodex;
using Bravodex.Activities;
using Bravodex.Classes;
using Bravodex.Model;
using SyraVel;
using Xunit;

// The host acting as a user on screens that ask more of it: a screen whose UI loop is never quiet,
// a long tap on a list row, typing into a dialog's text box that the app makes in code.
public class HostCommandTests
{
	// The module's detail screen polls the module every 1250 ms through the UI loop; a bounded run
	// (the host's `wait MS`) still returns after about its time, having run what came meanwhile.
	[Fact]
	public async Task BoundedRunReturnsOnTheBusyModuleDetail()
	{
		ScreenHost.OpenModuleDetail();

		Stopwatch clock = Stopwatch.StartNew();
		Task run = Task.Run(() => AppHost.RunPending(4000, 4000));
		Assert.Same(run, await Task.WhenAny(run, Task.Delay(8000)));
		Assert.InRange(clock.ElapsedMilliseconds, 3900, 6000);
		Assert.Contains("TV_BattVolt  TextView  \"Battery: 3.92 V\"", ScreenPrinter.Describe());
		HostUser.Back();
		AppHost.RunPending(200, 2000);
	}

	// A long tap on a row's text opens the rename dialog of its measurement; the new name typed into
	// the dialog's text box, found by its hint, is stored and shown.
	[Fact]
	public void HoldOnARowRenamesItsMeasurement()
	{
		SavedMeasurementsSQLite db = ScreenHost.SavedList();
		var screen = ScreenHost.Open<ActivitySavedMeasurements>();

		Assert.Null(HostUser.Hold("Deck"));
		Assert.Null(HostUser.Type(screen.GetString(Resource.String.smf_msg_ex), "Deck North"));
		ScreenHost.Tap(screen.GetString(Resource.String.smf_confirm));

		Assert.Contains("tvName  TextView  \"Deck North\"", ScreenPrinter.Describe());
		Assert.Contains(db.ListAll(), m => m.Name == "Deck North");
		HostUser.Back();
		AppHost.RunPending();
	}

	// The name filter's text box has no id and no hint: "-" is the dialog's only text box. The
	// typed text narrows the list.
	[Fact]
	public void TypedNameFilterNarrowsTheList()
	{
		ScreenHost.SavedList();
		var screen = ScreenHost.Open<ActivitySavedMeasurements>();

		ScreenHost.Tap("ButtonFilterName");
		Assert.Null(HostUser.Type("-", "Hal"));
		ScreenHost.Tap(screen.GetString(Resource.String.bravodex_ok));

		Assert.True(ScreenHost.WaitFor(() => !ScreenPrinter.Describe().Contains("\"Deck\"")));
		Assert.Contains("tvName  TextView  \"Hall\"", ScreenPrinter.Describe());
		ScreenHost.SetGlobal("NameFilter", "");
		HostUser.Back();
		AppHost.RunPending();
	}

	// With no mode filter the mode dialog shows the first mode of its wheel; OK unturned filters on
	// that mode.
	[Fact]
	public void ModeFilterTakesTheShownModeWhenConfirmedUnturned()
	{
		SavedMeasurementsSQLite db = ScreenHost.SavedList();
		db.Store(new SavedMeasurementFull { Name = "Yard", Mode = "Area", ValueString = "12.00 m²", DateTime = System.DateTime.Now, Data = "" });
		ScreenHost.SetGlobal("ModeFilter", BravodexModes.NotSelected);
		var screen = ScreenHost.Open<ActivitySavedMeasurements>();

		ScreenHost.Tap("ButtonFilterMode");
		ScreenHost.Tap(screen.GetString(Resource.String.bravodex_ok));

		Assert.True(ScreenHost.WaitFor(() => ScreenPrinter.Describe().Contains("tvName  TextView  \"Yard\"")));
		Assert.DoesNotContain("\"Deck\"", ScreenPrinter.Describe());
		HostUser.Back();
		AppHost.RunPending();
	}
}
