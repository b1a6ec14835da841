using System;
using System.Collections.Generic;
using System.Timers;
using Android.App;
using Android.Graphics;
using Android.Widget;
using Bravodex.Activities;
using Bravodex.Model;
using SyraVel;

namespace Bravodex.Classes
{
    /// <summary>
    /// State and measuring of the drawing screen (ActivityDrawMeasurement). It is kept in
    /// GlobalItems.vmDM while the screen opens others, measures through a SensorHandler as the
    /// measuring screen does, and keeps the measurement's points projected for drawing. Events can
    /// come from worker threads; the screen posts its work to the UI thread.
    /// </summary>
    public class ViewModelDrawMeasurement
    {
        public event EventHandler<MeasurementErrorEventArgs> Error;
        public event EventHandler<float> ModuleBatteryWarn;
        public event EventHandler ModuleInvalid;
        public event EventHandler UpdateDrawing;
        public event EventHandler UpdateInstructionTimerBar;
        public event EventHandler UpdateUI;
        public event EventHandler MeasurementComplete;
        public event EventHandler<Measurement> UpdateResult;

        public Measurement mMeasurement;

        /// <summary>
        /// The projected points in drawing space: centred, and scaled so that the drawing fits the
        /// unit square. Lock it while reading or writing.
        /// </summary>
        public readonly List<BravodexPoint> Points = new List<BravodexPoint>();

        public BravodexProjection2D mBravodexProj;
        public BravodexProjection2D.ProjectionModeEnum mProjMode;
        public List<MeasurementCritique> CritiqueList = new List<MeasurementCritique>();

        public bool FlagMeasuring;
        public bool FlagLandscape;
        public bool FlagWarnings;
        public bool FlagShowFinishButton;
        public bool flagGestureTwoFingers;
        public int mDisplayGestureGuideLevel;
        public float mOrbitInProgress;
        public float mElevationInProgress;
        public long tsTouchUp;

        /// <summary>
        /// Level of the timer bar's clip drawable, 0 to 10000.
        /// </summary>
        public int TimerBarClipLevel;

        public Color colorBravodex;
        public Color colorGreen;

        private Activity _activity;
        private SensorHandlerLink _link = new SensorHandlerLink();
        private SensorHandler _sh;
        private Timer _ticker;
        private int _barStep;
        private int _instructionId = Resource.String.MA_L1;

        public ViewModelDrawMeasurement(ActivityDrawMeasurement activity)
        {
            _activity = activity;
            colorBravodex = new Color(activity.GetColor(Resource.Color.bravodex_cyan));
            colorGreen = new Color(activity.GetColor(Resource.Color.bravodexGreen));

            // Polygons open in the view last chosen for them (PolygonMode 0 best fit, 1 plan view).
            if (GlobalItems.BravodexMode == BravodexModes.PolyCam && GlobalItems.S.PolygonMode == 0)
                mProjMode = BravodexProjection2D.ProjectionModeEnum.BestFit;
            else
                mProjMode = BravodexProjection2D.ProjectionModeEnum.PlanView;

            mBravodexProj = new BravodexProjection2D(mProjMode);
            mBravodexProj.UpdatedPoints2D += MBravodexProj_UpdatedPoints2D;

            mMeasurement = new Measurement(0, true, GlobalItems.BravodexMode);
        }

        #region Drawing

        /// <summary>
        /// Projects the measurement's points (open or closed as the mode's setting says) in the
        /// current projection mode; UpdateDrawing follows when the projection is done.
        /// </summary>
        public void UpdateProjection()
        {
            try
            {
                mBravodexProj.ProjectionMode = mProjMode;
                List<BravodexPoint> points = GetMeasurementPoints(IsOpen());
                if (points.Count > 0)
                    mBravodexProj.UpdatePoints3D(points);
                else
                    mBravodexProj.ClearData();
            }
            catch (Exception ex)
            {
                BravodexAnalytics.HandleException("ViewModelDrawMeasurement", "UpdateProjection", ex);
            }
        }

        /// <summary>
        /// Free 3D starts partly isometric (orbit 0, elevation π/6); the flat views start unrotated.
        /// </summary>
        public void SetProjectionMode(BravodexProjection2D.ProjectionModeEnum mode)
        {
            mProjMode = mode;
            mBravodexProj.ProjectionMode = mode;
            mOrbitInProgress = 0;
            mElevationInProgress = 0;
            mBravodexProj.SetOrbitAndElevation(0.0, mode == BravodexProjection2D.ProjectionModeEnum.Free3D ? Math.PI / 6 : 0.0);
            UpdateProjection();
        }

        private bool IsOpen()
        {
            if (GlobalItems.BravodexMode == BravodexModes.PolyCam)
                return !GlobalItems.S.FlagPolygonClosePathEnds;
            if (GlobalItems.BravodexMode == BravodexModes.TrajectoryCart)
                return !GlobalItems.S.Flag3DTrajClosePathEnds;
            return !GlobalItems.S.Flag3DPointsClosePathEnds;
        }

        /// <summary>
        /// Trajectory points keep their own types; the points of a 3D points or polygon result are
        /// all connect points (dots that can be tapped). A polygon gives the shape of the view
        /// chosen.
        /// </summary>
        private List<BravodexPoint> GetMeasurementPoints(bool open)
        {
            List<BravodexPoint> points = new List<BravodexPoint>();
            BravodexResult result = mMeasurement?.Result;
            List<double[]> xyz = null;

            if (result is BravodexTrajectory3DResult)
            {
                points.AddRange(open ? (result as BravodexTrajectory3DResult).PointsOpen : (result as BravodexTrajectory3DResult).PointsClosed);
            }
            else if (result is BravodexPoints3DResult)
            {
                xyz = open ? (result as BravodexPoints3DResult).PointsOpen : (result as BravodexPoints3DResult).PointsClosed;
            }
            else if (result is BravodexIrregularShapeResult)
            {
                ShapeDetail shape = mProjMode == BravodexProjection2D.ProjectionModeEnum.PlanView ? (result as BravodexIrregularShapeResult).ShapePV : (result as BravodexIrregularShapeResult).ShapeBF;
                xyz = open ? shape.PointsXY : shape.PointsXYClosed;
            }

            if (xyz != null)
            {
                foreach (double[] p in xyz)
                {
                    points.Add(new BravodexPoint(new double[] { p[0], p[1], p.Length > 2 ? p[2] : 0 }, BravodexPoint.BravodexPointTypeEnum.Connect));
                }
            }
            return points;
        }

        /// <summary>
        /// The flat views give metres, scaled here by the projection's Scale (three times the
        /// largest offset from the centre); the free 3D view gives points already divided by their
        /// viewing distance.
        /// </summary>
        private void MBravodexProj_UpdatedPoints2D(object sender, List<BravodexPoint> points2D)
        {
            float scale = (mProjMode == BravodexProjection2D.ProjectionModeEnum.Free3D || mBravodexProj.Scale <= 0) ? 1f : mBravodexProj.Scale;
            lock (Points)
            {
                Points.Clear();
                foreach (BravodexPoint p in points2D)
                {
                    Points.Add(new BravodexPoint(new double[] { p.XYZ[0] / scale, p.XYZ[1] / scale, 0 }, p.BravodexPointType));
                }
            }
            UpdateDrawing?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Instruction and timer bar

        /// <summary>
        /// Shows an instruction (a string id), or with -1 the current one.
        /// </summary>
        public void SetInstruction(TextView textView, int instructionId)
        {
            if (instructionId >= 0)
                _instructionId = instructionId;
            textView.Text = _activity.GetString(_instructionId);
        }

        private void ShowInstruction(int instructionId)
        {
            _instructionId = instructionId;
            UpdateInstructionTimerBar?.Invoke(this, EventArgs.Empty);
        }

        private void StartTicker()
        {
            StopTicker();
            _barStep = 0;
            _ticker = new Timer(50);
            _ticker.AutoReset = true;
            _ticker.Elapsed += _ticker_Elapsed;
            _ticker.Start();
            GlobalItems.SFX.PlayTimerGreen();
        }

        private void StopTicker()
        {
            if (_ticker != null)
            {
                _ticker.Stop();
                _ticker.Elapsed -= _ticker_Elapsed;
                _ticker.Dispose();
                _ticker = null;
            }
            _barStep = 0;
            TimerBarClipLevel = 0;
        }

        /// <summary>
        /// Every 50 ms of a move the bar grows; at the yellow tick the user is told to stop.
        /// </summary>
        private void _ticker_Elapsed(object sender, ElapsedEventArgs e)
        {
            _barStep++;
            int progress = _barStep * _link.TickMultiplier;
            TimerBarClipLevel = progress <= 10000 ? progress : 10000;
            if (_barStep == _link.TicksYellow)
            {
                GlobalItems.SFX.PlayTimerRed();
                _instructionId = Resource.String.MS_STOP;
            }
            UpdateInstructionTimerBar?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Measuring

        /// <summary>
        /// Starts a new measurement: the drawing is cleared and the sensor handler started.
        /// </summary>
        public void PrepareMotionMeasure()
        {
            FlagMeasuring = true;
            FlagShowFinishButton = false;
            FlagWarnings = false;
            CritiqueList = new List<MeasurementCritique>();
            GlobalItems.cntPoints = 0;
            mMeasurement = new Measurement(0, true, GlobalItems.BravodexMode);
            mBravodexProj.ClearData();
            _instructionId = GlobalItems.S.FlagUseBLE ? Resource.String.MA_LBLE : Resource.String.MA_L1;

            _sh = _link.Start(_sh_MotionMeasureUpdate, _sh_BatteryVoltageUpdate, _sh_ModuleValid);
        }

        /// <summary>
        /// Stops measuring without a result.
        /// </summary>
        public void StopMotionMeasure()
        {
            FlagMeasuring = false;
            GlobalItems.SFX.StopTimerSFX();
            _link.Stop(_activity);
            _sh = null;
            StopTicker();
            UpdateInstructionTimerBar?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The user's finish: the engine's result so far becomes the measurement.
        /// </summary>
        public void FinishMeasurement()
        {
            FlagMeasuring = false;
            BravodexResult result = _sh.Finish();
            StopMotionMeasure();
            CompleteMeasurement(result);
        }

        /// <summary>
        /// Called when leaving the screen without keeping this model: measuring stops and the model
        /// is dropped from GlobalItems.
        /// </summary>
        public void Reset(Activity activity)
        {
            if (FlagMeasuring)
            {
                _activity = activity;
                StopMotionMeasure();
            }
            mBravodexProj.UpdatedPoints2D -= MBravodexProj_UpdatedPoints2D;
            lock (Points)
            {
                Points.Clear();
            }
            mDisplayGestureGuideLevel = 0;
            if (GlobalItems.vmDM == this)
                GlobalItems.vmDM = null;
        }

        /// <summary>
        /// The finished measurement goes first in GlobalItems.Measurements (at most 5 kept), with
        /// its warnings for the view shown.
        /// </summary>
        private void CompleteMeasurement(BravodexResult result)
        {
            mMeasurement = new Measurement(_activity, result, GlobalItems.BravodexMode, GlobalItems.FlagTutorialMode, true);
            GlobalItems.DateTimeOfLastMeasurement = DateTime.Now;
            if (GlobalItems.Measurements.Count == 5)
            {
                GlobalItems.Measurements.RemoveAt(4);
            }
            GlobalItems.Measurements.Insert(0, mMeasurement);

            CritiqueList = mMeasurement.UpdateWarningsForPolygon(mProjMode == BravodexProjection2D.ProjectionModeEnum.PlanView, IsOpen());
            FlagWarnings = CritiqueList.Count > 0;
            _instructionId = Resource.String.MS_RESULT;
            UpdateProjection();

            UpdateResult?.Invoke(this, mMeasurement);
            UpdateUI?.Invoke(this, EventArgs.Empty);
            MeasurementComplete?.Invoke(this, EventArgs.Empty);
        }

        private void _sh_ModuleValid(object sender, bool e)
        {
            if (!e)
                ModuleInvalid?.Invoke(this, EventArgs.Empty);
        }

        private void _sh_BatteryVoltageUpdate(object sender, double e)
        {
            if (e <= GlobalItems.BatteryVoltageThreshold)
                ModuleBatteryWarn?.Invoke(this, (float)e);
        }

        /// <summary>
        /// Runs on the sensor handler's thread; the work goes to the UI thread. The engine's finish
        /// and the loss of movement clear FlagMeasuring and stop the handler here already, so that
        /// no later update finishes the measurement twice.
        /// </summary>
        private void _sh_MotionMeasureUpdate(object sender, MotionMeasureEventArgs e)
        {
            if (e.Status == MotionMeasure.Status.EngineUpdate)
            {
                if (!FlagMeasuring)
                    return;
                if (e.EngineStatus == StatusFlag.MeasurementFinished || e.EngineStatus == StatusFlag.CausalTransitionMoveToStill)
                {
                    FlagMeasuring = false;
                    _sh.Stop();
                }
            }
            _activity.RunOnUiThread(() => HandleUpdate(e));
        }

        /// <summary>
        /// Updates that arrive after measuring was stopped (_sh cleared) are dropped.
        /// </summary>
        private void HandleUpdate(MotionMeasureEventArgs e)
        {
            if (_sh == null)
                return;

            switch (e.Status)
            {
                case MotionMeasure.Status.EngineUpdate:
                    HandleEngineUpdate(e);
                    break;
                case MotionMeasure.Status.HoldStill:
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxStepPrompt);
                    break;
                case MotionMeasure.Status.StationaryChange:
                    if (e.EngineResult.Stationary && (e.EngineStatus == StatusFlag.WaitMoveCompletion || e.EngineStatus == StatusFlag.RecordingMove))
                        ShowInstruction(Resource.String.MA_L2);
                    break;
                case MotionMeasure.Status.Searching:
                case MotionMeasure.Status.Connecting:
                    ShowInstruction(Resource.String.MA_LBLE);
                    break;
                case MotionMeasure.Status.FirstData:
                    ShowInstruction(Resource.String.MA_L1);
                    break;
                case MotionMeasure.Status.Error:
                    // The handler has ended its run. With the module, a lost link brings the
                    // Bluetooth 5 warning.
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                    StopMotionMeasure();
                    Error?.Invoke(this, new MeasurementErrorEventArgs() { FlagWarnBluetooth5 = GlobalItems.S.FlagUseBLE });
                    break;
            }
        }

        /// <summary>
        /// Each DataOverrun is a point reached: the running result is shown and drawn, and the
        /// finish button appears.
        /// </summary>
        private void HandleEngineUpdate(MotionMeasureEventArgs e)
        {
            switch (e.EngineStatus)
            {
                case StatusFlag.WaitForStationary:
                    StopTicker();
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxMovePrompt);
                    ShowInstruction(Resource.String.MS_M_2);
                    break;
                case StatusFlag.DataOverrun:
                    GlobalItems.cntPoints++;
                    StopTicker();
                    GlobalItems.SFX.StopTimerSFX();
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxMovePrompt);
                    mMeasurement = new Measurement(_activity, _sh.LastResult, GlobalItems.BravodexMode, GlobalItems.FlagTutorialMode, false);
                    FlagShowFinishButton = true;
                    _instructionId = Resource.String.MS_M_2;
                    UpdateProjection();
                    UpdateResult?.Invoke(this, mMeasurement);
                    UpdateUI?.Invoke(this, EventArgs.Empty);
                    break;
                case StatusFlag.RecordingMove:
                case StatusFlag.WaitMoveCompletion:
                    StartTicker();
                    ShowInstruction(Resource.String.MS_M_3);
                    break;
                case StatusFlag.MeasurementCaptured:
                case StatusFlag.WaitForBiasReading:
                    StopTicker();
                    GlobalItems.SFX.StopTimerSFX();
                    ShowInstruction(Resource.String.MS_MOVE);
                    break;
                case StatusFlag.MeasurementFinished:
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxEndConfirm);
                    StopMotionMeasure();
                    CompleteMeasurement(e.EngineResult);
                    break;
                case StatusFlag.CausalTransitionMoveToStill:
                    GlobalItems.SFX.PlaySFX(GlobalItems.SFX.SfxClearCancel);
                    StopMotionMeasure();
                    ShowInstruction(Resource.String.MA_fault);
                    UpdateUI?.Invoke(this, EventArgs.Empty);
                    break;
            }
        }

        #endregion
    }
}
