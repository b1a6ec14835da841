using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.Host;
using Bravodex.Activities;
using Bravodex.Classes;
using Bravodex.Model;
using Microsoft.AspNetCore.Builder;
using Xunit;

// The app on the host of the Android stand-in, for tests of single screens: shared state of
// GlobalItems (internal to the app) is reached by reflection.
static class ScreenHost
{
	const BindingFlags Statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

	// Starts the app once (fresh data folder) and waits until the splash has handed over.
	public static void Ready()
	{
		if (AppHost.AppAssembly == null)
		{
			Environment.SetEnvironmentVariable("BRAVODEX_DATA", Path.Combine(Path.GetTempPath(), "bravodex-test-" + Guid.NewGuid().ToString("N")));
			AppHost.Start(typeof(Bravodex.Resource).Assembly);
		}
		for (int i = 0; i < 50 && AppHost.Front is SplashActivity; i++)
			AppHost.RunPending(100);
	}

	public static BravodexSettings S
	{
		get { return (BravodexSettings)typeof(GlobalItems).GetProperty("S", Statics).GetValue(null); }
	}

	public static IList Modules
	{
		get { return (IList)typeof(GlobalItems).GetField("Bravodexs", Statics).GetValue(null); }
	}

	public static object Global(string name)
	{
		MemberInfo member = typeof(GlobalItems).GetMember(name, Statics).Single();
		return member is FieldInfo field ? field.GetValue(null) : ((PropertyInfo)member).GetValue(null);
	}

	public static void SetGlobal(string name, object value)
	{
		MemberInfo member = typeof(GlobalItems).GetMember(name, Statics).Single();
		if (member is FieldInfo field)
			field.SetValue(null, value is string text && field.FieldType.IsEnum ? Enum.Parse(field.FieldType, text) : value);
		else
			((PropertyInfo)member).SetValue(null, value);
	}

	public static object NewModule(string name, string serialNumber, string mac)
	{
		Type type = typeof(GlobalItems).Assembly.GetType("Bravodex.Model.BravodexModule");
		object module = Activator.CreateInstance(type, true);
		type.GetProperty("Name").SetValue(module, name);
		type.GetProperty("SerialNumber").SetValue(module, serialNumber);
		type.GetProperty("MAC").SetValue(module, mac);
		type.GetProperty("LastValidation").SetValue(module, DateTime.Now);
		return module;
	}

	// Module 30 of the stand-in, alone in the user's list and selected, with its detail screen open.
	public static object OpenModuleDetail()
	{
		Ready();
		object module = NewModule("Bravodex 030", "BDX1-000030", "C8:4F:1A:30:00:30");
		Modules.Clear();
		Modules.Add(module);
		SetGlobal("SelectedModule", module);
		Open<ActivityModuleDetail>();
		return module;
	}

	// Saved measurements Deck and Hall, alone in the store, and the list's filters set to show them
	// (the list filters on the mode and name kept from its last use).
	public static SavedMeasurementsSQLite SavedList()
	{
		Ready();
		var db = (SavedMeasurementsSQLite)Global("SMFDB");
		foreach (SavedMeasurementFull old in db.ListAll())
			db.Delete(old.Id);
		SetGlobal("ModeFilter", SyraVel.BravodexModes.Universal);
		SetGlobal("NameFilter", "");
		db.Store(new SavedMeasurementFull { Name = "Deck", Mode = "Universal", ValueString = "3.21 m", DateTime = DateTime.Now, Data = "" });
		db.Store(new SavedMeasurementFull { Name = "Hall", Mode = "Universal", ValueString = "1.50 m", DateTime = DateTime.Now, Data = "" });
		return db;
	}

	public static object Member(object item, string name)
	{
		return item.GetType().GetProperty(name).GetValue(item);
	}

	// Starts a screen above the front one, as its callers do.
	public static T Open<T>()
	{
		AppHost.Post(() => AppHost.Front.StartActivity(typeof(T)));
		AppHost.RunPending();
		return Assert.IsType<T>(AppHost.Front);
	}

	public static void Tap(string target)
	{
		Assert.Null(HostUser.Tap(target));
		AppHost.RunPending();
	}

	// Runs the UI loop until the condition holds or about ten seconds have passed.
	public static bool WaitFor(Func<bool> condition)
	{
		for (int i = 0; i < 100 && !condition(); i++)
			AppHost.RunPending(100);
		return condition();
	}

	// The measuring service replacement on a free loopback port with a fresh data file;
	// MEASURING_SERVICE_URL points at it.
	public static async Task<WebApplication> StartService()
	{
		string dataPath = Path.Combine(Path.GetTempPath(), "measuring-" + Guid.NewGuid().ToString("N") + ".json");
		WebApplication app = MeasuringService.Program.CreateApp(new[] { "--urls", "http://127.0.0.1:0", "--data", dataPath, "--Logging:LogLevel:Default", "Warning" });
		await app.StartAsync();
		Environment.SetEnvironmentVariable("MEASURING_SERVICE_URL", app.Urls.First());
		return app;
	}
}
