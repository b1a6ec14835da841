using System;
using System.IO;
using Android.Host;
using Bravodex.Activities;
using Xunit;

// The app's tests share the one host of the Android stand-in, whose state is process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	// The host starts SplashActivity (MainLauncher); the start-up work then hands over to the first
	// screen, which must come up with its views.
	[Fact]
	public void StartShowsTheFirstScreenAfterTheSplash()
	{
		Environment.SetEnvironmentVariable("BRAVODEX_DATA", Path.Combine(Path.GetTempPath(), "bravodex-test-" + Guid.NewGuid().ToString("N")));

		AppHost.Start(typeof(Bravodex.Resource).Assembly);
		for (int i = 0; i < 50 && AppHost.Front is SplashActivity; i++)
			AppHost.RunPending(100);

		Assert.Empty(AppHost.Errors);
		Assert.NotNull(AppHost.Front);
		Assert.IsNotType<SplashActivity>(AppHost.Front);
		string screen = ScreenPrinter.Describe();
		Assert.StartsWith("== " + AppHost.Front.GetType().Name + " ==", screen);
		Assert.True(screen.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length > 1, screen);
	}

	// On the first run the phone's sensor screen leads on to the units; back on it, Next opens the
	// units once again.
	[Fact]
	public void PhoneSupportNextOpensTheUnitsOnceAfterAReturn()
	{
		ScreenHost.Ready();
		ScreenHost.S.FlagFirstTime = true;
		ScreenHost.SetGlobal("FlagBackToMeasureUsing", false);
		ScreenHost.Open<ActivityPhoneSupport>();
		ScreenHost.Tap("btn_next");
		HostUser.Back();
		AppHost.RunPending();

		ScreenHost.Tap("btn_next");

		Assert.Single(AppHost.Activities, a => a is WelcomeUnitsActivity);
		HostUser.Back();
		HostUser.Back();
		AppHost.RunPending();
	}
}
