// Part of the Android stand-in, with no Android counterpart: reads the motion sample file that the
// phone's sensors (SensorManager) and the motion module stand-in (Android.Bluetooth.MotionModule)
// play back. A setting (environment variable) names the file; without it the stand-in's own
// motion_samples.csv is used. Each line is t (s), ax, ay, az (m/s²), gx, gy, gz (rad/s); lines
// that do not start with a number (the header) are skipped.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Android.Hardware
{
	internal static partial class SampleFile
	{
		internal const string DefaultName = "motion_samples.csv";

		internal static double[][] Load(string setting)
		{
			string path = Environment.GetEnvironmentVariable(setting);
			if (string.IsNullOrEmpty(path))
			{
				path = Path.Combine(AppContext.BaseDirectory, DefaultName);
			}
			return File.ReadLines(path)
				.Where(line => line.Length > 0 && (char.IsDigit(line[0]) || line[0] == '-' || line[0] == '.'))
				.Select(line => line.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray())
				.ToArray();
		}

		/// <summary>Time from the first row to the first row of the next pass, when the file loops.</summary>
		internal static double Period(double[][] rows)
		{
			return rows[rows.Length - 1][0] - rows[0][0] + (rows[1][0] - rows[0][0]);
		}
	}
}
