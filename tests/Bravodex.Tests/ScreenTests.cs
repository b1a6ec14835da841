using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;
using Bravodex.Activities;
using Xunit;

public class ScreenTests
{
	// The splash is the start (StartTests); a module's detail opens from the module list with its
	// module (ModuleLinkTests).
	public static IEnumerable<object[]> Screens()
	{
		return typeof(SplashActivity).Assembly.GetTypes()
			.Where(t => typeof(Android.App.Activity).IsAssignableFrom(t) && !t.IsAbstract
				&& t != typeof(SplashActivity) && t != typeof(ActivityModuleDetail))
			.Select(t => new object[] { t.Name });
	}

	// Each screen's layout inflates on the host and every view the screen looks up is found with the
	// type it is taken as; a screen that starts measuring stops at the engine's missing resources.
	[Theory]
	[MemberData(nameof(Screens))]
	public void ScreenOpens(string name)
	{
		ScreenHost.Ready();
		Type type = typeof(SplashActivity).Assembly.GetTypes().Single(t => t.Name == name);
		AppHost.Errors.Clear();
		List<Android.App.Activity> before = AppHost.Activities.ToList();

		AppHost.Post(() => AppHost.Front.StartActivity(type));
		AppHost.RunPending();

		List<Exception> errors = AppHost.Errors.Where(e => !(e is TypeInitializationException)).ToList();
		foreach (Android.App.Activity opened in AppHost.Activities.Except(before).ToList())
			AppHost.Post(opened.Finish);
		AppHost.Dialogs.Clear();
		AppHost.RunPending();
		AppHost.Errors.Clear();
		Assert.Empty(errors);
	}
}
