using Bravodex.Activities;
using Xunit;

public class ModuleListTests
{
	// Each module of the user is a button that opens its details; Add opens pairing.
	[Fact]
	public void ModulesOpenTheirDetailsAndAddPairs()
	{
		ScreenHost.Ready();
		// The module list is process-wide and shared with other tests, so it is cleared first to
		// leave only the two modules added here.
		ScreenHost.Modules.Clear();
		ScreenHost.Modules.Add(ScreenHost.NewModule("Bravodex 030", "BDX1-000030", "C8:4F:1A:30:00:30"));
		ScreenHost.Modules.Add(ScreenHost.NewModule("Bravodex 031", "BDX1-000031", "C8:4F:1A:30:00:31"));
		ScreenHost.Open<ActivityModuleList>();

		ScreenHost.Tap("Bravodex 031");
		Assert.IsType<ActivityModuleDetail>(Android.Host.AppHost.Front);
		Assert.Equal("BDX1-000031", ScreenHost.Member(ScreenHost.Global("SelectedModule"), "SerialNumber"));

		// Reopening the list puts it back in front, because the tap above left the detail screen
		// there.
		ScreenHost.Open<ActivityModuleList>();
		ScreenHost.Tap("butAdd");
		Assert.IsType<ActivityPairBravodex>(Android.Host.AppHost.Front);
	}
}
