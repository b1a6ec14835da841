/*
 * Holds the measurements of a circular arc fitted to sampled points. The caller's radius gives the
 * diameter, circumference and area. The first and last sample points form the chord, and the arc
 * angle, arc length and segment area follow from it. The fitting constructor computes the angle
 * first because the other two values depend on it. Every value is also a settable property, which
 * Average uses to sum each field from a zero-initialised instance and then divide by the count.
 */
using System;
using System.Collections.Generic;

namespace SyraVel
{
    public class CircleInfo
    {
        /// <summary>
        /// Starts every field at zero, which Average relies on as its starting totals.
        /// </summary>
        public CircleInfo()
        {
            m_radius = 0.0;
            m_diameter = 0.0;
            m_circumference = 0.0;
            m_area = 0.0;
            m_arcangle = 0.0;
            m_arclength = 0.0;
            m_segmentarea = 0.0;
            m_chordlength = 0.0;
            m_confidence = 0.0;
        }

        /// <summary>
        /// Needs a non-empty points list whose first and last entries are the arc endpoints;
        /// confidence is stored unchanged.
        /// </summary>
        public CircleInfo(double radius, double[] centre, List<double[]> points, double confidence)
        {
            m_radius = radius;
            m_diameter = radius * 2.0;
            m_circumference = 2 * Math.PI * radius;
            m_area = Math.PI * radius * radius;
            // The arc angle is in degrees and must be set before arc length and segment area,
            // which both read it.
            m_arcangle = calcarcangle(radius, centre, points);
            m_arclength = (m_arcangle / 360.0) * m_circumference;
            m_chordlength = calcchordlength(points);
            // Sector area is the fraction angle/360 of the full circle, e.g. radius 1 and 90
            // degrees gives pi/4.
            double tempvalue = (m_area * m_arcangle / 360.0);
            // Subtracts the triangle formed by the centre and the chord, whose height is
            // r·cos(angle/2); for a major arc the cosine is negative, so the triangle is added
            // instead. Example: r = 1, 90 degrees, chord √2 gives pi/4 − 0.5·√2·cos 45° = pi/4 −
            // 0.5 ≈ 0.285.
            m_segmentarea = tempvalue - 0.5 * m_chordlength * m_radius * Math.Cos((m_arcangle / 2.0) * Math.PI / 180.0);
            m_confidence = confidence;
        }

        public double Radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }

        public double Diameter
        {
            get { return m_diameter; }
            set { m_diameter = value; }
        }

        public double Circumference
        {
            get { return m_circumference; }
            set { m_circumference = value; }
        }

        public double Area
        {
            get { return m_area; }
            set { m_area = value; }
        }

        public double ArcAngle
        {
            get { return m_arcangle; }
            set { m_arcangle = value; }
        }

        public double ArcLength
        {
            get { return m_arclength; }
            set { m_arclength = value; }
        }

        public double SegmentArea
        {
            get { return m_segmentarea; }
            set { m_segmentarea = value; }
        }

        public double ChordLength
        {
            get { return m_chordlength; }
            set { m_chordlength = value; }
        }

        public double Confidence
        {
            get { return m_confidence; }
            set { m_confidence = value; }
        }

        /// <summary>
        /// Each field is averaged on its own, so Area is the mean of the input areas, not
        /// recomputed from the mean radius. An empty list gives 0.0 / 0, leaving every field NaN.
        /// </summary>
        public static CircleInfo Average(List<CircleInfo> listCircleInfos)
        {
            CircleInfo aAverage = new CircleInfo();

            // Get Totals 
            foreach (CircleInfo aInfo in listCircleInfos)
            {
                aAverage.Radius += aInfo.Radius;
                aAverage.Diameter += aInfo.Diameter;
                aAverage.Circumference += aInfo.Circumference;
                aAverage.Area += aInfo.Area;
                aAverage.ArcAngle += aInfo.ArcAngle;
                aAverage.ArcLength += aInfo.ArcLength;
                aAverage.ChordLength += aInfo.ChordLength;
                aAverage.SegmentArea += aInfo.SegmentArea;
                aAverage.Confidence += aInfo.Confidence;
            }

            // Get Averages
            aAverage.Radius = aAverage.Radius / listCircleInfos.Count;
            aAverage.Diameter = aAverage.Diameter / listCircleInfos.Count;
            aAverage.Circumference = aAverage.Circumference / listCircleInfos.Count;
            aAverage.Area = aAverage.Area / listCircleInfos.Count;
            aAverage.ArcAngle = aAverage.ArcAngle / listCircleInfos.Count;
            aAverage.ArcLength = aAverage.ArcLength / listCircleInfos.Count;
            aAverage.ChordLength = aAverage.ChordLength / listCircleInfos.Count;
            aAverage.SegmentArea = aAverage.SegmentArea / listCircleInfos.Count;
            aAverage.Confidence = aAverage.Confidence / listCircleInfos.Count;

            return aAverage;
        }

        /// <summary>
        /// Distance between the first and last points, taken by Vector3D over the full point
        /// arrays.
        /// </summary>
        private static double calcchordlength(List<double[]> points)
        {
            double[] a = points[0];
            double[] b = points[points.Count - 1];
            return Vector3D.MagnitudeOf(Vector3D.Subtract(a, b));
        }

        private static double calcarcangle(double radius, double[] centre, List<double[]> points)
        {

            double angle = 0.0;
            double[] A = points[0];
            double[] B = points[points.Count - 1];
            // Chord measured in the XY plane only; the third coordinate is ignored here, unlike in
            // calcchordlength.
            double chlen = Math.Sqrt((B[0] - A[0]) * (B[0] - A[0]) + (B[1] - A[1]) * (B[1] - A[1]));
            // Law of cosines for a triangle with two sides r: c² = 2r²(1 − cos θ). Example: r = 1,
            // c = √2 gives acos(0) = pi/2. Math.Acos returns 0..pi, so this is the minor angle; a
            // chord longer than 2r pushes the argument below −1 and yields NaN.
            angle = Math.Acos(1.0 - (chlen * chlen) / (2.0 * radius * radius));

            // Writes the chord line as m·x + l·y + n = 0 with l = −1, i.e. y = m·x + n, so the
            // loop can use the point-to-line distance formula.
            double m = (A[1] - B[1]) / (A[0] - B[0]);
            int l = -1;
            double n = A[1] - m * A[0];
            bool majorarc = false;

            // A point on the circle farther than r from the chord line must lie beyond the centre,
            // which marks the arc as major. The loop stops before the last two points.
            for (int i = 0; i < points.Count - 2; ++i)
            {
                double[] C = points[i];
                double dist = Math.Abs(m * C[0] + l * C[1] + n) / Math.Sqrt(m * m + l * l);
                if (dist > radius)
                {
                    majorarc = true;
                }
            }
            if (majorarc)
            {
                // Swaps the minor angle for its reflex complement, e.g. 90 degrees becomes 270.
                if (angle < Math.PI)
                {
                    angle = 2.0 * Math.PI - angle;
                }
            }
            return angle * 360.0 / (2.0 * Math.PI);
        }

        double m_radius;
        double m_diameter;
        double m_circumference;
        double m_area;
        double m_arcangle;
        double m_arclength;
        double m_segmentarea;
        double m_chordlength;
        double m_confidence;

    }
}
