/*
 * Computes measures of a traced 2D path, such as length, enclosed area and whether it crosses
 * itself, and can average these over several traces. The point constructor copies the coordinates,
 * then runs calcPerimeter, checkIntersect, closeShape and calcArea in that order, because
 * closeShape reads the perimeter, open length and intersect flag that the earlier steps set.
 * closeShape builds a closed variant by spreading a small end gap along the path, then computes
 * its area. The list constructor averages the scalar measures of existing shapes and flags the
 * result when any trace strays too far from the mean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App;

namespace SyraVel
{
    /// <summary>
    /// Class for shape associated with a movement
    /// </summary>
    public class ShapeDetail
    {
        /// <summary>
        /// Fraction of Perimeter (closing side included) within which an end-to-start gap is
        /// treated as a nearly closed trace, e.g. perimeter 3.42 allows a gap up to 0.1026.
        /// </summary>
        private const double _pointTolerance = 0.03;

        /// <summary>
        /// Copy of the input points; calcPerimeter and calcArea on an empty list throw when
        /// indexing the first point.
        /// </summary>
        private List<double[]> _pointsXY;
        private List<double[]> _pointsXYClosed;
        /// <summary>
        /// Length of the open path only, without the side from the last point back to the first.
        /// </summary>
        private double _perimeterToDate;
        /// <summary>
        /// Open path length plus the closing side, so always at least _perimeterToDate.
        /// </summary>
        private double _perimeter;
        private double _perimeterClosed;
        private double _area;
        private double _areaClosed;
        private List<double> _sideLengths;
        private List<double> _sideLengthsClosed;
        /// <summary>
        /// True when any two non-adjacent sides, including the implied closing side, cross at
        /// interior points.
        /// </summary>
        private bool _intersect;
        private bool _intersectClosed;
        private bool _valid;
        /// <summary>
        /// Set only by the averaging constructor when a trace differs from the mean beyond the
        /// threshold.
        /// </summary>
        private bool _averageBad;

        /// <summary>
        /// Constructor
        /// </summary>
        public ShapeDetail(List<double[]> pointsXY)
        {
            // initialise
            _pointsXY = new List<double[]>();
            _pointsXYClosed = new List<double[]>();
            _sideLengths = new List<double>();
            _sideLengthsClosed = new List<double>();

            // setup
            foreach (var point in pointsXY)
                this.PointsXY.Add(new double[] { point[0], point[1] });

            // Order matters: closeShape needs Perimeter, PerimeterToDate and Intersect already
            // set, and it calls calcArea(false) on the closed points itself.
            calcPerimeter();
            checkIntersect();
            closeShape();
            calcArea();

            // Runs after every measure is computed, so the stored values reflect the unfiltered
            // points.
            this.PointsXY = SeriesExtensions.FilterByDimension(this.PointsXY);
            this.PointsXYClosed = SeriesExtensions.FilterByDimension(this.PointsXYClosed);

            // Only the open-path crossing decides validity; IntersectClosed is not consulted.
            this.Valid = this.Intersect == false;
            this.AverageBad = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ShapeDetail()
        {
            _pointsXY = new List<double[]>(); ;
            _pointsXYClosed = new List<double[]>(); ;
            _sideLengths = new List<double>(); ;
            _sideLengthsClosed = new List<double>(); ;

            // Assigns the fields to themselves, so the result has zero measures, empty lists and
            // Valid false.
            this.Perimeter = _perimeter;
            this.PerimeterClosed = _perimeterClosed;
            this.PerimeterToDate = _perimeterToDate;
            this.Area = _area;
            this.AreaClosed = _areaClosed;
            this.Intersect = _intersect;
            this.Valid = _valid;
            this.AverageBad = _averageBad;
        }

        /// <summary>
        /// Averages several traces with the tolerance the object length average uses: 5% of the
        /// mean, at least 0.025.
        /// </summary>
        public ShapeDetail(List<ShapeDetail> listShapes) : this(listShapes, 0.05, 0.025, 0.025)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ShapeDetail(List<ShapeDetail> listShapes, double avgThresh, double minThreshP, double minThreshA)
        {
            // initialise
            _pointsXY = new List<double[]>();
            _pointsXYClosed  = new List<double[]>();
            _sideLengths = new List<double>();
            _sideLengthsClosed = new List<double>();


            // calculate average
            int count = 0;
            // Reset before summing, since the helper accumulates into these fields.
            _perimeterToDate = 0.0;

            this.Perimeter = 0.0;
            this.Area = 0.0;
            this.Perimeter = 0.0;
            this.Area = 0.0;
            // Intersect is ORed and Valid ANDed, so one crossing or invalid trace carries into the
            // average.
            this.Intersect = false;
            this.Valid = true;

            foreach (var shape in listShapes)
            {
                this.Perimeter += shape.Perimeter;
                this._perimeterToDate += shape._perimeterToDate;
                this.Area += shape.Area;
                // PerimeterClosed and AreaClosed start from the field default of zero before
                // summing.
                this.PerimeterClosed += shape.PerimeterClosed;
                this.AreaClosed += shape.AreaClosed;
                this.Intersect |= shape.Intersect;
                this.Valid &= shape.Valid;
                count++;
            }

            // An empty list makes count zero, so 0/0 leaves every average NaN; the threshold tests
            // then never fire and Valid stays true.
            this.Perimeter /= count;
            this._perimeterToDate /= count;
            this.Area /= count;

            this.PerimeterClosed /= count;
            this.AreaClosed /= count;

            // average bad thresholds
            double threshP = this.Perimeter * avgThresh;
            double threshA = this.Area * avgThresh;
            if (threshP < minThreshP)
                threshP = minThreshP;

            if (threshA < minThreshA)
                threshA = minThreshA;

            // find if average bad
            foreach (var shape in listShapes)
            {
                bool avgBad = false;
                // Only the open Perimeter and Area are compared; the closed measures are averaged
                // but never tested.
                if (Math.Abs(this.Perimeter - shape.Perimeter) > threshP) avgBad = true;
                if (Math.Abs(this.Area - shape.Area) > threshA) avgBad = true;

                if (avgBad)
                {
                    this.AverageBad = true;
                    this.Valid = false;
                    // Stops at the first outlier, since one is enough to mark the average bad.
                    return;
                }
            }
        }
        /// <summary>
        /// The averaging constructor leaves both point lists and side-length lists empty.
        /// </summary>
        public List<double[]> PointsXY { get => _pointsXY; set => _pointsXY = value; }
        public List<double[]> PointsXYClosed { get => _pointsXYClosed; set => _pointsXYClosed = value; }
        public double PerimeterToDate { get => _perimeterToDate; set => _perimeterToDate = value; }
        public double Perimeter { get => _perimeter; set => _perimeter = value; }
        public double PerimeterClosed { get => _perimeterClosed; set => _perimeterClosed = value; }
        public double Area { get => _area; set => _area = value; }
        public double AreaClosed { get => _areaClosed; set => _areaClosed = value; }
        public List<double> SideLengths { get => _sideLengths; set => _sideLengths = value; }
        public List<double> SideLengthsClosed { get => _sideLengthsClosed; set => _sideLengthsClosed = value; }
        public bool Intersect { get => _intersect; set => _intersect = value; }
        public bool IntersectClosed { get => _intersectClosed; set => _intersectClosed = value; }
        public bool Valid { get => _valid; set => _valid = value; }
        public bool AverageBad { get => _averageBad; set => _averageBad = value; }

        /// <summary>
        /// Method for calculating shape area
        /// </summary>
        private void calcArea(bool open = true)
        {
            // Shoelace formula summing (x[i+1]+x[i])*(y[i+1]-y[i]); the unit square
            // (0,0),(1,0),(1,1),(0,1) sums to 2, giving area 1.
            double area = 0.0;
            List<double[]> points = open ? this.PointsXY : this.PointsXYClosed;

            for (int i = 0; i < points.Count - 1; i += 1)
            {
                double part = ((points[i + 1][0] + points[i][0]) * (points[i + 1][1] - points[i][1]));
                area += part;
            }

            // Wrap-around term joins the last point to the first; for a closed list whose last
            // point equals the first it adds zero.
            double part2 = ((points[0][0] + points[points.Count - 1][0]) * (points[0][1] - points[points.Count - 1][1]));
            area += part2;

            if (open)
                this.Area = Math.Abs(area / 2);
            else
                this.AreaClosed = Math.Abs(area / 2);
        }

        /// <summary>
        /// Method for calculating shape perimeter
        /// </summary>
        private void calcPerimeter()
        {
            this.Perimeter = 0.0;
            for (int i = 1; i < this.PointsXY.Count; i++)
            {
                double[] iPoint = this.PointsXY[i - 1];
                // Each side is the length of the difference between consecutive points;
                // SideLengths keeps them in path order.
                double sideLen = AttitudeMath.Norm(AttitudeMath.SubtractVectors(this.PointsXY[i], iPoint));

                this.Perimeter += sideLen;
                this.SideLengths.Add(sideLen);
            }

            // Captured before adding the closing side, so closeShape can scale offsets by the open
            // length alone.
            this.PerimeterToDate = this.Perimeter;

            //close it
            double closeLen = AttitudeMath.Norm(AttitudeMath.SubtractVectors(this.PointsXY[0], this.PointsXY[this.PointsXY.Count - 1]));
            this.Perimeter += closeLen;
            this.SideLengths.Add(closeLen);
        }

        /// <summary>
        /// Method for closing a polygon
        /// </summary>
        private void closeShape()
        {
            // test if perim produces close boundary
            double[] AB = AttitudeMath.SubtractVectors(this.PointsXY[0], this.PointsXY[this.PointsXY.Count - 1]);
            // AB points from the last point to the first; adding it fully to the last point moves
            // it onto the first.
            double AB_Mag = AttitudeMath.Norm(AB);

            if (AB_Mag > 0.0)
            {
                // Example: (0,0),(1,0),(1,1),(0.02,0) has open length about 3.40 and gap 0.02,
                // within 3% of 3.42, so the gap is spread.
                if (AB_Mag <= this.Perimeter * _pointTolerance)
                {
                    this.PointsXYClosed.Clear();
                    this.PointsXYClosed.Add(this.PointsXY[0]);
                    this.SideLengthsClosed.Clear();
                    this.PerimeterClosed = 0.0;

                    double accumPerim = 0.0;
                    for (int i = 1; i < this.PointsXY.Count; i += 1)
                    {
                        double[] newPoint = new double[2];

                        accumPerim += AttitudeMath.Norm(AttitudeMath.SubtractVectors(this.PointsXY[i - 1], this.PointsXY[i]));

                        for (int j = 0; j < 2; j++)
                            newPoint[j] = this.PointsXY[i][j] + AB[j] * accumPerim / this.PerimeterToDate;

                        this.PointsXYClosed.Add(newPoint);

                        double closeLen2 = AttitudeMath.Norm(AttitudeMath.SubtractVectors(this.PointsXYClosed[i - 1], this.PointsXYClosed[i]));
                        // Only Count-1 sides are stored here because the shifted last point
                        // already coincides with the first, unlike the copy branch, whose side
                        // list includes the closing side.
                        this.SideLengthsClosed.Add(closeLen2);
                        this.PerimeterClosed = this.PerimeterClosed + closeLen2;
                    }

                    // No closing side is checked, as the closed path already ends at its start;
                    // IntersectClosed starts false from construction.
                    checkIntersectClosed();
                }
                else
                {
                    this.PointsXYClosed.Clear();
                    this.SideLengthsClosed.Clear();

                    // Gap too large to close, so the closed variant is the open data as is; the
                    // point arrays are shared by reference, not copied.
                    foreach (var point in this.PointsXY)
                        this.PointsXYClosed.Add(point);

                    foreach (var length in this.SideLengths)
                        this.SideLengthsClosed.Add(length);

                    this.PerimeterClosed = this.Perimeter;
                    this.IntersectClosed = this.Intersect;
                }
            }
            else
            {
                // Start and end already coincide (zero gap), so nothing needs shifting.
                this.PointsXYClosed.Clear();
                this.SideLengthsClosed.Clear();

                foreach (var point in this.PointsXY)
                    this.PointsXYClosed.Add(point);

                foreach (var length in this.SideLengths)
                    this.SideLengthsClosed.Add(length);

                this.PerimeterClosed = this.Perimeter;
                this.IntersectClosed = this.Intersect;
            }

            calcArea( false);
        }

        /// <summary>
        /// Method for checking intersect
        /// </summary>
        private void checkIntersect()
        {
            // Each side is tested against every earlier side; once a crossing is found the inner
            // loop is skipped for the remaining sides.
            for (int i = 1; i < this.PointsXY.Count; i++)
            {
                var iLine1 = this.PointsXY[i - 1];
                var iLine2 = this.PointsXY[i];

                if (this.Intersect == false)
                {
                    for (int j = 1; j < i; j++)
                    {
                        var jLine1 = this.PointsXY[j - 1];
                        var jLine2 = this.PointsXY[j];
                        // Adjacent sides share an endpoint, where s or t is 0 or 1, so the strict
                        // bounds in the static test do not report them.
                        this.Intersect |= checkIntersect(iLine1, iLine2, jLine1, jLine2);

                        if (this.Intersect)
                            break;
                    }
                }
            }

            // The implied closing side from the last point to the first is tested against every
            // side, including the two that touch it at its ends.
            var lastLine1 = this.PointsXY[this.PointsXY.Count - 1];
            var lastLine2 = this.PointsXY[0];

            if (this.Intersect == false)
            {
                for (int j = 1; j < this.PointsXY.Count; j++)
                {
                    var jLine1 = this.PointsXY[j - 1];
                    var jLine2 = this.PointsXY[j];
                    this.Intersect |= checkIntersect(lastLine1, lastLine2, jLine1, jLine2);

                    if (this.Intersect)
                        break;
                }
            }
        }

        /// <summary>
        /// Method for checking intersect
        /// </summary>
        private void checkIntersectClosed()
        {
            for (int i = 1; i < this.PointsXYClosed.Count; i++)
            {
                var iLine1 = this.PointsXYClosed[i - 1];
                var iLine2 = this.PointsXYClosed[i];

                if (this.IntersectClosed == false)
                {
                    for (int j = 1; j < i; j++)
                    {
                        var jLine1 = this.PointsXYClosed[j - 1];
                        var jLine2 = this.PointsXYClosed[j];
                        this.IntersectClosed |= checkIntersect(iLine1, iLine2, jLine1, jLine2);

                        if (this.IntersectClosed)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Method for test two vectors intersect
        /// </summary>
        private static bool checkIntersect(double[] p1, double[] p2, double[] p3, double[] p4)
        {
            bool intersect = false;

            // Cross product of the two direction vectors; s is the position along p1-p2 and t
            // along p3-p4 where the lines meet.
            double denom = (p2[0] - p1[0]) * (p4[1] - p3[1]) - (p2[1] - p1[1]) * (p4[0] - p3[0]);

            if (Math.Abs(denom) >= 0.0)
            {
                // Example: (0,0)-(2,2) against (0,2)-(2,0) gives denom -8 and s = t = 0.5, a
                // crossing. Parallel sides give denom zero, so s and t become infinite or NaN and
                // fail the range tests.
                double s = ((p4[1] - p3[1]) * (p3[0] - p1[0]) - (p3[1] - p1[1]) * (p4[0] - p3[0])) / denom;
                double t = ((p3[0] - p1[0]) * (p2[1] - p1[1]) - (p3[1] - p1[1]) * (p2[0] - p1[0])) / denom;

                // Strict bounds count only crossings inside both segments; touching at an endpoint
                // is not an intersection.
                if (s > 0.0)
                    if (s < 1.0)
                        if (t > 0.0)
                            if (t < 1.0)
                                intersect = true;
            }

            return intersect;
        }    

    }
}
