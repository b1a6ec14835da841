using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using IxMilia.Dxf;
using IxMilia.Dxf.Entities;

namespace Bravodex.Classes
{
    /// <summary>
    /// Writes exported points to the export folder (bravodex/ExportPath on external storage) in
    /// the chosen linear unit, and returns the full path of the file written.
    /// </summary>
    public static class BravodexCAD
    {
        /// <summary>
        /// 3D lines joining each point to the next.
        /// </summary>
        public static string GenerateDXF(List<BravodexCADPoint> points, UnitLinear unit, string fileName)
        {
            DxfFile dxf = NewDxfFile(unit);
            for (int i = 1; i < points.Count; i++)
            {
                dxf.Entities.Add(new DxfLine(ToDxfPoint(points[i - 1], unit, true), ToDxfPoint(points[i], unit, true)));
            }
            return SaveDxf(dxf, fileName);
        }

        /// <summary>
        /// 2D points, on the XY plane.
        /// </summary>
        public static string GenerateDXF2D(List<BravodexCADPoint> points, UnitLinear unit, string fileName)
        {
            DxfFile dxf = NewDxfFile(unit);
            foreach (BravodexCADPoint p in points)
            {
                dxf.Entities.Add(new DxfModelPoint(ToDxfPoint(p, unit, false)));
            }
            return SaveDxf(dxf, fileName);
        }

        /// <summary>
        /// One row a point: its number, X, Y and Z and, when errors are given, the error of the
        /// point with the same index.
        /// </summary>
        public static string GenerateCSV(List<BravodexCADPoint> points, List<double[]> errors, UnitLinear unit, string fileName)
        {
            StringBuilder sb = new StringBuilder();
            string u = " (" + unit.Display + ")";
            sb.Append("Point,X" + u + ",Y" + u + ",Z" + u);
            if (errors != null)
            {
                sb.Append(",Error X" + u + ",Error Y" + u + ",Error Z" + u);
            }
            sb.Append("\r\n");

            for (int i = 0; i < points.Count; i++)
            {
                sb.Append((i + 1).ToString(CultureInfo.InvariantCulture));
                foreach (double v in points[i].xyz)
                {
                    sb.Append("," + Convert(v, unit).ToString("F" + unit.Digits, CultureInfo.InvariantCulture));
                }
                if (errors != null && i < errors.Count)
                {
                    foreach (double v in errors[i])
                    {
                        sb.Append("," + Convert(v, unit).ToString("F" + unit.Digits, CultureInfo.InvariantCulture));
                    }
                }
                sb.Append("\r\n");
            }

            string path = GetExportFilePath(fileName);
            File.WriteAllText(path, sb.ToString());
            return path;
        }

        private static DxfFile NewDxfFile(UnitLinear unit)
        {
            DxfFile dxf = new DxfFile();
            switch (unit.UnitForDXF)
            {
                case "meter":
                    dxf.Header.DefaultDrawingUnits = DxfUnits.Meters;
                    break;
                case "feet":
                    dxf.Header.DefaultDrawingUnits = DxfUnits.Feet;
                    break;
                case "inch":
                    dxf.Header.DefaultDrawingUnits = DxfUnits.Inches;
                    break;
            }
            return dxf;
        }

        private static DxfPoint ToDxfPoint(BravodexCADPoint p, UnitLinear unit, bool withZ)
        {
            return new DxfPoint(Convert(p.xyz[0], unit), Convert(p.xyz[1], unit), withZ ? Convert(p.xyz[2], unit) : 0);
        }

        private static string SaveDxf(DxfFile dxf, string fileName)
        {
            string path = GetExportFilePath(fileName);
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                dxf.Save(stream);
            }
            return path;
        }

        private static string GetExportFilePath(string fileName)
        {
            string dirPath = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "bravodex", UtilityClass.ExportPath);
            Directory.CreateDirectory(dirPath);
            return Path.Combine(dirPath, fileName);
        }

        /// <summary>
        /// Metres to the unit, rounded to its step and to its digits.
        /// </summary>
        private static double Convert(double value, UnitLinear unit)
        {
            return System.Math.Round(unit.ConvertDouble(value), unit.Digits);
        }
    }
}
