using System;
using System.Globalization;
using Android.OS;

namespace Bravodex.Classes
{
    /// <summary>
    /// The phone the app runs on: its name and case size (mm), looked up by model in a small
    /// table, and the motion thresholds scaled by the sensitivity level.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// Known phones: Build.Model, name, length, width, depth (mm).
        /// </summary>
        private static readonly (string Model, string Name, double Length, double Width, double Depth)[] Phones =
        {
            ("Pixel 3", "Google Pixel 3", 145.6, 68.2, 7.9),
            ("Pixel 4a", "Google Pixel 4a", 144.0, 69.4, 8.2),
            ("SM-G960F", "Samsung Galaxy S9", 147.7, 68.7, 8.5),
            ("SM-G973F", "Samsung Galaxy S10", 149.9, 70.4, 7.8),
            ("SM-A505F", "Samsung Galaxy A50", 158.5, 74.7, 7.7),
        };

        /// <summary>
        /// Threshold multipliers for sensitivity levels 0 (most sensitive to motion) to 3.
        /// </summary>
        private static readonly double[] SensitivityFactors = { 1.0, 1.5, 2.0, 3.0 };

        public string Name { get; }
        public double Length { get; }
        public double Width { get; }
        public double Depth { get; }
        public bool Known { get; }

        /// <summary>
        /// An unknown phone is named by maker and model and gets a typical case size; Known is then
        /// false, so the user is asked for the real size.
        /// </summary>
        public DeviceInfo()
        {
            string model = Build.Model;
            foreach (var phone in Phones)
            {
                if (phone.Model == model)
                {
                    Name = phone.Name;
                    Length = phone.Length;
                    Width = phone.Width;
                    Depth = phone.Depth;
                    Known = true;
                    return;
                }
            }
            Name = Build.Manufacturer + " " + model;
            Length = 150.0;
            Width = 72.0;
            Depth = 8.5;
            Known = false;
        }

        /// <summary>
        /// The calibrated accelerometer threshold scaled by the sensitivity level; a level outside
        /// 0-3 is taken as the nearest one.
        /// </summary>
        public double ThresholdAccel(int level, double cal)
        {
            return cal * SensitivityFactors[Math.Clamp(level, 0, SensitivityFactors.Length - 1)];
        }

        public double ThresholdGyro(int level, double cal)
        {
            return cal * SensitivityFactors[Math.Clamp(level, 0, SensitivityFactors.Length - 1)];
        }

        public override string ToString()
        {
            return $"Name: {Name}\r\n" +
                   $"Known: {Known.ToString(CultureInfo.InvariantCulture)}\r\n" +
                   $"Case (mm): {Length.ToString("N1", CultureInfo.InvariantCulture)} x {Width.ToString("N1", CultureInfo.InvariantCulture)} x {Depth.ToString("N1", CultureInfo.InvariantCulture)}\r\n";
        }
    }
}
