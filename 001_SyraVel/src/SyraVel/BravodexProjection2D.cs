/*
 * Turns a set of 3D points, or a precomputed irregular shape, into 2D points for display and
 * announces each new 2D list through the UpdatedPoints2D event. Orbit and elevation are each held
 * as a committed angle plus an in-progress offset, so a drag can preview a view before it is
 * committed. Every angle or data change chooses one of two paths: if a shape was given, its stored
 * XY outline is re-emitted, otherwise the 3D points are projected by the current ProjectionMode.
 * Both paths run on a new Task, so the event is raised on a pool thread rather than the caller's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using App;

namespace SyraVel
{
    public class BravodexProjection2D
    {
        /// <summary>
        /// Projection choices; BestFit has the same value as BestFitPlane, so it takes the
        /// BestFitPlane case in the projection switch.
        /// </summary>
        public enum ProjectionModeEnum         {
            PlanView,
            BestFitPlane,
            Free3D,
            BestFit = BestFitPlane
        }

        #region variables
        /// <summary>
        /// Free3D uses the perspective projection only when this is true and falls back to
        /// getFree3DPoints otherwise.
        /// </summary>
        bool _UseNewProjection = false;

        /// <summary>
        /// In the perspective projection this is the eye distance along the view axis; _CalcScale
        /// resets it whenever new 3D points arrive.
        /// </summary>
        float _Scale = 500;
        List<BravodexPoint> _Points2D = new List<BravodexPoint>();
        List<BravodexPoint> _Points3D = new List<BravodexPoint>();
        /// <summary>
        /// While non-null, angle changes re-emit this shape's outline instead of projecting
        /// _Points3D; UpdatePoints3D sets it back to null.
        /// </summary>
        BravodexIrregularShapeResult _IrrShape = null;
        bool _IrrOpen = true;

        event EventHandler<List<BravodexPoint>> _UpdatedPoints2D;
        #endregion

        #region contructors, events
        public BravodexProjection2D( ProjectionModeEnum projectionMode = ProjectionModeEnum.PlanView,
            double orbitAngle = 0, double elevationAngle = 0)
        {
            _ProjectionMode = projectionMode;
            _OldOrbit = orbitAngle * Math.PI / 180;
            _OldElevation = elevationAngle * Math.PI / 180;
        }

        public bool UseNewProjection
        {
            get { return _UseNewProjection; }
            set { _UseNewProjection = value; }
        }

        public float Scale
        {
            get { return _Scale; }
            set { _Scale = value; }
        }

        /// <summary>
        /// Custom accessors swap the delegate with a compare-and-exchange loop: if another thread
        /// changed the field between the read and the swap, the loop retries with the new value, so
        /// concurrent subscribers are not lost.
        /// </summary>
        public event EventHandler<List<BravodexPoint>> UpdatedPoints2D
        {
            add
            {
                EventHandler<List<BravodexPoint>> _handler = _UpdatedPoints2D;
                EventHandler<List<BravodexPoint>> _prevHandler;
                do
                {
                    _prevHandler = _handler;
                    EventHandler<List<BravodexPoint>> newHandler = (EventHandler<List<BravodexPoint>>)Delegate.Combine(_prevHandler, value);
                    _handler = Interlocked.CompareExchange<EventHandler<List<BravodexPoint>>>(ref _UpdatedPoints2D, newHandler, _prevHandler);
                } while (_handler != _prevHandler);
            }
            remove
            {
                EventHandler<List<BravodexPoint>> _handler = _UpdatedPoints2D;
                EventHandler<List<BravodexPoint>> _prevHandler;
                do
                {
                    _prevHandler = _handler;
                    EventHandler<List<BravodexPoint>> newHandler = (EventHandler<List<BravodexPoint>>)Delegate.Remove(_prevHandler, value);
                    _handler = Interlocked.CompareExchange<EventHandler<List<BravodexPoint>>>(ref _UpdatedPoints2D, newHandler, _prevHandler);
                } while (_handler != _prevHandler);
            }
        }
        #endregion

        public List<BravodexPoint> Points2D
        {
            get { return  _Points2D; }
            set {  _Points2D = value; }
        }

        /// <summary>
        /// Committed angles in radians; the Relative fields hold an uncommitted offset, and each
        /// projection uses the sum of the two.
        /// </summary>
        double _OldOrbit = 0;
        double _OldElevation = 0;
        double _RelativeOrbit = 0;
        double _RelativeElevation = 0;

        public double OrbitRad { get { return _OldOrbit + _RelativeOrbit;}}
        public double ElevationRad { get { return _OldElevation + _RelativeElevation;}}

        ProjectionModeEnum _ProjectionMode = ProjectionModeEnum.PlanView;
        /// <summary>
        /// Setting a new mode triggers no recompute; the next angle or data update uses it.
        /// </summary>
        public ProjectionModeEnum ProjectionMode
        {
            get { return _ProjectionMode; }
            set { if (_ProjectionMode != value)
                {
                    _ProjectionMode = value;
                } }
        }

        /// <summary>
        /// Reads and writes only the committed orbit in degrees and ignores any pending relative
        /// offset; setting it to its current value does nothing.
        /// </summary>
        public double OrbitAngle
        {
            get { return (_OldOrbit * 180 / Math.PI); }
            set
            {
                double newOrbit = value * Math.PI / 180;
                if (_OldOrbit != newOrbit)
                {
                    _OldOrbit = newOrbit;
                    if (_IrrShape != null) 
                        UpdatePointsFromIrrShape(_IrrShape, _IrrOpen);
                    else
                        StartViewUpdate();
                }
            }
        }
        public double ElevationAngle
        {
            get { return (_OldElevation * 180 / Math.PI); }
            set
            {
                double newElevation = value * Math.PI / 180;
                if (_OldElevation != newElevation)
                {
                    _OldElevation = newElevation;
                    if (_IrrShape != null)
                        UpdatePointsFromIrrShape(_IrrShape, _IrrOpen);
                    else
                        StartViewUpdate();
                }
            }
        }

        /// <summary>
        /// The offset replaces the previous one rather than adding to it, so a drag passes its
        /// total change since the drag began. With completed set, committed 0.5 and offset 0.2
        /// become committed 0.7 and offset 0, and the view is refreshed either way.
        /// </summary>
        public void UpdateOrbit(double relativeRad, bool completed = false)
        {
            _RelativeOrbit = relativeRad;
            if (completed)
            {
                _OldOrbit += _RelativeOrbit;
                _RelativeOrbit = 0;
            }
            if (_IrrShape != null)
                UpdatePointsFromIrrShape(_IrrShape, _IrrOpen);
            else
                StartViewUpdate();
        }

        public void UpdateElevation(double relativeRad, bool completed = false)
        {
            _RelativeElevation = relativeRad;
            if (completed)
            {
                _OldElevation += _RelativeElevation;
                _RelativeElevation = 0;
            }
            if (_IrrShape != null)
                UpdatePointsFromIrrShape(_IrrShape, _IrrOpen);
            else
                StartViewUpdate();
        }

        /// <summary>
        /// Both arguments are radian offsets, handled like UpdateOrbit and UpdateElevation but
        /// followed by a single refresh.
        /// </summary>
        public void UpdateOrbitAndElevation( double orbit, double elevation, bool completed = false)
        {
            _RelativeOrbit = orbit;
            _RelativeElevation = elevation;
            if (completed)
            {
                _OldOrbit += _RelativeOrbit;
                _RelativeOrbit = 0;
                _OldElevation += _RelativeElevation;
                _RelativeElevation = 0;
            }
            if (_IrrShape != null)
                UpdatePointsFromIrrShape(_IrrShape, _IrrOpen);
            else
                StartViewUpdate();
        }

        /// <summary>
        /// Unlike the OrbitAngle and ElevationAngle properties, these arguments are radians; both
        /// pending offsets are dropped.
        /// </summary>
        public void SetOrbitAndElevation( double orbit, double elevation)
        {
            _OldOrbit = orbit;
            _RelativeOrbit = 0;
            _OldElevation = elevation;
            _RelativeElevation = 0;

            if (_IrrShape != null)
                UpdatePointsFromIrrShape(_IrrShape, _IrrOpen);
            else
                StartViewUpdate();
        }

        /// <summary>
        /// Remembers the shape and open flag so later angle changes can redraw it; a null shape
        /// clears the 2D list and raises the event with the empty list.
        /// </summary>
        public void UpdatePointsFromIrrShape(BravodexIrregularShapeResult irrShape, bool open = true)
        {
            _IrrShape = irrShape;
            _IrrOpen = open;
            if (irrShape != null)
                StartShapeUpdate(irrShape, open);
            else
            {
                Points2D.Clear();

                _UpdatedPoints2D?.Invoke(this, Points2D);
            }
        }
        #region update, from points and units...
        /// <summary>
        /// Sets Scale to three times the largest absolute coordinate offset from the geometric
        /// centre, which is also stored for the perspective projection. For example, with a centre
        /// of (1,0,0) and x values from -2 to 4, the largest offset is 3, so Scale becomes 9.
        /// Rotation keeps a point's distance from the centre, so its depth can be at most about
        /// 1.73 times that largest offset; with Scale at three times it, Scale - z in the
        /// perspective projection stays above zero.
        /// </summary>
        private void _CalcScale()
        {
            double maxXYZ = 0.0f;
            double[] centred = new double[3];
            _centroidized = Shape3DMath.GetGeometricCentre(_Points3D);
            foreach (var p in _Points3D)
            {
                for (int i = 0; i < 3; i++)
                {
                    centred[i] = p.XYZ[i] - _centroidized[i];
                    maxXYZ = Math.Max(maxXYZ, Math.Abs(centred[i]));
                }
            }
            Scale = (float)(maxXYZ * 3);
        }
        /// <summary>
        /// Copies the first three values of each array into new points marked Contour. With fewer
        /// than two points the 2D list is cleared and announced instead of being projected, and
        /// Scale and the centre are left as they were.
        /// </summary>
        public void UpdatePoints3D(List<double[]> points)
        {
            _IrrShape = null;
            var points3D = new List<BravodexPoint>();
            foreach (var p in points)
            {
                var xyz = new double[3];
                for (int i = 0; i < 3; i++)
                {
                    xyz[i] = p[i];
                }
                points3D.Add(new BravodexPoint(xyz, BravodexPoint.BravodexPointTypeEnum.Contour));
            }
            _Points3D = points3D;

            if (_Points3D.Count > 1)
            {
                _CalcScale();
                StartViewUpdate();
            }
            else
            {
                Points2D.Clear();

                _UpdatedPoints2D?.Invoke(this, Points2D);
            }
        }
        /// <summary>
        /// Builds a new list holding the same point objects, so later changes to the caller's list
        /// do not reach _Points3D.
        /// </summary>
        public void UpdatePoints3D(List<BravodexPoint> points)
        {
            _IrrShape = null;
            var points3D = new List<BravodexPoint>();
            foreach (var p in points)
            {
                points3D.Add(p);
            }
            _Points3D = points3D;
            if (_Points3D.Count > 1)
            {
                _CalcScale();
                StartViewUpdate();
            }
            else
            {
                Points2D.Clear();

                _UpdatedPoints2D?.Invoke(this, Points2D);
            }
        }
        /// <summary>
        /// Also resets the stored centre, so a later perspective projection measures from the
        /// origin until _CalcScale runs again.
        /// </summary>
        public void ClearData()
        {
            _Points3D.Clear();
            Points2D.Clear();
            _centroidized = new double[] { 0, 0, 0 };

            _UpdatedPoints2D?.Invoke(this, Points2D);
        }
        #endregion

        #region getting 2d view variables
        double[] _centroidized = new double[3] { 0, 0, 0 };

        /// <summary>
        /// The outline comes straight from the shape's stored XY lists and ignores orbit and
        /// elevation. BestFitPlane takes ShapeBF, and every other mode, Free3D included, takes
        /// ShapePV; only the first two values of each point are kept.
        /// </summary>
        internal void StartShapeUpdate(BravodexIrregularShapeResult irregularShape, bool isOpen = true)
        {
            new System.Threading.Tasks.Task(() =>
            {
                ShapeDetail shapeDetail = _ProjectionMode == ProjectionModeEnum.BestFitPlane ? irregularShape.ShapeBF : irregularShape.ShapePV;
                List<double[]> points = isOpen ? shapeDetail.PointsXY : shapeDetail.PointsXYClosed;

                List<double[]> points2 = new List<double[]>();
                foreach (var p in points)
                {
                    points2.Add(p);
                }
                // Points2D gets a fresh list instead of being cleared, so a list handed to earlier
                // event handlers is not emptied.
                Points2D = new List<BravodexPoint>();
                foreach (var p in points2)
                {
                    var xy = new double[2];
                    xy[0] = p[0];
                    xy[1] = p[1];
                    Points2D.Add(new BravodexPoint(xy, BravodexPoint.BravodexPointTypeEnum.Contour));
                }

                _UpdatedPoints2D?.Invoke(this, Points2D);
            }).Start();
        }

        /// <summary>
        /// The projection runs on a newly started Task; the result replaces Points2D and is
        /// announced only if the mode matched one of the switch cases.
        /// </summary>
        internal void StartViewUpdate()
        {
            new System.Threading.Tasks.Task(() =>
            {
                List<BravodexPoint> _points2D = null;

                switch (_ProjectionMode)
                {
                    case ProjectionModeEnum.PlanView:
                        _points2D = getPlanViewPoints();
                        break;
                    case ProjectionModeEnum.BestFitPlane:
                        _points2D = getBestFitPlanePoints();
                        break;
                    case ProjectionModeEnum.Free3D:
                        _points2D = UseNewProjection ? getPerspectiveFree3DPoints() : getFree3DPoints();
                        break;
                }
                if (_points2D != null)
                {
                    Points2D = _points2D;
                    _UpdatedPoints2D?.Invoke(this, Points2D);
                }
            }).Start();
        }

        /// <summary>
        /// Rotates each point's X and Y about the Z axis by the total orbit, drops Z, then
        /// mean-centres the result. For example, at 90 degrees the point (1, 0) maps to (0, 1).
        /// </summary>
        private List<BravodexPoint> getPlanViewPoints()
        {
            List<BravodexPoint> _points2D = new List<BravodexPoint>();

            var cosA = Math.Cos(_OldOrbit + _RelativeOrbit);
            var sinA = Math.Sin(_OldOrbit + _RelativeOrbit);

            foreach (var p in _Points3D)
            {
                var xy = new double[] { p.XYZ[0], p.XYZ[1] };
                var xy2 = new double[2];
                xy2[0] = cosA * xy[0] + -sinA * xy[1];//w
                xy2[1] = sinA * xy[0] + cosA * xy[1];//h
                _points2D.Add(new BravodexPoint(xy2, p.BravodexPointType));
            }

            return Shape3DMath.Points2MeanCenteredPoints2D(_points2D);
        }
        private List<BravodexPoint> getBestFitPlanePoints()
        {
            // With fewer than three points no plane can be fitted, so the plan view is returned
            // instead.
            if (_Points3D.Count < 3)
                return getPlanViewPoints();

            List<BravodexPoint> _points2D = new List<BravodexPoint>();

            List<BravodexPoint> _points3Dtilted = new List<BravodexPoint>();

            var cosA = Math.Cos(_OldOrbit + _RelativeOrbit);
            var sinA = Math.Sin(_OldOrbit + _RelativeOrbit);
            var centred = Shape3DMath.Points2MeanCenteredPoints(_Points3D);



            #region get rotation angles, and rotate points
            // The normal of the mean-centred points and the +Z axis are passed to AttitudeMath to
            // get p3, which is applied to each centred point. If no normal is returned, the tilted
            // list stays empty and no points are projected.
            var pN0 = Shape3DMath.CalcPlaneNormalFromMeanCenteredPoints(BravodexPointExtensions.ExportXYZ(centred), 0);
            if (pN0 != null)
            {

                var p3 = AttitudeMath.QuaternionLogarithmicMean(pN0, new double[] { 0, 0, 1 });
                foreach (var p in centred)
                {
                    var p2 = AttitudeMath.QuaternionRelative(p.XYZ, p3, true);
                    _points3Dtilted.Add(new BravodexPoint(p2, p.BravodexPointType));
                }

            }
            #endregion
            // The tilted points are then rotated by orbit and flattened exactly as in the plan
            // view.
            foreach (var p in _points3Dtilted)
            {
                var xy = new double[] { p.XYZ[0], p.XYZ[1] };
                var xy2 = new double[2];
                xy2[0] = cosA * xy[0] + -sinA * xy[1];//w
                xy2[1] = sinA * xy[0] + cosA * xy[1];//h
                _points2D.Add(new BravodexPoint(xy2, p.BravodexPointType));
            }
            return Shape3DMath.Points2MeanCenteredPoints2D(_points2D);
        }

        /// <summary>
        /// Centres each point on the stored centre, rotates it about Z by orbit, then about Y by
        /// elevation, and divides X and Y by Scale minus the rotated Z. The rotated Z is kept as a
        /// third value.
        /// </summary>
        private List<BravodexPoint> getPerspectiveFree3DPoints()
        {
            var cosViewAngle = Math.Cos(_OldElevation + _RelativeElevation);
            var sinViewAngle = Math.Sin(_OldElevation + _RelativeElevation);
            var cosA = Math.Cos(_OldOrbit + _RelativeOrbit);
            var sinA = Math.Sin(_OldOrbit + _RelativeOrbit);

            List<BravodexPoint> _points2D = new List<BravodexPoint>();

            // These scratch arrays are reused for every point; only newpos2d is created per point
            // because it is stored in the result.
            var newpos = new double[3];
            var newpos1 = new double[3];
            var newpos2 = new double[3];
            foreach (var p in _Points3D)
            {
                for (int i = 0; i < 3; i++)
                {
                    newpos[i] = p.XYZ[i] - _centroidized[i];
                }
                newpos1[0] = newpos[0] * cosA - newpos[1] * sinA;
                newpos1[1] = newpos[0] * sinA + newpos[1] * cosA;
                newpos1[2] = newpos[2];
                newpos2[0] = newpos1[0] * cosViewAngle + newpos1[2] * sinViewAngle;
                newpos2[1] = newpos1[1];
                newpos2[2] = -newpos1[0] * sinViewAngle + newpos1[2] * cosViewAngle;
                var newpos2d = new double[3];
                double d = Scale  - newpos2[2];
                newpos2d[0] = newpos2[0] / d;
                newpos2d[1] = newpos2[1] / d;
                newpos2d[2] = newpos2[2];
                _points2D.Add(new BravodexPoint(newpos2d, p.BravodexPointType));
            }
            return _points2D;
        }

        /// <summary>
        /// Uses the same two rotations without centring and without using Scale. The eye is placed
        /// at the largest rotated Z plus twice the Z span: for Z from -1 to 3 the distance is 3 + 2
        /// × 4 = 11, so the divisors range from 8 to 12.
        /// </summary>
        private List<BravodexPoint> getFree3DPoints()
        {
            var cosViewAngle = Math.Cos(_OldElevation + _RelativeElevation);
            var sinViewAngle = Math.Sin(_OldElevation + _RelativeElevation);
            var cosA = Math.Cos(_OldOrbit + _RelativeOrbit);
            var sinA = Math.Sin(_OldOrbit + _RelativeOrbit);

            List<BravodexPoint> rotated = new List<BravodexPoint>();

            double maxZ = double.MinValue;
            double minZ = double.MaxValue;
            foreach (var p in _Points3D)
            {
                var xyz = new double[] {
                    p.XYZ[0] * cosA - p.XYZ[1] * sinA,
                    p.XYZ[0] * sinA + p.XYZ[1] * cosA,
                    p.XYZ[2] };
                var xyz2 = new double[] {
                    xyz[0] * cosViewAngle + xyz[2] * sinViewAngle,
                    xyz[1],
                    -xyz[0] * sinViewAngle + xyz[2] * cosViewAngle };
                rotated.Add(new BravodexPoint(xyz2, p.BravodexPointType));
                if (maxZ < xyz2[2])
                    maxZ = xyz2[2];
                if (minZ > xyz2[2])
                    minZ = xyz2[2];
            }

            double distance = maxZ + 2 * (maxZ - minZ);
            List<BravodexPoint> _points2D = new List<BravodexPoint>();
            foreach (var p in rotated)
            {
                var xy = new double[] {
                    p.XYZ[0] / (distance - p.XYZ[2]),
                    p.XYZ[1] / (distance - p.XYZ[2]) };
                _points2D.Add(new BravodexPoint(xy, p.BravodexPointType));
            }
            return _points2D;
        }
        #endregion

    }
}
