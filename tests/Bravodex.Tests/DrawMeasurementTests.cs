using System.Collections.Generic;
using System.IO;
using Android.Host;
using Android.Views;
using Android.Widget;
using Bravodex;
using Bravodex.Activities;
using Bravodex.Classes;
using Bravodex.Model;
using Bravodex.Views;
using SkiaSharp;
using SkiaSharp.Views.Android;
using SyraVel;
using Xunit;

// The drawing screen and its exports, the guide overlay and the saved-measurements list, run on the host.
public class DrawMeasurementTests
{
	/// <summary>
	/// Every export in this file is read back from here: external storage, then "bravodex", then
	/// UtilityClass.ExportPath.
	/// </summary>
	static string ExportFolder => Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "bravodex", UtilityClass.ExportPath);

	// A measurement of 3D points, made through the app's Measurement class.
	static Measurement PointsMeasurement(BravodexModes mode, string name)
	{
		// The constructor gets an empty list, so the three points below are the only ones in the
		// result.
		BravodexPoints3DResult result = new BravodexPoints3DResult(new List<BravodexPoints3DResult>());
		result.PointsOpen.Add(new double[] { 0, 0, 0 });
		// Worked numbers in the 0.01 ft unit: 1 m gives 3.28, 0.5 m gives 1.64 and 2 m gives 6.56.
		result.PointsOpen.Add(new double[] { 1, 0, 0.5 });
		result.PointsOpen.Add(new double[] { 1, 2, 0.5 });
		return new Measurement(0, true, mode) { Result = result, Name = name };
	}

	[Fact]
	public void CadExportsWriteThePointsInTheExportUnit()
	{
		ScreenHost.Ready();
		// The export unit is global. It is put back at 318, before the asserts, so a failing
		// assert does not leave feet in force for other tests.
		UnitLinear unit = GlobalItems.Unit_LinearExport;
		GlobalItems.Unit_LinearExport = Units.ListLinearUnits.Find(u => u.Id == 3000); // 0.01 ft
		Measurement m = PointsMeasurement(BravodexModes.POINTS3D, "pts");
		var activity = (Android.Support.V7.App.AppCompatActivity)AppHost.Front;

		// The 3D and 2D exports write the same pts.DXF, so each file is read before the next
		// export overwrites it.
		m.ExportCAD(activity, 1, true, m.Name);
		string dxf = File.ReadAllText(Path.Combine(ExportFolder, "pts.DXF"));
		m.ExportCAD(activity, 2, true, m.Name);
		string dxf2D = File.ReadAllText(Path.Combine(ExportFolder, "pts.DXF"));
		m.ExportCAD(activity, 3, true, m.Name);
		string[] csv = File.ReadAllLines(Path.Combine(ExportFolder, "pts.CSV"));
		GlobalItems.Unit_LinearExport = unit;

		// 1 m is 3.28 ft. The lines join the points in order in 3D; the 2D points lie on the XY plane.
		Assert.Contains("$INSUNITS\r\n 70\r\n2\r\n", dxf);
		// Three points joined in order give two LINE entities.
		Assert.Equal(2, dxf.Split("\r\nLINE\r\n").Length - 1);
		// Group 8 is the layer, 10/20/30 the start point and 11/21/31 the end point. This is the
		// line from point 2 to point 3.
		Assert.Contains("LINE\r\n  8\r\n0\r\n 10\r\n3.28\r\n 20\r\n0.0\r\n 30\r\n1.64\r\n 11\r\n3.28\r\n 21\r\n6.56\r\n 31\r\n1.64\r\n", dxf);
		Assert.EndsWith("  0\r\nEOF\r\n", dxf);
		Assert.Equal(3, dxf2D.Split("\r\nPOINT\r\n").Length - 1);
		// In the 2D file point 3 keeps X and Y but its Z of 1.64 becomes 0.0.
		Assert.Contains("POINT\r\n  8\r\n0\r\n 10\r\n3.28\r\n 20\r\n6.56\r\n 30\r\n0.0\r\n", dxf2D);
		// The CSV header carries the unit, and the values have two decimals.
		Assert.Equal(new[] { "Point,X (ft),Y (ft),Z (ft)", "1,0.00,0.00,0.00", "2,3.28,0.00,1.64", "3,3.28,6.56,1.64" }, csv);
	}

	// The export buttons ask for a subscription, which the measuring service never grants: the
	// licence check stays in force and the export stops at its dialog.
	[Fact]
	public void DrawScreenDrawsAndExportAsksForASubscription()
	{
		ScreenHost.Ready();
		ScreenHost.SetGlobal("BravodexMode", BravodexModes.Traj3D);
		ScreenHost.SetGlobal("Measurements", new List<Measurement> { PointsMeasurement(BravodexModes.Traj3D, "drawn") });
		// Cleared here so the check at 342 sees only errors raised by opening this screen.
		AppHost.Errors.Clear();

		var screen = ScreenHost.Open<ActivityDrawMeasurement>();

		Assert.Empty(AppHost.Errors);
		SKCanvasView canvas = screen.FindViewById<SKCanvasView>(Resource.Id.skiaview);
		using (SKBitmap frame = SKBitmap.FromImage(canvas.Snapshot))
			Assert.Equal(new SKColor(0xF5, 0xF5, 0xF5), frame.GetPixel(frame.Width / 2, frame.Height / 2));

		ScreenHost.Tap("buttonExport");
		Assert.Contains("Subscription needed", ScreenPrinter.Describe());
		// No picture is written, because the export stops at the subscription dialog.
		Assert.False(File.Exists(Path.Combine(ExportFolder, "drawn.png")));
		// The dialog is dismissed and pending work is run, so the next test does not start on this
		// screen.
		AppHost.TopDialog.Dismiss();
		HostUser.Back();
		AppHost.RunPending();
	}

	[Fact]
	public void GuideStepsThroughTheUniversalScreen()
	{
		ScreenHost.Ready();
		AppHost.Errors.Clear();
		var screen = ScreenHost.Open<UniversalBravodexActivity>();

		ScreenHost.Tap("buttonLeft");
		ScreenHost.Tap("MainHelpRadioButtonGuide");

		GuideView guide = screen.FindViewById<GuideView>(Resource.Id.overlayGuide);
		TextView text = screen.FindViewById<TextView>(Resource.Id.tvCMainText);
		var texts = new List<string>();
		// The cap of 30 ends the loop even if the guide never hides. The expected count is 13.
		while (guide.Visibility == ViewStates.Visible && texts.Count < 30)
		{
			texts.Add(text.Text);
			ScreenHost.Tap("bCNext");
		}
		Assert.Empty(AppHost.Errors);
		Assert.Equal(13, texts.Count);
		Assert.Equal(screen.GetString(Resource.String.guide_video), texts[0]);
		HostUser.Back();
		AppHost.RunPending();
	}

	[Fact]
	public void SavedMeasurementsListShowsItsRows()
	{
		ScreenHost.SavedList();
		AppHost.Errors.Clear();

		ScreenHost.Open<ActivitySavedMeasurements>();

		string screen = ScreenPrinter.Describe();
		Assert.Empty(AppHost.Errors);
		Assert.Contains("Deck", screen);
		Assert.Contains("3.21 m", screen);
		Assert.Contains("Hall", screen);
		// A tap selects the row, which lets it be opened.
		ImageButton open = AppHost.Front.FindViewById<ImageButton>(Resource.Id.ButtonOpen);
		// Open stays disabled until a row is selected.
		Assert.False(open.Enabled);
		ScreenHost.Tap("Deck");
		Assert.True(open.Enabled);
		HostUser.Back();
		AppHost.RunPending();
	}
}
