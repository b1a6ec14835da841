using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Host;
using Bravodex.Activities;
using Bravodex.Classes;
using Newtonsoft.Json.Linq;
using Xunit;

// The link to the motion module: the module stand-in of the Android stand-in (by default module 30
// of the measuring service's seed, firmware 2.16, 3.92 V, -58 dBm) heard and answering through the
// app's BravodexBluetooth.
public class ModuleLinkTests
{
	// Pairing scans, lists the module with its signal (-58 dBm: four bars) and stores the choice.
	[Fact]
	public void PairingListsTheModuleAndStoresTheChoice()
	{
		ScreenHost.Ready();
		ScreenHost.S.BleDeviceName = "";
		ScreenHost.S.FlagUseBLE = false;
		ScreenHost.Open<ActivityPairBravodex>();

		Assert.True(ScreenHost.WaitFor(() => ScreenPrinter.Describe().Contains("\"Bravodex 030\"")));
		Assert.Contains("iv_SignalImage  ImageView  image ts_four_lines", ScreenPrinter.Describe());
		ScreenHost.Tap("Bravodex 030");

		string prefs = File.ReadAllText(Path.Combine(AppHost.DataDirectory, "shared_prefs", AppHost.PackageName + ".json"));
		JObject settings = JObject.Parse((string)JObject.Parse(prefs)["BravodexSettings"]);
		Assert.Equal("Bravodex 030", (string)settings["BleDeviceName"]);
		Assert.True((bool)settings["FlagUseBLE"]);
	}

	// The detail screen connects to the module and shows its state, battery and firmware; the
	// firmware decides the module's data format. A password typed there is kept on leaving, and
	// with no module at all the screen closes.
	[Fact]
	public void ModuleDetailShowsConnectionBatteryAndFirmware()
	{
		object module = ScreenHost.OpenModuleDetail();

		Assert.True(ScreenHost.WaitFor(() => ScreenPrinter.Describe().Contains("\"Firmware: 2.16\"")));
		string screen = ScreenPrinter.Describe();
		Assert.Contains("TV_ConnStatus  TextView  \"Connected\"", screen);
		Assert.Contains("TV_BattVolt  TextView  \"Battery: 3.92 V\"", screen);
		Assert.True((bool)ScreenHost.Member(module, "UseFloatFormat"));

		Assert.Null(HostUser.Type("ET_Password", "typed2"));
		HostUser.Back();
		AppHost.RunPending();
		Assert.Equal("typed2", ScreenHost.Member(module, "Password"));

		ScreenHost.Modules.Clear();
		ScreenHost.SetGlobal("SelectedModule", null);
		AppHost.Errors.Clear();
		AppHost.Post(() => AppHost.Front.StartActivity(typeof(ActivityModuleDetail)));
		AppHost.RunPending();
		Assert.Empty(AppHost.Errors);
		Assert.IsNotType<ActivityModuleDetail>(AppHost.Front);
		ScreenHost.Modules.Add(module);
		ScreenHost.SetGlobal("SelectedModule", module);
	}

	// Starting a measurement with the module builds the engine first; its missing embedded
	// resources stop the start there, an error the app does not catch, so the host reports it.
	[Fact]
	public void MeasuringWithTheModuleStopsAtTheEngineSetup()
	{
		ScreenHost.Ready();
		ScreenHost.S.BleDeviceName = "Bravodex 030";
		ScreenHost.S.FlagUseBLE = true;
		AppHost.Errors.Clear();
		AppHost.TakeNotices();
		ScreenHost.Open<MeasuringActivity>();

		Exception error = Assert.Single(AppHost.Errors);
		Assert.IsType<TypeInitializationException>(error);
		Assert.Contains("App.EmbeddedResources", error.Message);
		Assert.Contains("SensorHandler.Start", error.StackTrace);
		Assert.Contains(AppHost.TakeNotices(), n => n.StartsWith("error: TypeInitializationException"));
		Assert.Contains("textInstruction  TextView  \"Waiting for the module...\"", ScreenPrinter.Describe());
	}

	// A packet of float firmware holds 5 samples, one of the older integer firmware 10; each
	// becomes an accelerometer and a gyroscope reading a sample interval apart, and consecutive
	// packets follow on without a gap.
	[Theory]
	[InlineData("2.16", 5)]
	[InlineData("1.11", 10)]
	public void PacketsSplitIntoTheirSamples(string firmware, int samples)
	{
		Environment.SetEnvironmentVariable("MOTION_MODULE_FIRMWARE", firmware);
		var ble = new BravodexBluetooth();
		var packets = new BlockingCollection<BravodexDataPacket>();
		ble.Connected += (s, connected) => ble.RequestMeasuring();
		ble.DataEvent += (s, packet) => packets.Add(packet);
		try
		{
			ble.StartBLE("Bravodex 030");
			Assert.True(packets.TryTake(out BravodexDataPacket first, 5000));
			Assert.True(packets.TryTake(out BravodexDataPacket second, 5000));

			List<object[]> readings = Split(first, 0.01);
			Assert.Equal(2 * samples, readings.Count);
			for (int n = 0; n < samples; n++)
			{
				Assert.Equal(new object[] { SyraVel.SensorType.Accelerometer, first.Timestamp + n * 0.01 }, readings[2 * n].Take(2));
				Assert.Equal(new object[] { SyraVel.SensorType.Gyroscope, first.Timestamp + n * 0.01 }, readings[2 * n + 1].Take(2));
			}
			Assert.Equal(9.8, ((double[])readings[0][2])[2], 1);
			Assert.Equal(first.Timestamp + samples * 0.01, second.Timestamp, 6);
		}
		finally
		{
			ble.Stop();
			Environment.SetEnvironmentVariable("MOTION_MODULE_FIRMWARE", null);
		}
	}

	// The packet's readings as { type, timestamp, data }, through its internal EnqueueSensorData.
	static List<object[]> Split(BravodexDataPacket packet, double dt)
	{
		Type reading = typeof(BravodexDataPacket).Assembly.GetType("Bravodex.Classes.SensorDataObject");
		object queue = Activator.CreateInstance(typeof(ConcurrentQueue<>).MakeGenericType(reading));
		typeof(BravodexDataPacket).GetMethod("EnqueueSensorData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(packet, new[] { queue, dt });
		FieldInfo[] fields = new[] { "type", "timestamp", "data" }.Select(f => reading.GetField(f, BindingFlags.Instance | BindingFlags.NonPublic)).ToArray();
		return ((IEnumerable)queue).Cast<object>().Select(r => fields.Select(f => f.GetValue(r)).ToArray()).ToList();
	}
}
