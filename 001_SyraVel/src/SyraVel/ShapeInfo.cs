/*
 * Builds two point sets from the caller's lists, each copied into fresh three-element arrays
 * behind a leading origin point. The LF set feeds the plan view directly. The BF set goes through
 * Shape3DMath and is rotated so its computed plane normal lines up with +Z before it becomes the
 * best-fit view. When no normal is returned, the best-fit view is an empty ShapeDetail.
 */
using System.Collections.Generic;
namespace SyraVel
{
    public class ShapeInfo
    {
        public ShapeInfo(List<double[]> pointsBF, List<double[]> pointsLF)
        {
            m_PointsBF = new List<double[]>();
            m_PointsLF = new List<double[]>();

            // Both lists start with a zero point at index 0, so input points begin at index 1 and
            // the origin is part of every list passed on below.
            m_PointsBF.Add(new double[3]);
            m_PointsLF.Add(new double[3]);

            foreach (double[] aPoint in pointsBF)
            {
                // Copies only the first three coordinates, so each input point needs at least
                // three, and later changes to the caller's arrays don't reach the stored points.
                double[] aNEW = new double[3];
                aNEW[0] = aPoint[0];
                aNEW[1] = aPoint[1];
                aNEW[2] = aPoint[2];
                m_PointsBF.Add(aNEW);
            }

            foreach (double[] aPoint in pointsLF)
            {
                double[] aNEW = new double[3];
                aNEW[0] = aPoint[0];
                aNEW[1] = aPoint[1];
                aNEW[2] = aPoint[2];
                m_PointsLF.Add(aNEW);
            }
            m_PlanView = new ShapeDetail(m_PointsLF);

            List<double[]> pointsLocalRef = Shape3DMath.Points2MeanCenteredPoints(m_PointsBF);
            double[] planeNormal = Shape3DMath.CalcPlaneNormalFromMeanCenteredPoints(pointsLocalRef);
            

            if (planeNormal != null)
            {

                // Transposed rotation that takes the plane normal onto +Z, applied to each
                // non-negligible point below.
                double[] matrixTR = Matrix3x3.GetMatrixTrasposedRotationMatrixToAlignVectorToAnother(planeNormal, new double[] { 0, 0, 1 });

                List<double[]> pointsLocalRefAligned = new List<double[]>();

                foreach (double[] aPoint in pointsLocalRef)
                {
                    // Points within 1e-6 of the origin skip the matrix product and become exact
                    // zeros, so the list stays aligned one-to-one with pointsLocalRef.
                    if (Vector3D.MagnitudeOf(aPoint) > 0.000001)
                    {
                        double[] aPointAligned = Matrix3x3.MultiplyMatrixByVector(aPoint, matrixTR, true);
                        pointsLocalRefAligned.Add(aPointAligned);
                    }
                    else
                    {
                        pointsLocalRefAligned.Add(new double[3]);
                    }
                }
                m_BestFit = new ShapeDetail(pointsLocalRefAligned);
            }
            else
            {
                m_BestFit = new ShapeDetail();
            }
        }


        public List<double[]> Points3D_BF
        {
            get { return m_PointsBF; }
            set { m_PointsBF = value; }
        }

        public List<double[]> Points3D_LF
        {
            get { return m_PointsLF; }
            set { m_PointsLF = value; }
        }

        public ShapeDetail BestFit
        {
            get { return m_BestFit; }
            set { m_BestFit = value; }
        }

        public ShapeDetail PlanView
        {
            get { return m_PlanView; }
            set { m_PlanView = value; }
        }

        List<double[]> m_PointsBF;
        List<double[]> m_PointsLF;
        ShapeDetail m_BestFit;
        ShapeDetail m_PlanView;

    }
}
