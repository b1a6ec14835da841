/*
 * Re-expresses a series of points relative to one reference point, rotates them by a phase derived
 * from one translated point, and then restores the reference offset. FilterByDimension runs this
 * only when the series size and the length of one point pass its checks, and otherwise returns an
 * empty list. AlignPhase does the translation, picks a phase from Atan2 and applies
 * AttitudeMath.QuaternionRelative to each point.
 */
using System;
using System.Collections.Generic;
using SyraVel;
using Newtonsoft.Json;

namespace App
{
    internal static class SeriesExtensions
    {
        public static List<double[]> FilterByDimension(this List<double[]> series)
        {
            // A null series throws here. A series that fails either check yields a new empty list,
            // not null.
            if (series.Count > EmbeddedResources.ReadInt(3493))
            {
                if (series[EmbeddedResources.ReadInt(3497)].Length == EmbeddedResources.ReadInt(3501))
                {
                    return AlignPhase(series);
                }
            }
            return new List<double[]>();
        }

        public static List<double[]> AlignPhase(this List<double[]> series)
        {
            List<double[]> result = new List<double[]>();
            // The caller's arrays are never modified, because every translated point is a new
            // array and the later rotation writes only into those.
            double[] origin = series[EmbeddedResources.ReadInt(3505)];
            foreach (double[] point in series)
            {
                double[] shifted = new double[EmbeddedResources.ReadInt(3509)];
                for (int n = EmbeddedResources.ReadInt(3513); n < EmbeddedResources.ReadInt(3521); n += EmbeddedResources.ReadInt(3517))
                {
                    shifted[n] = point[n] - origin[n];
                }
                result.Add(shifted);
            }
            // The phase comes from the translated point at a looked-up index, measured with Atan2
            // over two of its coordinates.
            double[] first = result[EmbeddedResources.ReadInt(3525)];
            double angle = Math.Atan2(first[EmbeddedResources.ReadInt(3529)], first[EmbeddedResources.ReadInt(3533)]);
            // Of the raw angle and the angle less a fixed offset, the one with the smaller
            // magnitude is kept. For example, a raw angle of 3 against a wrapped value of -1 keeps
            // -1.
            double wrapped = angle - EmbeddedResources.ReadDouble(3537);
            double phase = angle;
            if (Math.Abs(wrapped) < Math.Abs(angle))
                phase = wrapped;
            // Only two slots of rotation are set, and any others stay zero.
            double[] rotation = new double[EmbeddedResources.ReadInt(3545)];
            rotation[EmbeddedResources.ReadInt(3549)] = Math.Cos(phase / EmbeddedResources.ReadDouble(3553));
            rotation[EmbeddedResources.ReadInt(3561)] = Math.Sin(phase / EmbeddedResources.ReadDouble(3565));
            foreach (double[] point in result)
            {
                // QuaternionRelative works on a separate copy. Its result is written back into the
                // translated point with the reference point added, which restores the original
                // offset.
                double[] copy = new double[EmbeddedResources.ReadInt(3573)];
                for (int n = EmbeddedResources.ReadInt(3577); n < EmbeddedResources.ReadInt(3585); n += EmbeddedResources.ReadInt(3581))
                {
                    copy[n] = point[n];
                }
                copy = AttitudeMath.QuaternionRelative(copy, rotation, EmbeddedResources.ReadInt(3589) != 0);
                for (int n = EmbeddedResources.ReadInt(3593); n < EmbeddedResources.ReadInt(3601); n += EmbeddedResources.ReadInt(3597))
                {
                    point[n] = copy[n] + origin[n];
                }
            }
            return result;
        }
    }
}
