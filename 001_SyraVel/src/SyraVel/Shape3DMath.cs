/*
 * Fits simple shapes to 3D point lists with a least-squares curve fitter, and computes centres of
 * point sets. FindCircle mean-centres the points and estimates a plane normal from their second
 * moments. It then turns each original point with a rotation built from that normal and the z
 * axis, and hands the result to Points2Circle, which fits a centre to the x and y coordinates and
 * scores the fit. The residual callbacks given to CurveFitter.Fit read the point list from their
 * vdata argument and write one value per point into output.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using App;
namespace SyraVel
{
    public static class Shape3DMath
    {
        public static void FindShape(List<Double[]> points)
        {

        }

        /// <summary>
        /// Returns null when fewer than five points are given or when no normal is found. The
        /// normal comes from mean-centred copies, but the rotation is applied to the original
        /// points, so any offset of the set stays in the coordinates Points2Circle sees.
        /// </summary>
        public static CircleInfo FindCircle(List<Double[]> points)
        {
            CircleInfo Circle = null;
            if (points.Count >= 5)
            {
                Double[] Normal = CalcPlaneNormalFromMeanCenteredPoints(Points2MeanCenteredPoints(points));
                if (Normal != null)
                {
                    // The normal has one component fixed at 1 and is not scaled to unit length
                    // before it is passed here.
                    Double[] rotVec = AttitudeMath.QuaternionLogarithmicMean(Normal, new Double[] { 0, 0, 1 });
                    List<Double[]> TwoDCoords = new List<double[]>();
                    foreach (Double[] point in points)
                    {
                        TwoDCoords.Add(AttitudeMath.QuaternionRelative(point, rotVec, true));
                    }
                    Circle = Points2Circle(TwoDCoords);
                } 
            }
            return Circle;
        }

        /// <summary>
        /// The fit has three parameters, but the residual reads only the first two, which are the
        /// centre x and y. The third starts at 0, and the starting centre is the mean of the x and
        /// y coordinates.
        /// </summary>
        private static CircleInfo Points2Circle(List<Double[]> points)
        {
            int numValues = points.Count;
            int numParams = 3;
            Double xSum = 0;
            Double ySum = 0;
            int totalPoints = 0;

            foreach (Double[] point in points)
            {
                xSum += point[0];
                ySum += point[1];
                totalPoints++;
            }

            // For points (0,0), (2,0) and (2,2), the start is (1.333, 0.667, 0).
            double[] guesses = { xSum / numValues, ySum / numValues, 0 };
            
            WorkingState[] pars = null;
            ModelParameters conf = null;

            SimulationState udatapass = new SimulationState(numParams);
            udatapass.Weights = new double[numValues];

            // guesses goes in as the starting values, and the point list travels to the callback
            // as vdata.
            int status = CurveFitter.Fit(CircleXYMinLimitedMP,
                         numValues,
                         numParams,
                         guesses,
                         pars,
                         conf,
                          points,
                         ref udatapass,
                         null);

            // guesses is read after the fit as the fitted parameters. mag is the fitted centre's
            // distance from the origin, so with the circle passing through the origin it is also
            // the radius. For a centre of (3, 4), mag is 5.
            double mag = Math.Sqrt(guesses[0] * guesses[0] + guesses[1] * guesses[1]);
            // maxdev is the largest value left in udatapass.Weights, which was sized with one slot
            // per point.
            double maxdev = udatapass.Weights.Max();
            // Dividing by mag makes the worst deviation relative to the radius.
            double convergenceRatio = maxdev / mag;

            double convergenceWeigt = 0;
            // The ratio maps to a weight. Below 0.05 gives 1, 0.1 or more gives 0, and between
            // them the weight falls linearly; a ratio of 0.075 gives (0.1 - 0.075) * 20 = 0.5.
            if (convergenceRatio < 0.05)
            {
                convergenceWeigt = 1;
            }
            else if (convergenceRatio >= 0.1)
            {
                convergenceWeigt = 0;
            }
            else
            {
                convergenceWeigt = (0.1 - convergenceRatio) * 20;
            }
            // With fewer than 10 points, the computed weight is replaced by 0.9 whatever the fit
            // quality.
            if (points.Count < 10)
            {
                convergenceWeigt = 0.9;
            }
            return new CircleInfo(mag, guesses, points, convergenceWeigt);

        }

        /// <summary>
        /// Each point's residual is the gap between its distance from the trial centre (p[0], p[1])
        /// and that centre's distance from the origin, so the model is a circle through the origin.
        /// For centre (3, 4) and point (6, 8), the residual is |5 - 5| = 0. Only the first two
        /// coordinates of each point are read, and the method returns 0 on every call.
        /// </summary>
        private static int CircleXYMinLimitedMP(double[] p, double[] output, IList<double>[] dvec, object vdata)
        {
            List<Double[]> pointsList = (List<Double[]>)vdata;
            int ii = 0;
            while (ii < pointsList.Count)
            {
                Double[] point = pointsList[ii];
                double IdealX = p[0];
                double IdealY = p[1];
                double IdealMag = Math.Sqrt(IdealX * IdealX + IdealY * IdealY);
                Double xDelta = (point[0] - IdealX) * (point[0] - IdealX);
                Double yDelta = (point[1] - IdealY) * (point[1] - IdealY);
                output[ii] = Math.Abs(Math.Sqrt(xDelta + yDelta) - IdealMag);

                // The index steps by one, so the residual is written for every entry of
                // pointsList.
                ii++;
            }

            return 0;
        }

        /// <summary>
        /// Fits four parameters a, b, c and d by minimising each point's distance to the plane a x
        /// + b y + c z + d = 0. It starts from (0, 0, 1, 1), which is the plane z = -1, and returns
        /// the fitted values held in guesses.
        /// </summary>
        private static Double[] Points2Sphere(List<Double[]> points)
        {
            int numValues = points.Count;
            int numParams = 4;
            double[] guesses = { 0, 0, 1, 1 };

            WorkingState[] pars = null;
            ModelParameters conf = null;

            SimulationState udatapass = new SimulationState(numParams);
            udatapass.Weights = new double[numValues];

            CurveFitter.Fit(SphereXYMinLimitedMP,
                         numValues,
                         numParams,
                         guesses,
                         pars,
                         conf,
                          points,
                         ref udatapass,
                         null);

            double maxdev = udatapass.Weights.Max();
            return guesses;
        }

        private static int SphereXYMinLimitedMP(double[] p, double[] output, IList<double>[] dvec, object vdata)
        {
            // Dividing by the length of (a, b, c) turns the plane equation's value into a true
            // distance whatever the scale of the parameters. For plane (0, 0, 2, 2) and point (0,
            // 0, 1), the residual is |2 + 2| / 2 = 2.
            double normalMag = Math.Sqrt(p[0] * p[0] + p[1] * p[1] + p[2] * p[2]);
            List<Double[]> pointsList = (List<Double[]>)vdata;
            for (int ii = 0; ii < pointsList.Count; ii++)
            {
                Double[] point = pointsList[ii];
                double distance = p[0] * point[0] + p[1] * point[1] + p[2] * point[2] + p[3];
                output[ii] = Math.Abs(distance / normalMag);
            }
            return 0;
        }

        /// <summary>
        /// Returns the centre of the axis-aligned bounding box, not the mean: each axis gives the
        /// midpoint of its smallest and largest value, so x values 1, 2 and 9 give 5. An empty list
        /// leaves the starting extremes, whose sum is 0, so the result is the origin.
        /// </summary>
        public static double[] GetGeometricCentre(List<BravodexPoint> points)
        {
            double[,] minMax = new double[3, 2]
            {
                { double.MaxValue, double.MinValue },
                { double.MaxValue, double.MinValue },
                { double.MaxValue, double.MinValue }
            };
            foreach (BravodexPoint point in points)
            {
                for (int dim = 0; dim < 3; dim++)
                {
                    if (point.XYZ[dim] < minMax[dim, 0])
                    {
                        minMax[dim, 0] = point.XYZ[dim];
                    }
                    if (point.XYZ[dim] > minMax[dim, 1])
                    {
                        minMax[dim, 1] = point.XYZ[dim];
                    }
                }
            }
            double[] output = new double[3];
            for (int dim = 0; dim < 3; dim++)
            {
                output[dim] = (minMax[dim, 0] + minMax[dim, 1]) / 2.0;
            }
            return output;
        }
        /// <summary>
        /// Returns null for null or empty input. The mean of the first three components is
        /// subtracted from every point into a new list, so (0,0,0) and (2,4,6) give (-1,-2,-3) and
        /// (1,2,3).
        /// </summary>
        public static List<Double[]> Points2MeanCenteredPoints(List<Double[]> points)
        {
            if (points == null || points.Count == 0)
            {
                return null;
            }
            List<Double[]> output = new List<Double[]>();

            Double[] accum = new Double[3];
            foreach (Double[] point in points)
            {
                for (int i = 0; i < 3; i++)
                {
                    accum[i] += point[i];
                }
            }
            for (int i = 0; i < 3; i++)
            {
                accum[i] /= points.Count;
            }
            foreach (Double[] point in points)
            {
                Double[] newPoint = AttitudeMath.SubtractVectors(point, accum);
                output.Add(newPoint);
            }
            return output;
        }
        /// <summary>
        /// Each output point is newly built and keeps its input point's BravodexPointType.
        /// </summary>
        public static List<BravodexPoint> Points2MeanCenteredPoints(List<BravodexPoint> points)
        {
            if (points == null || points.Count == 0)
            {
                return null;
            }
            List<BravodexPoint> output = new List<BravodexPoint>(); ;

            // This is the same averaging as the array overload, read from each point's XYZ.
            Double[] accum = new Double[3];
            foreach (BravodexPoint point in points)
            {
                for (int i = 0; i < 3; i++)
                {
                    accum[i] += point.XYZ[i];
                }
            }
            for (int i = 0; i < 3; i++)
            {
                accum[i] /= points.Count;
            }
            foreach (BravodexPoint point in points)
            {
                Double[] newPoint = AttitudeMath.SubtractVectors(point.XYZ, accum);
                output.Add(new BravodexPoint(newPoint, point.BravodexPointType));
            }
            return output;
        }

        /// <summary>
        /// Averages only the first two components, so the subtracted mean has no z part; null or
        /// empty input returns null.
        /// </summary>
        public static List<BravodexPoint> Points2MeanCenteredPoints2D(List<BravodexPoint> points)
        {
            if (points == null || points.Count == 0)
            {
                return null;
            }
            List<BravodexPoint> output = new List<BravodexPoint>();
            Double[] accum = new Double[2];
            foreach (BravodexPoint point in points)
            {
                for (int i = 0; i < 2; i++)
                {
                    accum[i] += point.XYZ[i];
                }
            }
            for (int i = 0; i < 2; i++)
            {
                accum[i] /= points.Count;
            }
            foreach (BravodexPoint point in points)
            {
                Double[] newPoint = AttitudeMath.SubtractVectors(point.XYZ, accum);
                output.Add(new BravodexPoint(newPoint, point.BravodexPointType));
            }
            return output;
        }

        /// <summary>
        /// This is the array form of two-component centring: the mean of x and y is subtracted from
        /// each point, e.g. (1, 1) for points (0, 0) and (2, 2).
        /// </summary>
        public static List<Double[]> Points2MeanCenteredPoints2D(List<Double[]> points)
        {
            if (points == null || points.Count == 0)
            {
                return null;
            }
            List<Double[]> output = new List<Double[]>();
            Double[] accum = new Double[2];
            foreach (Double[] point in points)
            {
                for (int i = 0; i < 2; i++)
                {
                    accum[i] += point[i];
                }
            }
            for (int i = 0; i < 2; i++)
            {
                accum[i] /= points.Count;
            }
            foreach (Double[] point in points)
            {
                Double[] newPoint = AttitudeMath.SubtractVectors(point, accum);
                output.Add(newPoint);
            }
            return output;
        }

        #region PlaneParameterizations
        /// <summary>
        /// Finds a least-squares plane through the origin for mean-centred points. The loop builds
        /// second-moment sums, where ac is x·y, bc is y·z and cd is x·z. Each den value is the
        /// determinant of the 2x2 system left when one normal component is fixed at 1. The branch
        /// with the largest nonnegative determinant is taken, which keeps the divisor as far from
        /// zero as the three choices allow. The result is not unit length.
        /// </summary>
        public static Double[] CalcPlaneNormalFromMeanCenteredPoints(List<Double[]> points, int forceConstraint = -1)
        {
            Double aa = 0.0, bb = 0.0, cc = 0.0, ac = 0.0, bc = 0.0, cd = 0.0;
            foreach (Double[] point in points)
            {
                aa += point[0] * point[0];
                bb += point[1] * point[1];
                cc += point[2] * point[2];
                ac += point[0] * point[1];
                bc += point[1] * point[2];
                cd += point[0] * point[2];
            }
            Double denAx = bb * cc - bc * bc;
            Double denBx = aa * cc - cd * cd;
            Double denCx = aa * bb - ac * ac;

            // This branch fixes x at 1 and solves for the plane x + b y + c z = 0. A
            // forceConstraint of 1, 2 or 3 also enters branch 1, 2 or 3, but the branches are
            // tested in that order, so an earlier branch whose determinant test passes is taken
            // first.
            if ((denAx >= denBx) && (denAx >= denCx) && (denAx >= 0) || forceConstraint == 1)
            {
                return new Double[] { 1, -(ac * cc - cd * bc) / denAx, -(cd * bb - ac * bc) / denAx };

            }
            else if ((denBx >= denCx) && (denBx >= denAx) && (denBx >= 0) || forceConstraint == 2)
            {
                return new Double[] { -(ac * cc - bc * cd) / denBx, 1, -(aa * bc - cd * ac) / denBx };
            }
            else if ((denCx >= denAx) && (denCx >= denBx) && (denCx >= 0) || forceConstraint == 3)
            {
                // This branch fixes z at 1. When none of the three tests passes, as with NaN sums
                // where every comparison is false, the method returns null.
                return new Double[] { (bc * ac - cd * bb) / denCx, (ac * cd - aa * bc) / denCx, 1 };

            }
            else { return null; }


        }
        #endregion
    }
}
