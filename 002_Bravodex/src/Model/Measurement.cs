/*
 * Wraps one measurement result in a model that knows its measuring mode. The main constructor
 * replaces the raw BravodexResult with the result subclass for the BravodexModes value. It then
 * derives a warning flag, a list of MeasurementCritique entries and an OK/Bad status from that
 * subclass's warnings and its IsSilly verdict. Value, Distance, GetText, GetMDFD and GetJsonObject
 * read mode-specific fields of the wrapped result, and several of them also consult app-wide
 * settings in GlobalItems, so the same instance can report different numbers or text after a
 * setting changes. Warnings in ExludedWarnings are held back while a measurement is in progress
 * and are added later by MeasurementCompleted or by constructing with completed set. Average folds
 * several measurements of one mode into a new instance, Export and Import round-trip an instance
 * and its averaged children through JSON text, and ExportCAD writes point lists to DXF or CSV
 * files for sharing.
 */
using Android.Content;
using Android.OS;
using Android.Text;
using Bravodex.Classes;
using SyraVel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using static SyraVel.BravodexPoint;

namespace Bravodex.Model
{
    /// <summary>
    /// Holds a mode, a wrapped result and the derived warning state; _flagNoResult decides whether
    /// members read that result at all or report the stored _value instead.
    /// </summary>
    public class Measurement
    {
        /// <summary>
        /// Warnings in this list neither set FlagWarning nor produce critiques while a measurement
        /// is incomplete: the main constructor filters them when completed is false, and
        /// MeasurementCompleted later adds critiques for exactly these. The list is static and
        /// shared by all instances, so changing it changes the filtering everywhere.
        /// </summary>
        private static List<BravodexWarnings> ExludedWarnings = new List<BravodexWarnings>
        {
            BravodexWarnings.PointDistanceRatio,
            BravodexWarnings.ReferenceOutOfFrame,
            BravodexWarnings.MeasurementNotStable,
            BravodexWarnings.ConfidenceTooLowForSpeckleReading
        };

        /// <summary>
        /// The individual measurements that Average combined into this one; Average stores the
        /// caller's list itself, not a copy. It stays null for ordinary measurements, and Export
        /// then omits the key.
        /// </summary>
        public List<Measurement> IndiMeasurements;
        /// <summary>
        /// True once the measurement is finished. It lets Value switch POINTS3D and
        /// TRAJECTORY3DDIRECT to the closed path when the close-ends settings are on, lets
        /// GetSidesText honour a request for closed sides, and makes GetText show full perimeters
        /// for shapes.
        /// </summary>
        private bool _flagComplete;
        /// <summary>
        /// True for fixed-value instances from the second constructor: Value then returns _value
        /// and GetText shows zero readings instead of reading Result. Average clears it on the
        /// combined measurement once a real combined result is attached.
        /// </summary>
        private bool _flagNoResult;
        /// <summary>
        /// Number reported by Value while _flagNoResult is set; DemoAverage writes the mean here,
        /// and Export/Import carry it as invariant-culture text.
        /// </summary>
        private double _value;
        /// <summary>
        /// Computed from the mode in both public constructors and restored by Import; when true
        /// GetText formats Value with the angle unit, and IsAngular exposes it.
        /// </summary>
        private bool FlagAngularMeasurement;

        #region Constructors
        /// <summary>
        ///  Creates a Measurement instance from an BravodexResult object
        /// </summary>
        /// <param name="result">Bravodex Result</param>
        /// <param name="mode">Bravodex Mode</param>
        /// <param name="tutMode">Whether in Tutorial Mode?</param>
        public Measurement(Context context, BravodexResult result, BravodexModes mode, bool tutMode = false, bool completed = false)
        {
            TutMode = tutMode;
            // The raw result is stored first and then replaced in the switch below by a
            // mode-specific wrapper built from it; for a mode with no case the raw result stays in
            // place.
            Result = result;
            Mode = mode;
            // Decides here whether excluded warnings count, and later which path Value reads for
            // POINTS3D and TRAJECTORY3DDIRECT.
            _flagComplete = completed;
            // Creation timestamp; Export saves it and Import restores it. GetMDFD prints the time
            // of its own call rather than this value.
            DateTime = DateTime.Now;

            // Starts empty so that a mode without a case below ends with no warnings, no critiques
            // and an OK status.
            List<BravodexWarnings> resultWarning = new List<BravodexWarnings>();
            // Set from the mode's IsSilly check; when true, the warnings are replaced further down
            // by a single impossibility critique.
            bool flagSilly = false;

            // Each case wraps the raw result in the subclass for its mode and copies that
            // subclass's FlagWarning, Warnings and IsSilly verdict. The copied FlagWarning is
            // recomputed from resultWarning after the switch, so only the warning list and the
            // silly flag carry forward.
            switch (Mode)
            {
                case BravodexModes.SPACE:
                    {
                        // SPACE passes 0 as the second argument when FlagUseBLE is set and 1
                        // otherwise; Average builds the combined SPACE result with the same
                        // expression.
                        Result = new BravodexSpaceResult(result, GlobalItems.S.FlagUseBLE ? 0 : 1);
                        FlagWarning = (Result as BravodexSpaceResult).FlagWarning;
                        resultWarning = (Result as BravodexSpaceResult).Warnings;
                        flagSilly = (Result as BravodexSpaceResult).IsSilly();
                        break;
                    }
                case BravodexModes.OBJECT:
                    {
                        // The boolean is true when either the point-to-point setting or BLE use is
                        // off, and false only when both are on. CorrectObjP2P and Average pass the
                        // same expression, so any change to it should be made in all three places.
                        Result = new BravodexObjectResult(result, !GlobalItems.S.FlagObjPoint2Point || !GlobalItems.S.FlagUseBLE);
                        FlagWarning = (Result as BravodexObjectResult).FlagWarning;
                        resultWarning = (Result as BravodexObjectResult).Warnings;
                        flagSilly = (Result as BravodexObjectResult).IsSilly();
                        break;
                    }
                case BravodexModes.ANGLE:
                    {
                        // ANGLE and SLOPE share BravodexAngleResult and differ only in the
                        // AngleType passed, H here and V for SLOPE.
                        Result = new BravodexAngleResult(result, BravodexAngleResult.AngleType.H);
                        FlagWarning = (Result as BravodexAngleResult).FlagWarning;
                        resultWarning = (Result as BravodexAngleResult).Warnings;
                        flagSilly = (Result as BravodexAngleResult).IsSilly();
                        break;
                    }
                case BravodexModes.SLOPE:
                    {
                        Result = new BravodexAngleResult(result, BravodexAngleResult.AngleType.V);
                        FlagWarning = (Result as BravodexAngleResult).FlagWarning;
                        resultWarning = (Result as BravodexAngleResult).Warnings;
                        flagSilly = (Result as BravodexAngleResult).IsSilly();
                        break;
                    }
                case BravodexModes.DIGITALLEVEL:
                    {
                        // DIGITALLEVEL keeps both a flat and a notch horizon angle in its result;
                        // Value picks one by DigitalLevelMode while GetMDFD prints both.
                        Result = new BravodexDigitalLevelResult(result);
                        FlagWarning = (Result as BravodexDigitalLevelResult).FlagWarning;
                        resultWarning = (Result as BravodexDigitalLevelResult).Warnings;
                        flagSilly = (Result as BravodexDigitalLevelResult).IsSilly();
                        break;
                    }
                case BravodexModes.LEVEL:
                // LEVEL and LEVELPERP share one result type; GetText draws them differently, with
                // LEVELPERP adding the sideways distance.
                case BravodexModes.LEVELPERP:
                    {
                        Result = new BravodexLevelResult(result);
                        FlagWarning = (Result as BravodexLevelResult).FlagWarning;
                        resultWarning = (Result as BravodexLevelResult).Warnings;
                        flagSilly = (Result as BravodexLevelResult).IsSilly();
                        break;
                    }
                case BravodexModes.VLEVEL:
                case BravodexModes.VLEVELTAKEOFF:
                    {
                        Result = new BravodexVLevelResult(result);
                        FlagWarning = (Result as BravodexVLevelResult).FlagWarning;
                        resultWarning = (Result as BravodexVLevelResult).Warnings;
                        flagSilly = (Result as BravodexVLevelResult).IsSilly();
                        break;
                    }
                // The three gradient modes build the same BravodexGradientResult from the raw
                // result; they differ only in how Value, GetText and GetJsonObject present it.
                case BravodexModes.GRADIENT:
                {
                    Result = new BravodexGradientResult(result);
                    FlagWarning = (Result as BravodexGradientResult).FlagWarning;
                    resultWarning = (Result as BravodexGradientResult).Warnings;
                    flagSilly = (Result as BravodexGradientResult).IsSilly();
                    break;
                }
                case BravodexModes.GRADIENT4Rail:
                    {
                        Result = new BravodexGradientResult(result);
                        FlagWarning = (Result as BravodexGradientResult).FlagWarning;
                        resultWarning = (Result as BravodexGradientResult).Warnings;
                        flagSilly = (Result as BravodexGradientResult).IsSilly();
                        break;
                    }
                case BravodexModes.GRADIENTPLUS:
                    {
                        Result = new BravodexGradientResult(result);
                        FlagWarning = (Result as BravodexGradientResult).FlagWarning;
                        resultWarning = (Result as BravodexGradientResult).Warnings;
                        flagSilly = (Result as BravodexGradientResult).IsSilly();
                        break;
                    }
                case BravodexModes.HEIGHT:
                    {
                        // HEIGHT gets its own result type here, while Distance reads it through
                        // the gradient result type.
                        Result = new BravodexHeightResult(result);
                        FlagWarning = (Result as BravodexHeightResult).FlagWarning;
                        resultWarning = (Result as BravodexHeightResult).Warnings;
                        flagSilly = (Result as BravodexHeightResult).IsSilly();
                        break;
                    }
                case BravodexModes.PIPERUN:
                    {
                        Result = new BravodexPipeRunResult(result);
                        FlagWarning = (Result as BravodexPipeRunResult).FlagWarning;
                        resultWarning = (Result as BravodexPipeRunResult).Warnings;
                        flagSilly = (Result as BravodexPipeRunResult).IsSilly();
                        break;
                    }
                case BravodexModes.POINTS3D:
                    {
                        // POINTS3D passes true as the second argument; the open and closed point
                        // lists it exposes are chosen later by Value, GetSidesText and the export
                        // methods.
                        Result = new BravodexPoints3DResult(result, true);
                        FlagWarning = (Result as BravodexPoints3DResult).FlagWarning;
                        resultWarning = (Result as BravodexPoints3DResult).Warnings;
                        flagSilly = (Result as BravodexPoints3DResult).IsSilly();
                        break;
                    }
                case BravodexModes.CIRCLE:
                case BravodexModes.ARC:
                    {
                        Result = new BravodexCircleResult(result);
                        FlagWarning = (Result as BravodexCircleResult).FlagWarning;
                        resultWarning = (Result as BravodexCircleResult).Warnings;
                        flagSilly = (Result as BravodexCircleResult).IsSilly();
                        break;
                    }
                case BravodexModes.THICKNESS:
                    {
                        // THICKNESS passes 0d as second argument; Value later reads the result's
                        // Perpendicular while Distance reads its Value.
                        Result = new BravodexThicknessResult(result, 0d);
                        FlagWarning = (Result as BravodexThicknessResult).FlagWarning;
                        resultWarning = (Result as BravodexThicknessResult).Warnings;
                        flagSilly = (Result as BravodexThicknessResult).IsSilly();
                        break;
                    }
                case BravodexModes.AREA2D:
                    {
                        // When FlagAuto2DA is set no points of interest are passed; otherwise the
                        // app-wide GlobalItems.listPoI is handed over, so the result depends on
                        // that list as it stands at construction time.
                        List<PointOfInterest> poiList = GlobalItems.S.FlagAuto2DA ? null : GlobalItems.listPoI;
                        Result = new BravodexArea2DResult(result, false, poiList);
                        FlagWarning = (Result as BravodexArea2DResult).FlagWarning;
                        resultWarning = (Result as BravodexArea2DResult).Warnings;
                        flagSilly = (Result as BravodexArea2DResult).IsSilly();
                        break;
                    }
                case BravodexModes.LINEAR2D:
                    {
                        // LINEAR2D reuses the 2D area result with no points of interest; it
                        // differs from AREA2D only in how it is displayed and exported.
                        Result = new BravodexArea2DResult(result, false, null);
                        FlagWarning = (Result as BravodexArea2DResult).FlagWarning;
                        resultWarning = (Result as BravodexArea2DResult).Warnings;
                        flagSilly = (Result as BravodexArea2DResult).IsSilly();
                        break;
                    }
                case BravodexModes.BOX3D:
                    {
                        // BOX3D follows the same rule as AREA2D, keyed on FlagAuto3DV instead.
                        List<PointOfInterest> poiList = GlobalItems.S.FlagAuto3DV ? null : GlobalItems.listPoI;
                        Result = new BravodexBox3DResult(result, false, poiList);
                        FlagWarning = (Result as BravodexBox3DResult).FlagWarning;
                        resultWarning = (Result as BravodexBox3DResult).Warnings;
                        flagSilly = (Result as BravodexBox3DResult).IsSilly();
                        break;
                    }
                case BravodexModes.POLYGONS:
                    {
                        // POLYGONS passes false and IRREGULARAREA true to the same shape result;
                        // neither consults IsSilly, so flagSilly stays false for them.
                        Result = new BravodexIrregularShapeResult(result, false);

                        FlagWarning = (Result as BravodexIrregularShapeResult).FlagWarning;
                        resultWarning = (Result as BravodexIrregularShapeResult).Warnings;
                        flagSilly = false;
                        break;
                    }
                case BravodexModes.IRREGULARAREA:
                    {
                        Result = new BravodexIrregularShapeResult(result, true);
                        FlagWarning = (Result as BravodexIrregularShapeResult).FlagWarning;
                        resultWarning = (Result as BravodexIrregularShapeResult).Warnings;
                        flagSilly = false;
                        break;
                    }
                case BravodexModes.TRAJECTORY3D:
                    {
                        // TRAJECTORY3D passes true and TRAJECTORY3DDIRECT false to the same
                        // trajectory result; neither consults IsSilly.
                        Result = new BravodexTrajectory3DResult(result, true);
                        FlagWarning = (Result as BravodexTrajectory3DResult).FlagWarning;
                        resultWarning = (Result as BravodexTrajectory3DResult).Warnings;
                        flagSilly = false;
                        break;
                    }
                case BravodexModes.TRAJECTORY3DDIRECT:
                    {
                        Result = new BravodexTrajectory3DResult(result, false);
                        FlagWarning = (Result as BravodexTrajectory3DResult).FlagWarning;
                        resultWarning = (Result as BravodexTrajectory3DResult).Warnings;
                        flagSilly = false;
                        break;
                    }
                // Unlisted modes keep the raw result and the empty warning list, so the
                // measurement ends OK with no critiques.
                default:
                    break;
            }

            // Angular modes get angle formatting in GetText; the second constructor computes this
            // flag with the same expression.
            FlagAngularMeasurement = (Mode == BravodexModes.ANGLE ||
                Mode == BravodexModes.SLOPE ||
                Mode == BravodexModes.DIGITALLEVEL);

            // While incomplete, warnings in ExludedWarnings are ignored: for warnings
            // {ReferenceOutOfFrame} Except leaves nothing, so FlagWarning is false, whereas with
            // completed true the Count is 1 and FlagWarning is true.
            if (!completed)
            {
                FlagWarning = resultWarning.Except(ExludedWarnings).Count() > 0;
            } else
            {
                FlagWarning = resultWarning.Count > 0;
            }

            // An implausible result overrides the warning list: the critiques become one
            // impossibility critique and the measurement is marked as warned, whatever the
            // warnings were.
            if (flagSilly)
            {
                CritiqueList = new List<MeasurementCritique>();
                CritiqueList.Add(MeasurementCheck.CritiqueImpossible(context));
                FlagWarning = true;
            }
            else
            {
                CritiqueList = new List<MeasurementCritique>();
                // Critiques are built only when a counted warning exists, so a measurement whose
                // warnings are all excluded keeps an empty list.
                if (FlagWarning)
                {
                    foreach (BravodexWarnings warning in resultWarning)
                    {
                        // Same exclusion rule as the flag above: excluded warnings become
                        // critiques only when completed is true. Each critique is built from the
                        // raw result passed in, not from the wrapper now held in Result.
                        if (completed || !ExludedWarnings.Contains(warning))
                        {
                            CritiqueList.Add(MeasurementCritique.FromWarning(warning, result, Mode));
                        }
                    }
                }
            }
            // Status mirrors FlagWarning; IsGood tests Status, so any counted warning or an
            // implausible result makes the measurement report not good.
            Status = (FlagWarning) ? MeasurementStatus.Bad : MeasurementStatus.OK;
        }

        /// <summary>
        ///  Creates a Measurement instance with a fixed value
        /// </summary>
        /// <param name="value">Value for fixed measurement</param>
        public Measurement(double value, bool isGood, BravodexModes mode)
        {
            // Builds a placeholder that reports a fixed number: Value returns value, GetText shows
            // zero readings, and Result is an empty base BravodexResult rather than a mode
            // subclass. Average and DemoAverage start from one of these.
            TutMode = false;
            _flagNoResult = true;
            _value = value;
            Result = new BravodexResult { };
            Mode = mode;
            DateTime = DateTime.Now;

            FlagAngularMeasurement = (Mode == BravodexModes.ANGLE ||
                Mode == BravodexModes.SLOPE ||
                Mode == BravodexModes.DIGITALLEVEL);

            CritiqueList = new List<MeasurementCritique>();
            // With no warnings and no critiques, status comes straight from isGood.
            Status = (isGood) ? MeasurementStatus.OK : MeasurementStatus.Bad;

        }

        /// <summary>
        /// Used by Import, which fills the fields from JSON; none of the public constructors' setup
        /// runs here.
        /// </summary>
        private Measurement() { }
        #endregion

        #region Properties
        /// <summary>
        /// Set by Import from its name argument; Export does not write it.
        /// </summary>
        public string Name { get; set; }
        public bool TutMode { get; set; }
        public BravodexResult Result { get; set; }

        /// <summary>
        /// Marks a combined result from Average or DemoAverage; in AREA2D text it moves the "="
        /// part onto its own line.
        /// </summary>
        public bool FlagAverage { get; set; }
        /// <summary>
        /// Changed only through the constructors, CorrectObjP2P, MeasurementCompleted, Average and
        /// Import; Status is derived from it in each of the instance paths.
        /// </summary>
        public bool FlagWarning { get; private set; }

        /// <summary>
        /// True when an average should be distrusted: DemoAverage sets it when any value strays
        /// more than 5% from the mean, and Average copies the combined result's FlagWarning into
        /// it.
        /// </summary>
        public bool FlagBadAverage { get; private set; }

        /// <summary>
        /// Decides which Result subclass the constructors build and which cast every mode-specific
        /// member uses; the casts use as, so Mode and the actual Result type have to agree or the
        /// member access after the cast fails.
        /// </summary>
        public BravodexModes Mode { get; private set; }

        public DateTime DateTime { get; set; }
        /// <summary>
        /// Set to true by Import, so instances loaded from JSON can be told apart from freshly
        /// measured ones.
        /// </summary>
        public bool FromSaved { get; private set; }

        public double Distance
        {
            get
            {
                // A length-like total that differs from Value for several modes: the 2D modes give
                // the sum of their two components and BOX3D the sum of three, so components 2 and
                // 3 give 5 here while Value reports the area.
                if (Mode == BravodexModes.AREA2D || Mode == BravodexModes.LINEAR2D)
                {
                    return (Result as BravodexArea2DResult).Components[0] + (Result as BravodexArea2DResult).Components[1];
                }
                else if (Mode == BravodexModes.BOX3D)
                {
                    return (Result as BravodexBox3DResult).Components[0] + (Result as BravodexBox3DResult).Components[1] + (Result as BravodexBox3DResult).Components[2];
                }
                else if (Mode == BravodexModes.GRADIENT || Mode == BravodexModes.GRADIENT4Rail || Mode == BravodexModes.HEIGHT)
                {
                    // Gradient and height modes give the gradient result's Value, the rise,
                    // instead of the gradient that Value reports.
                    return (Result as BravodexGradientResult).Value;
                }
                else if (Mode == BravodexModes.CIRCLE || Mode == BravodexModes.ARC)
                {
                    // Circle and arc give the arc length whatever CircleResultMode or
                    // ArcResultMode select.
                    return (Result as BravodexCircleResult).ArcLength;
                }
                else if (Mode == BravodexModes.SPACE)
                {
                    // SPACE gives the point-to-point value regardless of FlagSpaceP2P, which Value
                    // follows.
                    return (Result as BravodexSpaceResult).Value;
                }
                else if (Mode == BravodexModes.THICKNESS)
                {
                    return (Result as BravodexThicknessResult).Value;
                }
                else if (Mode == BravodexModes.DIGITALLEVEL)
                {
                    // DIGITALLEVEL has no length, so 0 is returned.
                    return 0;
                }
                else
                {
                    // Remaining modes fall back to Value, including the fixed number of a
                    // placeholder instance.
                    return Value;
                }
            }
        }

         /// <summary>
         /// The main number of the measurement. A fixed-value instance returns _value; otherwise
         /// the mode decides which field of the wrapped result is read, and for several modes an
         /// app-wide setting picks among fields, so the value can change when settings change
         /// without the measurement changing. Modes without a case return 0.
         /// </summary>
         public double Value
        {
            get
            {
                double vv = 0;
                if (_flagNoResult)
                {
                    vv = _value;
                }
                else
                {
                    switch (Mode)
                    {
                        case BravodexModes.SPACE:
                            // FlagSpaceP2P selects the point-to-point distance; otherwise the
                            // perpendicular distance is reported.
                            vv = (GlobalItems.S.FlagSpaceP2P) ? (Result as BravodexSpaceResult).Value : (Result as BravodexSpaceResult).Perpendicular;
                            break;

                        case BravodexModes.OBJECT:
                            vv = (Result as BravodexObjectResult).Value;
                            break;

                        case BravodexModes.SLOPE:
                        case BravodexModes.ANGLE:
                            vv = (Result as BravodexAngleResult).Value;
                            break;

                        case BravodexModes.DIGITALLEVEL:
                            // DigitalLevelMode 0 selects the flat horizon angle; any other value
                            // selects the notch horizon angle.
                            if (GlobalItems.S.DigitalLevelMode == 0)
                            {
                                vv = (Result as BravodexDigitalLevelResult).FlatHorizonAngle;
                            }
                            else
                            {
                                vv = (Result as BravodexDigitalLevelResult).NotchHorizonAngle;
                            }
                            break;

                        case BravodexModes.LEVELPERP:
                        case BravodexModes.LEVEL:
                            // Level modes report the height difference; its sign drives the up or
                            // down arrow in GetText.
                            vv = (Result as BravodexLevelResult).HeightDiff;
                            break;

                        case BravodexModes.VLEVELTAKEOFF:
                        case BravodexModes.VLEVEL:
                            // Vertical level modes report the horizontal distance; the vertical
                            // distance is shown only by GetText and GetJsonObject.
                            vv = (Result as BravodexVLevelResult).HDistance;
                            break;

                        case BravodexModes.HEIGHT:
                            vv = (Result as BravodexHeightResult).Value;
                            break;

                        case BravodexModes.GRADIENT:
                        case BravodexModes.GRADIENT4Rail:
                        case BravodexModes.GRADIENTPLUS:
                            // Gradient modes report the gradient, not the rise kept in the
                            // result's Value.
                            vv = (Result as BravodexGradientResult).Gradient;
                            break;

                        case BravodexModes.PIPERUN:
                            vv = (Result as BravodexPipeRunResult).Value;
                            break;

                        case BravodexModes.POINTS3D:
                            {
                                // The closed path is used only when the measurement is complete
                                // and Flag3DPointsClosePathEnds is on; an in-progress measurement
                                // reports the open path whatever the setting.
                                if (_flagComplete && GlobalItems.S.Flag3DPointsClosePathEnds)
                                {
                                    vv = (Result as BravodexPoints3DResult).ValueClosed;
                                }
                                else
                                {
                                    vv = (Result as BravodexPoints3DResult).ValueOpen;
                                }
                                break;
                            }

                        case BravodexModes.CIRCLE:
                            // CircleResultMode 0 or any unknown value gives the radius, 1 the
                            // diameter, 2 the circumference and 3 the area; GetText uses the same
                            // mapping with matching units.
                            switch (GlobalItems.S.CircleResultMode)
                            {
                                case 0:
                                default:
                                    vv = (Result as BravodexCircleResult).Radius;
                                    break;
                                case 1:
                                    vv = (Result as BravodexCircleResult).Diameter;
                                    break;
                                case 2:
                                    vv = (Result as BravodexCircleResult).Circumference;
                                    break;
                                case 3:
                                    vv = (Result as BravodexCircleResult).Area;
                                    break;
                            }
                            break;

                        case BravodexModes.ARC:
                            // ArcResultMode 0 or any unknown value gives the arc length, 1 the arc
                            // angle, 2 the segment area, 3 the chord length and 4 the radius.
                            switch (GlobalItems.S.ArcResultMode)
                            {
                                case 0:
                                default:
                                    vv = (Result as BravodexCircleResult).ArcLength;
                                    break;
                                case 1:
                                    vv = (Result as BravodexCircleResult).ArcAngle;
                                    break;
                                case 2:
                                    vv = (Result as BravodexCircleResult).SegmentArea;
                                    break;
                                case 3:
                                    vv = (Result as BravodexCircleResult).ChordLength;
                                    break;
                                case 4:
                                    vv = (Result as BravodexCircleResult).Radius;
                                    break;
                            }                            
                            break;

                        case BravodexModes.THICKNESS:
                            // Thickness reports the perpendicular distance, while Distance reports
                            // the result's Value.
                            vv = (Result as BravodexThicknessResult).Perpendicular;
                            break;

                        case BravodexModes.AREA2D:
                        case BravodexModes.LINEAR2D:
                            // Both 2D modes report the area, LINEAR2D included, even though its
                            // text shows only two components.
                            vv = (Result as BravodexArea2DResult).Area;
                            break;

                        case BravodexModes.BOX3D:
                            vv = (Result as BravodexBox3DResult).Volume;
                            break;

                        case BravodexModes.POLYGONS:
                        case BravodexModes.IRREGULARAREA:
                            vv = (Result as BravodexIrregularShapeResult).Value;
                            break;

                        case BravodexModes.TRAJECTORY3D:
                            // TRAJECTORY3D reports the open path length regardless of completion;
                            // only the direct variant below can switch to the closed path.
                            vv = (Result as BravodexTrajectory3DResult).ValueOpen;
                            break;

                        case BravodexModes.TRAJECTORY3DDIRECT:
                            // As with POINTS3D, the closed length needs completion and
                            // Flag3DTrajClosePathEnds.
                            if (_flagComplete && GlobalItems.S.Flag3DTrajClosePathEnds)
                            {
                                vv = (Result as BravodexTrajectory3DResult).ValueClosed;
                            } else
                            {
                                vv = (Result as BravodexTrajectory3DResult).ValueOpen;
                            }
                            break;
                    }
                }

                return vv;
            }
        }

        /// <summary>
        /// Set to Bad whenever FlagWarning ends true in the constructors, CorrectObjP2P and
        /// MeasurementCompleted; Import parses it from its saved name.
        /// </summary>
        public MeasurementStatus Status { get; private set; }

        /// <summary>
        /// Findings derived from the warnings; GetMDFD and GetJsonObject emit each critique's
        /// WarningCode. UpdateWarningsForPolygon may return this very list, so edits to its return
        /// value can change this one.
        /// </summary>
        public List<MeasurementCritique> CritiqueList { get; set; }

        /// <summary>
        /// Not read in this class; it is carried through Export and Import.
        /// </summary>
        public bool FlagManualFinish { get; set; }

        #endregion

        #region Calculation
        /// <summary>
        /// Builds a one-line comma-separated summary: formatted value, mode name, current time in
        /// invariant culture, critique count, PHONE or BRAVODEX from FlagUsePhone, then each
        /// critique code in braces. With FlagUsePhone off and two critiques with codes a and b, the
        /// line ends ", 2, BRAVODEX, {a}, {b}".
        /// </summary>
        public string GetMDFD()
        {
            string vvFull;
            // Each mode formats with a unit looked up by a fixed ID, so this text does not follow
            // the user's display units that GetText uses.
            switch (Mode)
            {
                case BravodexModes.ANGLE:
                case BravodexModes.SLOPE:
                    vvFull = Units.FindAngleWithID(100).ConvertPlainText(Value, true);
                    break;
                case BravodexModes.DIGITALLEVEL:
                    // Digital level prints both angles separated by "/", flat first, whatever
                    // DigitalLevelMode selects for Value.
                    vvFull = Units.FindAngleWithID(100).ConvertPlainText((Result as BravodexDigitalLevelResult).FlatHorizonAngle, true)
                        + "/" + Units.FindAngleWithID(100).ConvertPlainText((Result as BravodexDigitalLevelResult).NotchHorizonAngle, true);
                    break;
                case BravodexModes.AREA2D:
                case BravodexModes.LINEAR2D:
                    vvFull = Units.FindAreaWithID(1000).ConvertPlainText(Value, true);
                    break;

                case BravodexModes.BOX3D:
                    vvFull = Units.FindVolumeWithID(1100).ConvertPlainText(Value, true);
                    break;

                case BravodexModes.GRADIENT:
                    vvFull = Units.FindGradientWithID(100).ConvertPlainText(Value, true);
                    break;

                case BravodexModes.GRADIENT4Rail:
                    vvFull = Units.FindGradientWithID(100).ConvertPlainText(Value, true);
                    break;

                case BravodexModes.GRADIENTPLUS:
                    vvFull = Units.FindGradientWithID(100).ConvertPlainText(Value, true);
                    break;

                case BravodexModes.CIRCLE:
                case BravodexModes.ARC:
                    // Circle and arc print the radius, not the setting-dependent Value.
                    vvFull = Units.FindLinearWithID(1001).ConvertPlainText((Result as BravodexCircleResult).Radius, true);
                    break;

                default:
                    // Other modes format Value with the linear unit; for SPACE that still follows
                    // FlagSpaceP2P.
                    vvFull = Units.FindLinearWithID(1001).ConvertPlainText(Value, true);
                    break;

            }

            // The time appended is the moment of this call, not the stored DateTime.
            vvFull += ", " + Mode.ToString()
                + ", " + DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + ", " + CritiqueList.Count.ToString(System.Globalization.CultureInfo.InvariantCulture);

            // The source tag depends on the current FlagUsePhone setting at the time of the call.
            vvFull += ", " + ((GlobalItems.S.FlagUsePhone) ? "PHONE" : "BRAVODEX");

            foreach (MeasurementCritique critique in CritiqueList)
            {
                // Codes are written with the invariant culture so their digits do not depend on
                // the device locale.
                vvFull += ", {" + critique.WarningCode.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}";
            }

            return vvFull;
        }

        /// <summary>
        /// Re-evaluates an OBJECT measurement after the point-to-point or BLE setting changes. The
        /// result is asked to switch between point-to-point and edge-to-edge using the same boolean
        /// the constructor passes, and only if it reports a change are the warning flag, critiques
        /// and status rebuilt. Other modes, a null Result and results marked NoMeasurement are left
        /// alone.
        /// </summary>
        public void CorrectObjP2P(Context context)
        {
            if (Mode == BravodexModes.OBJECT
                && Result != null
                && Result.MeasurementStatus != StatusFlag.NoMeasurement)
            {
                if ((Result as BravodexObjectResult).ChangeP2PvE2E(!GlobalItems.S.FlagObjPoint2Point || !GlobalItems.S.FlagUseBLE))
                {
                    // Unlike the constructor, no ExludedWarnings filter is applied here, so each
                    // warning of the switched result becomes a critique when FlagWarning is set.
                    FlagWarning = (Result as BravodexObjectResult).FlagWarning;
                    var resultWarning = (Result as BravodexObjectResult).Warnings;

                    // An implausible switched result again replaces the critiques with a single
                    // impossibility critique and forces the warning flag.
                    if ((Result as BravodexObjectResult).IsSilly())
                    {
                        CritiqueList = new List<MeasurementCritique>();
                        CritiqueList.Add(MeasurementCheck.CritiqueImpossible(context));
                        FlagWarning = true;
                    }
                    else
                    {
                        CritiqueList = new List<MeasurementCritique>();
                        if (FlagWarning)
                        {
                            foreach (BravodexWarnings warning in resultWarning)
                            {
                                CritiqueList.Add(MeasurementCritique.FromWarning(warning, Result, Mode));
                            }
                        }
                    }

                    // Status is refreshed only inside the changed branch; when the result reports
                    // no change, flag, critiques and status stay as they were.
                    Status = (FlagWarning) ? MeasurementStatus.Bad : MeasurementStatus.OK;
                }
            }
        }
        
        #endregion

        #region Export to Json/CSV

        /// <summary>
        /// Builds a JSON object with the headline figures of the mode, labelled with the caller's
        /// modeString. Lengths are rounded to 4 decimals, angles, gradients and confidence to 2,
        /// areas to 7 and volume to 10. Modes without a case get only Mode and FlagWarning.
        /// </summary>
        public JObject GetJsonObject(string modeString)
        {
            JObject vv = new JObject();
            vv.Add("Mode", modeString);

            switch (Mode)
            {
                case BravodexModes.OBJECT:
                    vv.Add("Distance", Math.Round(Value, 4));
                    // P2P and E2E are complementary 0/1 flags taken from the result's FlagP2P, so
                    // exactly one of them is 1.
                    vv.Add("P2P", ((Result as BravodexObjectResult).FlagP2P)?1:0);
                    vv.Add("E2E", ((Result as BravodexObjectResult).FlagP2P) ? 0 : 1);
                    break;

                case BravodexModes.HEIGHT:
                    vv.Add("HeightDiff", Math.Round(Value, 4));
                    break;

                case BravodexModes.THICKNESS:
                    vv.Add("Thickness", Math.Round(Value, 4));
                    break;

                case BravodexModes.PIPERUN:
                    vv.Add("Distance", Math.Round(Value, 4));
                    break;

                case BravodexModes.TRAJECTORY3D:
                    vv.Add("CurveLength", Math.Round(Value, 4));
                    break;

                case BravodexModes.ANGLE:
                case BravodexModes.SLOPE:
                case BravodexModes.DIGITALLEVEL:
                    // Angular modes round Value to 2 decimals; for DIGITALLEVEL that is the angle
                    // selected by DigitalLevelMode.
                    vv.Add("Angle", Math.Round(Value, 2));
                    break;

                case BravodexModes.LEVEL:
                case BravodexModes.LEVELPERP:
                    // VDistance is the negated height difference, so HeightDiff -0.5 exports as
                    // 0.5, while HDistance is the absolute sideways offset; the sign survives in
                    // VDistance only.
                    vv.Add("HDistance", Math.Round(Math.Abs((Result as BravodexLevelResult).Sideways), 4));
                    vv.Add("VDistance", Math.Round(-(Result as BravodexLevelResult).HeightDiff, 4));
                    break;

                case BravodexModes.VLEVEL:
                case BravodexModes.VLEVELTAKEOFF:
                    // Here HDistance keeps its sign and VDistance is made absolute, the reverse of
                    // the level modes above.
                    vv.Add("HDistance", Math.Round((Result as BravodexVLevelResult).HDistance, 4));
                    vv.Add("VDistance", Math.Round(Math.Abs((Result as BravodexVLevelResult).VDistance), 4));
                    break;

                case BravodexModes.GRADIENT:
                case BravodexModes.GRADIENT4Rail:
                    // Gradient modes export absolute values, so the direction of the slope is not
                    // kept; GetText shows it as an arrow.
                    vv.Add("HeightDiff", Math.Round(Math.Abs((Result as BravodexGradientResult).Value), 4));
                    vv.Add("Distance", Math.Round(Math.Abs((Result as BravodexGradientResult).Sideways), 4));
                    vv.Add("Gradient", Math.Round(Math.Abs((Result as BravodexGradientResult).Gradient), 2));
                    break;

                case BravodexModes.GRADIENTPLUS:
                    // GRADIENTPLUS exports rise and run only, without the gradient.
                    vv.Add("Rise", Math.Round(Math.Abs((Result as BravodexGradientResult).Value), 4));
                    vv.Add("Run", Math.Round(Math.Abs((Result as BravodexGradientResult).Sideways), 4));
                    break;

                case BravodexModes.BOX3D:
                    // Box components are made absolute before rounding; volume keeps 10 decimals,
                    // so small volumes keep their digits.
                    vv.Add("X", Math.Round(Math.Abs((Result as BravodexBox3DResult).Components[0]), 4));
                    vv.Add("Y", Math.Round(Math.Abs((Result as BravodexBox3DResult).Components[1]), 4));
                    vv.Add("Z", Math.Round(Math.Abs((Result as BravodexBox3DResult).Components[2]), 4));
                    vv.Add("Volume", Math.Round(Math.Abs((Result as BravodexBox3DResult).Value), 10));
                    break;

                case BravodexModes.AREA2D:
                    // AREA2D exports both components and the area; LINEAR2D below exports only the
                    // components.
                    vv.Add("X", Math.Round(Math.Abs((Result as BravodexArea2DResult).Components[0]), 4));
                    vv.Add("Y", Math.Round(Math.Abs((Result as BravodexArea2DResult).Components[1]), 4));
                    vv.Add("Area", Math.Round(Math.Abs((Result as BravodexArea2DResult).Value), 7));
                    break;

                case BravodexModes.LINEAR2D:
                    vv.Add("X", Math.Round(Math.Abs((Result as BravodexArea2DResult).Components[0]), 4));
                    vv.Add("Y", Math.Round(Math.Abs((Result as BravodexArea2DResult).Components[1]), 4));
                    break;

                case BravodexModes.SPACE:
                    // SPACE exports both distances regardless of FlagSpaceP2P.
                    vv.Add("Perpendicular", Math.Round((Result as BravodexSpaceResult).Perpendicular, 4));
                    vv.Add("P2P", Math.Round((Result as BravodexSpaceResult).Value, 4));
                    break;

                case BravodexModes.POINTS3D:
                    // Point lists are rounded element by element through UtilityClass.Round before
                    // conversion to JSON arrays; both open and closed lists are written.
                    vv.Add("PointsOpen", Newtonsoft.Json.Linq.JToken.FromObject(UtilityClass.Round((Result as BravodexPoints3DResult).PointsOpen, 4)));
                    vv.Add("PointsClosed", Newtonsoft.Json.Linq.JToken.FromObject(UtilityClass.Round((Result as BravodexPoints3DResult).PointsClosed, 4)));
                    break;

                case BravodexModes.TRAJECTORY3DDIRECT:
                    // Trajectory points are first reduced to plain coordinate arrays by ExportXYZ,
                    // so point types such as pins are not exported.
                    vv.Add("PointsOpen", Newtonsoft.Json.Linq.JToken.FromObject(UtilityClass.Round(SyraVel.BravodexPointExtensions.ExportXYZ((Result as BravodexTrajectory3DResult).PointsOpen), 4)));
                    vv.Add("PointsClosed", Newtonsoft.Json.Linq.JToken.FromObject(UtilityClass.Round(SyraVel.BravodexPointExtensions.ExportXYZ((Result as BravodexTrajectory3DResult).PointsClosed), 4)));
                    break;

                case BravodexModes.IRREGULARAREA:
                case BravodexModes.POLYGONS:
                    // Shape modes nest two objects, BestFit from ShapeBF and PlanView from
                    // ShapePV, each with its own perimeter and area.
                    var vi = new JObject();
                    vi.Add("Perimeter", Math.Round((Result as BravodexIrregularShapeResult).ShapeBF.Perimeter, 4));
                    vi.Add("Area", Math.Round((Result as BravodexIrregularShapeResult).ShapeBF.Area, 7));
                    var vp = new JObject();
                    vp.Add("Perimeter", Math.Round((Result as BravodexIrregularShapeResult).ShapePV.Perimeter, 4));
                    vp.Add("Area", Math.Round((Result as BravodexIrregularShapeResult).ShapePV.Area, 7));
                    vv.Add("BestFit", vi);
                    vv.Add("PlanView", vp);
                    break;

                case BravodexModes.CIRCLE:
                    {
                        // Circle and arc export every derived figure, not only the one chosen by
                        // the result-mode setting, plus the fit confidence.
                        vv.Add("Radius", Math.Round((Result as BravodexCircleResult).Radius, 4));
                        vv.Add("Diameter", Math.Round((Result as BravodexCircleResult).Diameter, 4));
                        vv.Add("Circumference", Math.Round((Result as BravodexCircleResult).Circumference, 4));
                        vv.Add("Area", Math.Round((Result as BravodexCircleResult).Area, 7));
                        vv.Add("Confidence", Math.Round((Result as BravodexCircleResult).Confidence, 2));

                        break;
                    }
                case BravodexModes.ARC:
                    {
                        vv.Add("ArcLength", Math.Round((Result as BravodexCircleResult).ArcLength, 4));
                        vv.Add("ArcAngle", Math.Round((Result as BravodexCircleResult).ArcAngle, 2));
                        vv.Add("SegmentArea", Math.Round((Result as BravodexCircleResult).SegmentArea, 7));
                        vv.Add("ChordLength", Math.Round((Result as BravodexCircleResult).ChordLength, 4));
                        vv.Add("Radius", Math.Round((Result as BravodexCircleResult).Radius, 4));
                        vv.Add("Confidence", Math.Round((Result as BravodexCircleResult).Confidence, 2));

                        break;
                    }

            }

            vv.Add("FlagWarning", FlagWarning);
            // Warnings lists each critique's WarningCode and is written only when FlagWarning is
            // true; an implausible result contributes the impossibility critique's code.
            if (FlagWarning)
            {
                List<int> wrn = new List<int>();
                foreach (MeasurementCritique c in CritiqueList)
                {
                    wrn.Add(c.WarningCode);
                }

                vv.Add("Warnings", Newtonsoft.Json.Linq.JToken.FromObject(wrn));
            }

            return vv;
        }
        /// <summary>
        /// Produces one string per side for POLYGONS, POINTS3D and TRAJECTORY3DDIRECT, and an empty
        /// list for other modes or a null Result. labelOnly gives "1", "2", and so on; otherwise
        /// includeLabel gives "Side 1: " plus the length in the user's linear unit, and with
        /// neither only the length. labelOnly wins when both are set.
        /// </summary>
        public List<string> GetSidesText(bool planView = true, bool openPoints = true, bool includeLabel = true, bool labelOnly = false)
        {
            List<string> result = new List<string>();
            if (Result != null)
            {
                // An unfinished measurement is shown with open sides whatever the caller asked
                // for.
                if (!_flagComplete)
                {
                    openPoints = true;
                }

                if (Mode == BravodexModes.POLYGONS)
                {
                    // If reading the shape throws, the exception is swallowed and the strings
                    // built so far are returned.
                    try
                    {
                        var res = Result as BravodexIrregularShapeResult;
                        // planView selects the plan-view shape, otherwise the best-fit shape;
                        // openPoints then selects open or closed side lengths.
                        var shape = (planView) ? res.ShapePV : res.ShapeBF;
                        var sideLengths = (openPoints) ? shape.SideLengths : shape.SideLengthsClosed;
                        int i = 1;
                        foreach (double d in sideLengths)
                        {
                            if (labelOnly)
                            {
                                result.Add(i.ToString());
                            }
                            else if (includeLabel)
                            {
                                result.Add(String.Format("Side {0}: {1}", i,
                                    GlobalItems.Unit_Linear.ConvertPlainText(d, true)));
                            }
                            else
                            {
                                result.Add(String.Format("{0}",
                                    GlobalItems.Unit_Linear.ConvertPlainText(d, true)));
                            }
                            // The counter is advanced after each side so labels run from 1 in list
                            // order.
                            i++;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
                else if (Mode == BravodexModes.POINTS3D)
                {
                    try
                    {
                        var res3d = Result as BravodexPoints3DResult;
                        int i = 1;
                        // POINTS3D reads its side lengths directly from the result, open or
                        // closed.
                        foreach (double d in (openPoints) ? res3d.SideLengthsOpen : res3d.SideLengthsClosed)
                        {
                            if (labelOnly)
                            {
                                result.Add(i.ToString());
                            }
                            else if (includeLabel)
                            {
                                result.Add(String.Format("Side {0}: {1}", i,
                                    GlobalItems.Unit_Linear.ConvertPlainText(d, true)));
                            }
                            else
                            {
                                result.Add(String.Format("{0}",
                                    GlobalItems.Unit_Linear.ConvertPlainText(d, true)));
                            }
                            i++;
                        }

                        // For an open path with Flag3DPointsLastLeg on, one extra side is
                        // appended: the straight distance from the first to the last open point,
                        // numbered after the real sides, so four points give three sides plus
                        // "Side 4".
                        if (openPoints && GlobalItems.S.Flag3DPointsLastLeg)
                        {
                            double cls = GetLastLegStep(planView);

                            if (labelOnly)
                            {
                                result.Add(i.ToString());
                            }
                            else if (includeLabel)
                            {
                                result.Add(String.Format("Side {0}: {1}", i,
                                    GlobalItems.Unit_Linear.ConvertPlainText(cls, true)));
                            }
                            else
                            {
                                result.Add(String.Format("{0}",
                                    GlobalItems.Unit_Linear.ConvertPlainText(cls, true)));
                            }
                            i++;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                } else if (Mode == BravodexModes.TRAJECTORY3DDIRECT)
                {
                    try
                    {
                        var res3d = Result as BravodexTrajectory3DResult;
                        int i = 1;
                        // Trajectory sides come from GetTrajectorySides, so each is the length
                        // walked along the path between pins, not the straight pin-to-pin
                        // distance.
                        foreach (double d in GetTrajectorySides(res3d, openPoints))
                        {
                            if (labelOnly)
                            {
                                result.Add(i.ToString());
                            }
                            else if (includeLabel)
                            {
                                result.Add(String.Format("Side {0}: {1}", i,
                                    GlobalItems.Unit_Linear.ConvertPlainText(d, true)));
                            }
                            else
                            {
                                result.Add(String.Format("{0}",
                                    GlobalItems.Unit_Linear.ConvertPlainText(d, true)));
                            }
                            i++;
                        }

                    }
                    catch (Exception ex)
                    {

                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Distance that would close the path, from the first point to the last. Returns NaN when
        /// Result is null, the mode is not handled or the list is empty, and 0 for a single point.
        /// planView matters only for POLYGONS.
        /// </summary>
        public double GetLastLegStep(bool planView)
        {
            double result = double.NaN;

            if (Result != null)
            {
                switch (Mode)
                {
                    case BravodexModes.POINTS3D:
                        var res3d = Result as BravodexPoints3DResult;
                        // POINTS3D always measures over the open list, whatever planView says.
                        var pointList = res3d.PointsOpen;
                        if (pointList.Count > 0)
                        {
                            result = UtilityClass.DistancePointToPoint(pointList[0], pointList[pointList.Count - 1]);
                        }

                        break;

                    case BravodexModes.POLYGONS:
                        var res = Result as BravodexIrregularShapeResult;
                        // Polygon points are 2D, so only the first two coordinates are used: first
                        // (0,0) and last (3,4) give 5.
                        var pointListPoly = (planView) ? res.ShapePV.PointsXY : res.ShapeBF.PointsXY;
                        if (pointListPoly.Count > 0)
                        {
                            var first = pointListPoly[0];
                            var last = pointListPoly[pointListPoly.Count - 1];
                            var dx = first[0] - last[0];
                            var dy = first[1] - last[1];
                            result = Math.Sqrt(dx * dx + dy * dy);
                        }

                        break;
                    case BravodexModes.TRAJECTORY3DDIRECT:
                        var res3d2 = Result as BravodexTrajectory3DResult;
                        var pointList2 = res3d2.PointsOpen;
                        if (pointList2.Count > 0)
                        {
                            // Trajectory points are compared through their XYZ arrays, again from
                            // the open list.
                            result = UtilityClass.DistancePointToPoint(pointList2[0].XYZ, pointList2[pointList2.Count - 1].XYZ);
                        }

                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Straight-line distance between consecutive pins, ignoring the points between them. The
        /// first segment starts at index 0 even if that point is not a pin, and points after the
        /// last pin give no entry. For A(0,0,0), B(3,4,0), C(3,4,12) with only C a pin, the list is
        /// {13}.
        /// </summary>
        private static List<double> GetTrajectorySidesDirect(BravodexTrajectory3DResult resTraj3D, bool open)
        {
            var result = new List<double>();
            var srcList = (open) ? resTraj3D.PointsOpen : resTraj3D.PointsClosed;
            var idxPrevStart = 0;
            for (int i = 1; i < srcList.Count; i++)
            {
                var point = srcList[i];
                if (point.BravodexPointType == BravodexPointTypeEnum.Pin)
                {
                    // The start index moves to each pin once it has been measured, so the next
                    // segment begins there.
                    var d = CalcDistance(srcList[idxPrevStart], point);
                    idxPrevStart = i;
                    result.Add(d);
                }
            }

            return result;
        }

        /// <summary>
        /// Path length between pins: segment lengths are accumulated from the start and emitted
        /// each time a pin is reached, then the running total resets. With the same A, B, C and
        /// only C a pin the list is {17}, 5 plus 12, against 13 from GetTrajectorySidesDirect.
        /// Length walked after the last pin is dropped.
        /// </summary>
        private static List<double> GetTrajectorySides(BravodexTrajectory3DResult resTraj3D, bool open)
        {
            var result = new List<double>();

            var src = (open) ? resTraj3D.PointsOpen : resTraj3D.PointsClosed;
            var idx = 1;

            double leg = 0;
            for (int i = 1; i < src.Count; i++)
            {
                // Each point is measured from its immediate predecessor, whatever its type, so
                // non-pin points bend the path and add to the leg.
                var d = CalcDistance(src[i-1], src[i]);
                leg += d;

                if (src[i].BravodexPointType == BravodexPointTypeEnum.Pin)
                {
                    result.Add(leg);
                    leg = 0;
                    idx++;
                }
            }

            return result;
        }

        /// <summary>
        /// Euclidean 3D distance between the XYZ arrays of two points; (0,0,0) to (3,4,12) gives
        /// 13.
        /// </summary>
        private static double CalcDistance(BravodexPoint from, BravodexPoint to)
        {
            var d = new double[3] { to.XYZ[0] - from.XYZ[0], to.XYZ[1] - from.XYZ[1], to.XYZ[2] - from.XYZ[2] };
            var dPythagora = Math.Sqrt(d[0] * d[0] + d[1] * d[1] + d[2] * d[2]);
            return dPythagora;
        }

        /// <summary>
        /// Single-line display text, the same as GetText with twoLines false.
        /// </summary>
        public Java.Lang.ICharSequence Text => GetText();
        /// <summary>
        /// Formats the measurement for display as a Java char sequence in the user's units. The
        /// earlier branches test the app-wide GlobalItems.BravodexMode while the later ones, from
        /// OBJECT on, test this instance's Mode, so the text depends on the current app mode as
        /// well as on the measurement. twoLines only changes the separator between the parts of
        /// two-part readings.
        /// </summary>
        public Java.Lang.ICharSequence GetText(bool twoLines = false)
        {
            string NewLine = (twoLines) ? "\r\n" : " ";
            if (FlagAngularMeasurement)
            {
                // Angular measurements format Value with the angle unit; the switch has only a
                // default case, so every app mode reaches the same line.
                switch (GlobalItems.BravodexMode)
                {
                    default:
                        return GlobalItems.Unit_Angle.Convert(Value, true);

                }
            }
            else
            {
                if (GlobalItems.BravodexMode == BravodexModes.LEVELPERP)
                {
                    // A fixed-value instance shows zero readings here rather than _value, in this
                    // and the other level and gradient layouts.
                    if (_flagNoResult)
                    {
                        return TextUtils.ConcatFormatted(new SpannableString("↔ "),
                        GlobalItems.Unit_Linear.Convert(0, false),
                        new SpannableString(NewLine + "⬆ "),
                        GlobalItems.Unit_Linear.Convert(0, true));
                    }

                    // Negative HeightDiff shows the up arrow and zero or positive the down arrow;
                    // both distances are shown as magnitudes.
                    return TextUtils.ConcatFormatted(new SpannableString("↔ "),
                        GlobalItems.Unit_Linear.Convert(Math.Abs((Result as BravodexLevelResult).Sideways), false),
                        new SpannableString(NewLine + (((Result as BravodexLevelResult).HeightDiff < 0) ? "⬆ " : "⬇ ")),
                        GlobalItems.Unit_Linear.Convert(Math.Abs((Result as BravodexLevelResult).HeightDiff), true));
                }
                else if (GlobalItems.BravodexMode == BravodexModes.LEVEL)
                {
                    if (_flagNoResult)
                    {
                        return TextUtils.ConcatFormatted(new SpannableString("⬆️ "),
                        GlobalItems.Unit_Linear.Convert(0, true));
                    }
                    var prefix = "";
                    // Same sign rule as LEVELPERP: HeightDiff -0.3 displays 0.3 behind the up
                    // arrow.
                    if ((Result as BravodexLevelResult).HeightDiff < 0)
                    {
                        prefix = "⬆️ ";
                    }
                    else
                    {
                        prefix = "⬇️ ";
                    }

                    return TextUtils.ConcatFormatted(new SpannableString(prefix),
                        GlobalItems.Unit_Linear.Convert(Math.Abs((Result as BravodexLevelResult).HeightDiff), true));
                }

                else if (GlobalItems.BravodexMode == BravodexModes.VLEVEL)
                {
                    if (_flagNoResult)
                    {
                        return TextUtils.ConcatFormatted(new SpannableString("➡️ "),
                        GlobalItems.Unit_Linear.Convert(0, true));
                    }
                    var prefix = "";
                    // HDistance of zero or more points right, negative left, with the magnitude
                    // shown.
                    if ((Result as BravodexVLevelResult).HDistance >= 0)
                    {
                        prefix = "➡️ ";
                    }
                    else
                    {
                        prefix = "⬅️ ";
                    }

                    return TextUtils.ConcatFormatted(new SpannableString(prefix),
                        GlobalItems.Unit_Linear.Convert(Math.Abs((Result as BravodexVLevelResult).HDistance), true));
                }

                else if (GlobalItems.BravodexMode == BravodexModes.GRADIENT)
                {
                    if (_flagNoResult)
                    {
                        return TextUtils.ConcatFormatted(new SpannableString("⬆️ "),
                        GlobalItems.Unit_Gradient.Convert(0, true));
                    }
                    else
                    {
                        // The gradient sign selects the arrow and the magnitude is shown, so -2
                        // and 2 both display 2, behind down and up arrows respectively.
                        if ((Result as BravodexGradientResult).Gradient >= 0)
                        {
                            return TextUtils.ConcatFormatted(new SpannableString("⬆️ "),
                                GlobalItems.Unit_Gradient.Convert(Math.Abs((Result as BravodexGradientResult).Gradient), true));
                        }
                        else
                        {
                            return TextUtils.ConcatFormatted(new SpannableString("⬇️ "),
                                GlobalItems.Unit_Gradient.Convert(Math.Abs((Result as BravodexGradientResult).Gradient), true));
                        }
                    }
                }
                else if (GlobalItems.BravodexMode == BravodexModes.GRADIENT4Rail)
                {
                    if (_flagNoResult)
                    {
                        // GRADIENT4Rail adds the sideways distance after the separator, in the
                        // linear unit.
                        return TextUtils.ConcatFormatted(new SpannableString("⬆️ "),
                        GlobalItems.Unit_Gradient.Convert(0, true),
                        new SpannableString(NewLine + "↔ "),
                        GlobalItems.Unit_Linear.Convert(0, true));
                    }

                    if ((Result as BravodexGradientResult).Gradient >= 0)
                    {
                        return TextUtils.ConcatFormatted(new SpannableString("⬆️ "),
                            GlobalItems.Unit_Gradient.Convert(Math.Abs((Result as BravodexGradientResult).Gradient), true),
                            new SpannableString(NewLine + "↔ "),
                            GlobalItems.Unit_Linear.Convert(Math.Abs((Result as BravodexGradientResult).Sideways), true));
                    }
                    else
                    {
                        return TextUtils.ConcatFormatted(new SpannableString("⬇️ "),
                            GlobalItems.Unit_Gradient.Convert(Math.Abs((Result as BravodexGradientResult).Gradient), true),
                            new SpannableString(NewLine + "↔ "),
                            GlobalItems.Unit_Linear.Convert(Math.Abs((Result as BravodexGradientResult).Sideways), true));
                    }
                }
                else if (GlobalItems.BravodexMode == BravodexModes.GRADIENTPLUS)
                {
                    if (_flagNoResult)
                    {
                        // GRADIENTPLUS shows rise and run, both in the linear unit.
                        return TextUtils.ConcatFormatted(new SpannableString("↕ "),
                        GlobalItems.Unit_Linear.Convert(0, true),
                        new SpannableString(NewLine + "↔ "),
                        GlobalItems.Unit_Linear.Convert(0, true));
                    }
                    else
                    {
                        return TextUtils.ConcatFormatted(new SpannableString("↕ "),
                            GlobalItems.Unit_Linear.Convert(Math.Abs((Result as BravodexGradientResult).Value), true),
                            new SpannableString(NewLine + "↔ "),
                            GlobalItems.Unit_Linear.Convert(Math.Abs((Result as BravodexGradientResult).Sideways), true));
                    }
                }

                else if (GlobalItems.BravodexMode == BravodexModes.VLEVELTAKEOFF)
                {
                    if (_flagNoResult)
                    {
                        // In this zero form no separator is placed before the second arrow, while
                        // the result form below puts NewLine before it.
                        return TextUtils.ConcatFormatted(new SpannableString("↕ "),
                        GlobalItems.Unit_Linear.Convert(0, false),
                        new SpannableString("➡️ "),
                        GlobalItems.Unit_Linear.Convert(0, true));
                    }

                    var pre1 = "↕ ";
                    var pre2 = "";
                    if ((Result as BravodexVLevelResult).HDistance >= 0)
                    {
                        pre2 = NewLine + "➡️ ";
                    }
                    else
                    {
                        pre2 = NewLine + "⬅️ ";
                    }

                    return TextUtils.ConcatFormatted(new SpannableString(pre1),
                        GlobalItems.Unit_Linear.Convert(Math.Abs((Result as BravodexVLevelResult).VDistance), false),
                        new SpannableString(pre2),
                        GlobalItems.Unit_Linear.Convert(Math.Abs((Result as BravodexVLevelResult).HDistance), true));
                }
                else if (GlobalItems.BravodexMode == BravodexModes.POINTS3D)
                {
                    // POINTS3D starts from zero so a fixed-value instance shows 0; otherwise it
                    // shows the magnitude of Value, which already follows the close-path rule, and
                    // the result's error percentage.
                    var value = 0d;
                    var valueError = 0d;
                    if (!_flagNoResult)
                    {
                        value = Math.Abs(Value);
                        valueError = (Result as BravodexPoints3DResult).ErrorPercentage;
                    }

                    var v = GlobalItems.Unit_Linear.Convert(value, true);
                    // The error percentage is appended in parentheses only when
                    // Flag3DPointsShowError is on.
                    if (GlobalItems.S.Flag3DPointsShowError)
                    {
                        return TextUtils.ConcatFormatted(v,
                            new SpannableString(" ("),
                            Units.LinearPercentageUnit.Convert(valueError, true),
                            new SpannableString(")"));
                    }
                    else
                    {
                        return v;
                    }
                }
                else if (GlobalItems.BravodexMode == BravodexModes.BOX3D)
                {
                    if (_flagNoResult)
                    {
                        // Box text reads "L x W x", then the separator, then "H = V", with
                        // components as magnitudes in the volume's component unit; all four are
                        // zero for a fixed-value instance.
                        Java.Lang.ICharSequence x1 = GlobalItems.Unit_Volume.ComponentUnit.Convert(0, false);
                        Java.Lang.ICharSequence x2 = GlobalItems.Unit_Volume.ComponentUnit.Convert(0, false);
                        Java.Lang.ICharSequence x3 = GlobalItems.Unit_Volume.ComponentUnit.Convert(0, false);
                        Java.Lang.ICharSequence x4 = GlobalItems.Unit_Volume.Convert(0, true);

                        return TextUtils.ConcatFormatted(x1, new SpannableString(" x "), x2, new SpannableString(" x"
                            + NewLine), x3, new SpannableString(" = "), x4);
                    }

                    Java.Lang.ICharSequence vl = GlobalItems.Unit_Volume.ComponentUnit.Convert(Math.Abs((Result as BravodexBox3DResult).Components[0]), false);
                    Java.Lang.ICharSequence vw = GlobalItems.Unit_Volume.ComponentUnit.Convert(Math.Abs((Result as BravodexBox3DResult).Components[1]), false);
                    Java.Lang.ICharSequence vh = GlobalItems.Unit_Volume.ComponentUnit.Convert(Math.Abs((Result as BravodexBox3DResult).Components[2]), false);
                    Java.Lang.ICharSequence vv = GlobalItems.Unit_Volume.Convert((Result as BravodexBox3DResult).Volume, true);

                    return TextUtils.ConcatFormatted(vl, new SpannableString(" x "), vw, new SpannableString(" x"
                        + NewLine), vh, new SpannableString(" = "), vv);
                }
                else if (GlobalItems.BravodexMode == BravodexModes.AREA2D)
                {
                    if (_flagNoResult)
                    {
                        Java.Lang.ICharSequence va = GlobalItems.Unit_Area.ComponentUnit.Convert(0, false);
                        Java.Lang.ICharSequence vb = GlobalItems.Unit_Area.ComponentUnit.Convert(0, false);
                        Java.Lang.ICharSequence vc = GlobalItems.Unit_Area.Convert(0, true);

                        // The "=" part moves onto a new line when the measurement is an average or
                        // twoLines is set.
                        return TextUtils.ConcatFormatted(va, new SpannableString(" x "), vb, (FlagAverage || twoLines) ? new SpannableString("\r\n= ") : new SpannableString(" = "), vc);
                    }
                    Java.Lang.ICharSequence vl = GlobalItems.Unit_Area.ComponentUnit.Convert(Math.Abs((Result as BravodexArea2DResult).Components[0]), false);
                    Java.Lang.ICharSequence vw = GlobalItems.Unit_Area.ComponentUnit.Convert(Math.Abs((Result as BravodexArea2DResult).Components[1]), false);
                    Java.Lang.ICharSequence vv = GlobalItems.Unit_Area.Convert((Result as BravodexArea2DResult).Area, true);

                    return TextUtils.ConcatFormatted(vl, new SpannableString(" x "), vw, (FlagAverage || twoLines) ? new SpannableString("\r\n= ") : new SpannableString(" = "), vv);
                }
                else if (GlobalItems.BravodexMode == BravodexModes.LINEAR2D)
                {
                    // LINEAR2D shows only the two components and no area.
                    if (_flagNoResult)
                    {
                        Java.Lang.ICharSequence va = GlobalItems.Unit_Area.ComponentUnit.Convert(0, false);
                        Java.Lang.ICharSequence vb = GlobalItems.Unit_Area.ComponentUnit.Convert(0, true);

                        return TextUtils.ConcatFormatted(va, new SpannableString(" x "), vb);
                    }
                    Java.Lang.ICharSequence vl = GlobalItems.Unit_Area.ComponentUnit.Convert(Math.Abs((Result as BravodexArea2DResult).Components[0]), false);
                    Java.Lang.ICharSequence vw = GlobalItems.Unit_Area.ComponentUnit.Convert(Math.Abs((Result as BravodexArea2DResult).Components[1]), true);

                    return TextUtils.ConcatFormatted(vl, new SpannableString(" x "), vw);
                }
                else if (Mode == BravodexModes.OBJECT)
                {
                    if (_flagNoResult)
                    {
                        return GlobalItems.Unit_Linear.Convert(_value, true);
                    }

                    return GlobalItems.Unit_Linear.Convert((Result as BravodexObjectResult).Value, true);
                }
                else if (Mode == BravodexModes.SPACE)
                {
                    // A fixed-value SPACE shows _value; otherwise Value, which follows
                    // FlagSpaceP2P.
                    if (_flagNoResult)
                    {
                        return GlobalItems.Unit_Linear.Convert(_value, true);
                    }

                    return GlobalItems.Unit_Linear.Convert(Value, true);
                }
                else if (Mode == BravodexModes.CIRCLE)
                {
                    if (_flagNoResult)
                    {
                        Java.Lang.ICharSequence noRes;
                        // The zero text uses the area unit for mode 3 and the linear unit
                        // otherwise, mirroring the mapping used for real results below.
                        switch (GlobalItems.S.CircleResultMode)
                        {
                            case 0:
                            case 1:
                            case 2:
                                noRes = GlobalItems.Unit_Linear.Convert(0, true);
                                break;
                            case 3:
                                noRes = GlobalItems.Unit_Area.Convert(0, true);
                                break;
                            default:
                                noRes = GlobalItems.Unit_Linear.Convert(0, true);
                                break;
                        }

                        // When FlagShowConfidence is set, a percentage in parentheses is appended;
                        // the zero form shows a zero confidence.
                        if (GlobalItems.S.FlagShowConfidence)
                        {
                            noRes = TextUtils.ConcatFormatted(noRes,
                                new SpannableString(" ("),
                                Units.LinearPercentageUnit.Convert(0, true),
                                new SpannableString(")"));
                        }
                        return noRes;
                    }
                    Java.Lang.ICharSequence returnValue;
                    // Same mode-to-figure mapping as the Value property, with the area unit for
                    // the area.
                    switch (GlobalItems.S.CircleResultMode)
                    {

                        case 0:
                            returnValue = GlobalItems.Unit_Linear.Convert((Result as BravodexCircleResult).Radius, true);
                            break;
                        case 1:
                            returnValue = GlobalItems.Unit_Linear.Convert((Result as BravodexCircleResult).Diameter, true);
                            break;
                        case 2:
                            returnValue = GlobalItems.Unit_Linear.Convert((Result as BravodexCircleResult).Circumference, true);
                            break;
                        case 3:
                            returnValue = GlobalItems.Unit_Area.Convert((Result as BravodexCircleResult).Area, true);
                            break;
                        default:
                            returnValue = GlobalItems.Unit_Linear.Convert((Result as BravodexCircleResult).Radius, true);
                            break;
                    }

                    if (GlobalItems.S.FlagShowConfidence)
                    {
                        returnValue = TextUtils.ConcatFormatted(returnValue,
                            new SpannableString(" ("),
                            Units.LinearPercentageUnit.Convert((Result as BravodexCircleResult).Confidence, true),
                            new SpannableString(")"));
                    }
                    return returnValue;
                }
                else if (Mode == BravodexModes.ARC)
                {
                    if (_flagNoResult)
                    {
                        Java.Lang.ICharSequence noRes;
                        // Arc uses the angle unit for mode 1 and the area unit for mode 2, and the
                        // linear unit for the rest.
                        switch (GlobalItems.S.ArcResultMode)
                        {
                            case 0:
                                noRes = GlobalItems.Unit_Linear.Convert(0, true);
                                break;
                            case 1:
                                noRes = GlobalItems.Unit_Angle.Convert(0, true);
                                break;
                            case 2:
                                noRes = GlobalItems.Unit_Area.Convert(0, true);
                                break;
                            case 3:
                                noRes = GlobalItems.Unit_Linear.Convert(0, true);
                                break;
                            case 4:
                                noRes = GlobalItems.Unit_Linear.Convert(0, true);
                                break;
                            default:
                                noRes = GlobalItems.Unit_Linear.Convert(0, true);
                                break;
                        }

                        if (GlobalItems.S.FlagShowConfidence)
                        {
                            noRes = TextUtils.ConcatFormatted(noRes,
                                new SpannableString(" ("),
                                Units.LinearPercentageUnit.Convert(0, true),
                                new SpannableString(")"));
                        }
                        return noRes;
                    }

                    Java.Lang.ICharSequence vv;
                    // Same mapping as the Value property for ARC, each figure in its matching
                    // unit.
                    switch (GlobalItems.S.ArcResultMode)
                    {
                        case 0:
                            vv = GlobalItems.Unit_Linear.Convert((Result as BravodexCircleResult).ArcLength, true);
                            break;
                        case 1:
                            vv = GlobalItems.Unit_Angle.Convert((Result as BravodexCircleResult).ArcAngle, true);
                            break;
                        case 2:
                            vv = GlobalItems.Unit_Area.Convert((Result as BravodexCircleResult).SegmentArea, true);
                            break;
                        case 3:
                            vv = GlobalItems.Unit_Linear.Convert((Result as BravodexCircleResult).ChordLength, true);
                            break;
                        case 4:
                            vv = GlobalItems.Unit_Linear.Convert((Result as BravodexCircleResult).Radius, true);
                            break;
                        default:
                            vv = GlobalItems.Unit_Linear.Convert((Result as BravodexCircleResult).ArcLength, true);
                            break;
                    }

                    if (GlobalItems.S.FlagShowConfidence)
                    {
                        vv = TextUtils.ConcatFormatted(vv,
                            new SpannableString(" ("),
                            Units.LinearPercentageUnit.Convert((Result as BravodexCircleResult).Confidence, true),
                            new SpannableString(")"));
                    }
                    return vv;
                }
                else if (Mode == BravodexModes.IRREGULARAREA)
                {
                    // Irregular area shows "perimeter / area".
                    if (_flagNoResult)
                    {
                        return TextUtils.ConcatFormatted(GlobalItems.Unit_Linear.Convert(0, true),
                            new SpannableString(" / "),
                            GlobalItems.Unit_Area.Convert(0, true));
                    }

                    ShapeDetail shp = (Result as BravodexIrregularShapeResult).ShapeBF;
                    // IrregularShapeMode 1 picks the plan-view shape; any other value keeps the
                    // best-fit shape.
                    if (GlobalItems.S.IrregularShapeMode == 1)
                    {
                        shp = (Result as BravodexIrregularShapeResult).ShapePV;
                    }

                    // Until the measurement is complete the perimeter is the running
                    // PerimeterToDate; the area is the shape's Area in both cases.
                    double perim = (_flagComplete) ? shp.Perimeter : shp.PerimeterToDate;

                    return TextUtils.ConcatFormatted(GlobalItems.Unit_Linear.Convert(perim, true),
                        new SpannableString(" / "),
                        GlobalItems.Unit_Area.Convert(shp.Area, true));
                }
                else if (Mode == BravodexModes.POLYGONS)
                {
                    // Zeros are shown for a fixed-value instance; otherwise perimeter and area
                    // come from the shape chosen by PolygonMode, 1 meaning plan view.
                    double perim = 0;
                    double area = 0;
                    if (!_flagNoResult)
                    {
                        ShapeDetail shp = (Result as BravodexIrregularShapeResult).ShapeBF;
                        if (GlobalItems.S.PolygonMode == 1)
                        {
                            shp = (Result as BravodexIrregularShapeResult).ShapePV;
                        }

                        // Perimeter choice: complete with close-ends on gives PerimeterClosed,
                        // complete with only last-leg on gives Perimeter, and any other case,
                        // including every incomplete one, gives PerimeterToDate.
                        if (_flagComplete && (GlobalItems.S.FlagPolygonClosePathEnds || GlobalItems.S.FlagPolygonLastLeg))
                        {
                            if (GlobalItems.S.FlagPolygonClosePathEnds)
                            {
                                perim = shp.PerimeterClosed;
                            }
                            else
                            {
                                perim = shp.Perimeter;
                            }
                        }
                        else
                        {
                            perim = shp.PerimeterToDate;
                        }

                        // The closed area follows FlagPolygonClosePathEnds even before completion,
                        // unlike the perimeter.
                        area = (GlobalItems.S.FlagPolygonClosePathEnds) ? shp.AreaClosed : shp.Area;
                    }

                    return TextUtils.ConcatFormatted(GlobalItems.Unit_Linear.Convert(perim, true),
                        new SpannableString(" / "),
                        GlobalItems.Unit_Area.Convert(area, true));
                }
                else
                {
                    // Remaining modes show Value in the linear unit.
                    return GlobalItems.Unit_Linear.Convert(Value, true);
                }
            }
        }
        #endregion

        #region Average
        /// <summary>
        /// Averages fixed-value measurements by their Value and checks the spread. Values 10, 10.2
        /// and 9.3 give mean 9.8333 and threshold 0.4917; 9.3 is 0.5333 away, so FlagBadAverage is
        /// set.
        /// </summary>
        private static Measurement DemoAverage(List<Measurement> measurements)
        {
            // The mode comes from the first element; the others are not checked against it.
            BravodexModes mode = measurements[0].Mode;
            Measurement MA = new Measurement(0, true, mode);
            MA.FlagAverage = true;

            double vvTotal = 0;

            foreach (Measurement measurement in measurements)
            {
                vvTotal += measurement.Value;
            }

            // The caller guarantees a non-empty list, so the division has a non-zero count.
            double vvAve = vvTotal / measurements.Count;
            // The threshold is 5% of the mean's magnitude, so a mean of 0 gives threshold 0 and
            // any non-zero deviation marks the average bad.
            double vvThres = Math.Abs(vvAve) * 0.05;

            foreach (Measurement measurement in measurements)
            {
                if (Math.Abs(measurement.Value - vvAve) > vvThres)
                {
                    MA.FlagBadAverage = true;
                    break;
                }
            }

            // The result stays a fixed-value instance holding the mean; IndiMeasurements stays
            // null here.
            MA._value = vvAve;

            return MA;
        }

        /// <summary>
        /// Combines several measurements of one mode into a new instance. Null or empty input
        /// yields a zero placeholder; fixed-value input goes through DemoAverage; otherwise each
        /// mode's result type builds a combined result from all the individual results.
        /// </summary>
        public static Measurement Average(List<Measurement> measurements)
        {
            Measurement MA = null;
            if (measurements != null && measurements.Count > 0)
            {
                BravodexModes mode = measurements[0].Mode;
                // The first element alone decides between fixed-value averaging and result
                // averaging; the rest are assumed to match.
                if (measurements[0]._flagNoResult)
                {
                    MA = DemoAverage(measurements);
                }
                else
                {
                    // The raw results are gathered in input order for the combining constructors
                    // below.
                    List<BravodexResult> vvResultlist = new List<BravodexResult>();

                    foreach (Measurement measurement in measurements)
                    {
                        vvResultlist.Add(measurement.Result);
                    }

                    // Starts as a zero placeholder so that Status, CritiqueList and DateTime are
                    // set up; the real Result is attached below and _flagNoResult is cleared at
                    // the end.
                    MA = new Measurement(0, true, mode);
                    MA._flagComplete = true;
                    // Keeps the input list so Export can save the individual measurements with the
                    // average.
                    MA.IndiMeasurements = measurements;

                    // Each case builds the combined result from the whole list and copies its
                    // FlagWarning; Status keeps the OK value from the placeholder constructor.
                    switch (mode)
                    {
                        case BravodexModes.SPACE:
                            MA.Result = new BravodexSpaceResult(vvResultlist, GlobalItems.S.FlagUseBLE ? 0 : 1);
                            // SPACE and OBJECT use the same second arguments as the main
                            // constructor, so the combined result is computed under the current
                            // settings.
                            MA.FlagWarning = (MA.Result).FlagWarning;
                            break;

                        case BravodexModes.OBJECT:
                            MA.Result = new BravodexObjectResult(vvResultlist, !GlobalItems.S.FlagObjPoint2Point || !GlobalItems.S.FlagUseBLE);
                            MA.FlagWarning = (MA.Result).FlagWarning;
                            break;

                        case BravodexModes.ANGLE:
                            MA.Result = new BravodexAngleResult(vvResultlist, BravodexAngleResult.AngleType.H);
                            MA.FlagWarning = (MA.Result as BravodexAngleResult).FlagWarning;
                            break;

                        case BravodexModes.SLOPE:
                            MA.Result = new BravodexAngleResult(vvResultlist, BravodexAngleResult.AngleType.V);
                            MA.FlagWarning = (MA.Result as BravodexAngleResult).FlagWarning;
                            break;

                        case BravodexModes.DIGITALLEVEL:
                            MA.Result = new BravodexDigitalLevelResult(vvResultlist);
                            MA.FlagWarning = (MA.Result as BravodexDigitalLevelResult).FlagWarning;
                            break;

                        case BravodexModes.LEVELPERP:
                        case BravodexModes.LEVEL:
                            MA.Result = new BravodexLevelResult(vvResultlist);
                            MA.FlagWarning = (MA.Result as BravodexLevelResult).FlagWarning;
                            break;

                        case BravodexModes.VLEVELTAKEOFF:
                        case BravodexModes.VLEVEL:
                            MA.Result = new BravodexVLevelResult(vvResultlist);
                            MA.FlagWarning = (MA.Result as BravodexVLevelResult).FlagWarning;
                            break;

                        case BravodexModes.GRADIENT:
                            MA.Result = new BravodexGradientResult(vvResultlist, false, false);
                            MA.FlagWarning = (MA.Result as BravodexGradientResult).FlagWarning;
                            break;

                        case BravodexModes.GRADIENT4Rail:
                            MA.Result = new BravodexGradientResult(vvResultlist, false, false);
                            MA.FlagWarning = (MA.Result as BravodexGradientResult).FlagWarning;
                            break;

                        case BravodexModes.GRADIENTPLUS:
                            MA.Result = new BravodexGradientResult(vvResultlist, false, false);
                            MA.FlagWarning = (MA.Result as BravodexGradientResult).FlagWarning;
                            break;

                        case BravodexModes.HEIGHT:
                            MA.Result = new BravodexHeightResult(vvResultlist, false, false);
                            MA.FlagWarning = (MA.Result as BravodexHeightResult).FlagWarning;
                            break;

                        case BravodexModes.PIPERUN:
                            MA.Result = new BravodexPipeRunResult(vvResultlist);
                            MA.FlagWarning = (MA.Result as BravodexPipeRunResult).FlagWarning;
                            break;

                        case BravodexModes.POINTS3D:
                            {
                                // Shape and path modes take typed lists built with as casts; an
                                // element of another type goes in as null.
                                var pointResultList = new List<BravodexPoints3DResult>();
                                foreach (Measurement measurement in measurements)
                                {
                                    pointResultList.Add(measurement.Result as BravodexPoints3DResult);
                                }

                                MA.Result = new BravodexPoints3DResult(pointResultList);
                                MA.FlagWarning = (MA.Result as BravodexPoints3DResult).FlagWarning;
                                // POINTS3D marks completion again so Value can use the closed path
                                // when the setting is on.
                                MA._flagComplete = true;

                                break;
                            }

                        case BravodexModes.CIRCLE:
                            MA.Result = new BravodexCircleResult(vvResultlist);
                            MA.FlagWarning = (MA.Result as BravodexCircleResult).FlagWarning;
                            break;

                        case BravodexModes.ARC:
                            MA.Result = new BravodexCircleResult(vvResultlist);
                            MA.FlagWarning = (MA.Result as BravodexCircleResult).FlagWarning;
                            break;

                        case BravodexModes.THICKNESS:
                            MA.Result = new BravodexThicknessResult(vvResultlist, 0d);
                            MA.FlagWarning = (MA.Result as BravodexThicknessResult).FlagWarning;
                            break;

                        case BravodexModes.LINEAR2D:
                            MA.Result = new BravodexArea2DResult(vvResultlist, false);
                            MA.FlagWarning = (MA.Result as BravodexArea2DResult).FlagWarning;
                            break;

                        case BravodexModes.AREA2D:
                            MA.Result = new BravodexArea2DResult(vvResultlist, false);
                            MA.FlagWarning = (MA.Result as BravodexArea2DResult).FlagWarning;
                            break;

                        case BravodexModes.BOX3D:
                            MA.Result = new BravodexBox3DResult(vvResultlist, false);
                            MA.FlagWarning = (MA.Result as BravodexBox3DResult).FlagWarning;
                            break;

                        case BravodexModes.POLYGONS:
                        case BravodexModes.IRREGULARAREA:
                            {
                                var pointResultList = new List<BravodexIrregularShapeResult>();
                                foreach (Measurement measurement in measurements)
                                {
                                    pointResultList.Add(measurement.Result as BravodexIrregularShapeResult);
                                }

                                MA.Result = new BravodexIrregularShapeResult(pointResultList);
                                MA.FlagWarning = (MA.Result as BravodexIrregularShapeResult).FlagWarning;
                                break;
                            }

                        case BravodexModes.TRAJECTORY3D:
                        case BravodexModes.TRAJECTORY3DDIRECT:
                            {
                                var pointResultList = new List<BravodexTrajectory3DResult>();
                                foreach (Measurement measurement in measurements)
                                {
                                    pointResultList.Add(measurement.Result as BravodexTrajectory3DResult);
                                }

                                MA.Result = new BravodexTrajectory3DResult(pointResultList);
                                MA.FlagWarning = (MA.Result as BravodexTrajectory3DResult).FlagWarning;
                                break;
                            }
                    }

                    MA.FlagAverage = true;
                    // FlagBadAverage mirrors the combined warning; clearing _flagNoResult last
                    // makes Value and GetText read the combined Result instead of the
                    // placeholder's zero. CritiqueList stays the empty list from the placeholder
                    // constructor.
                    MA.FlagBadAverage = MA.FlagWarning;
                    MA._flagNoResult = false;
                }
            }

            // Null or empty input gives a zero fixed-value average in the app's current mode, with
            // OK status.
            if (MA == null)
            {
                MA = new Measurement(0, true, GlobalItems.BravodexMode);
                MA.FlagAverage = true;
            }

            return MA;
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Reports the flag set from the mode at construction or restored by Import.
        /// </summary>
        public bool IsAngular()
        {
            return FlagAngularMeasurement;
        }

        /// <summary>
        /// True when the result reports more than one step; if reading NumSteps throws, for example
        /// with a null Result, the answer is also true.
        /// </summary>
        public bool IsMultiStep()
        {
            bool result = false;
            try
            {
                if (Result.NumSteps > 1)
                {
                    result = true;
                }
            } catch (Exception ex)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Good means Status is OK, which holds exactly when FlagWarning was false at the last
        /// status update.
        /// </summary>
        public bool IsGood() => Status == MeasurementStatus.OK;

        /// <summary>
        /// Writes the points of a POINTS3D, TRAJECTORY3DDIRECT or POLYGONS measurement to a CAD or
        /// CSV file and shares it. format 1 writes DXF, 2 a 2D DXF, and 3 and 4 the same CSV. The
        /// file name and header come from the mode unless a name is given; the resulting file name
        /// is also stored in GlobalItems.FilenameExport3D.
        /// </summary>
        public void ExportCAD(Android.Support.V7.App.AppCompatActivity aca, int format, bool open, string name = "", bool planView = true)
        {
            List<double[]> resPoints;
            // open picks the open or closed point list for the 3D modes.
            if (Mode == BravodexModes.POINTS3D && open)
            {
                resPoints = (Result as BravodexPoints3DResult).PointsOpen;
            } else if (Mode == BravodexModes.POINTS3D && !open)
            {
                resPoints = (Result as BravodexPoints3DResult).PointsClosed;
            }
            else if (Mode == BravodexModes.TRAJECTORY3DDIRECT && open)
            {
                // Trajectory points are reduced to coordinate arrays by ExportXYZ before export.
                resPoints = (Result as BravodexTrajectory3DResult).PointsOpen.ExportXYZ();
            }
            else if (Mode == BravodexModes.TRAJECTORY3DDIRECT && !open)
            {
                resPoints = (Result as BravodexTrajectory3DResult).PointsClosed.ExportXYZ();
            }
            else if (Mode == BravodexModes.POLYGONS)
            {
                ShapeDetail shape;
                // planView picks the plan-view shape, otherwise the best-fit shape, and open then
                // picks open or closed points.
                if (planView)
                {
                    shape = (Result as BravodexIrregularShapeResult).ShapePV;
                }
                else
                {
                    shape = (Result as BravodexIrregularShapeResult).ShapeBF;
                }

                if (open)
                {
                    resPoints = shape.PointsXY;
                }
                else
                {
                    resPoints = shape.PointsXYClosed;
                }
            }
            else
            {
                // Other modes produce no file and share nothing.
                return;
            }

            // A null or empty point list also ends the export without a file.
            if (resPoints != null && resPoints.Count > 0)
            {
                // Stays null and is passed as is to both CSV calls.
                List<double[]> errorList = null;
                var listPoints = new List<BravodexCADPoint>();

                foreach (var p in resPoints)
                {
                    var b = new BravodexCADPoint();
                    b.xyz[0] = p[0];
                    b.xyz[1] = p[1];
                    // Polygon points carry two coordinates, so z is copied only for longer arrays
                    // and otherwise keeps the value BravodexCADPoint starts with.
                    if (p.Length > 2)
                    {
                        b.xyz[2] = p[2];
                    }

                    listPoints.Add(b);
                }

                string netFilename;
                string headerText;
                // The default file name is a prefix built from the mode; for POINTS3D, open, no
                // name and format 1 the file is "Points3D_Open_.DXF" with header "Bravodex3D DXF".
                switch (Mode)
                {
                    case BravodexModes.POINTS3D:
                        netFilename = "Points3D_";
                        netFilename += (open) ? "Open_" : "Closed_";
                        headerText = "Bravodex3D ";
                        break;
                    case BravodexModes.TRAJECTORY3DDIRECT:
                        netFilename = "Traj3D_";
                        netFilename += (open) ? "Open_" : "Closed_";
                        headerText = "Bravodex3D ";
                        break;
                    case BravodexModes.POLYGONS:
                        netFilename = "Polygon2D_";
                        headerText = "Bravodex ";
                        break;
                    default:
                        netFilename = "Bravodex_";
                        headerText = "Bravodex ";
                        break;
                }

                // A non-empty name replaces the prefix only if something survives
                // RemoveIllegalsInFilename, while the header uses the raw name in any case.
                if (!string.IsNullOrEmpty(name))
                {
                    var strName = UtilityClass.RemoveIllegalsInFilename(name);
                    if (!string.IsNullOrEmpty(strName))
                    {
                        netFilename = strName;
                    }

                    headerText = name + " ";
                }

                var exportedCadFilename = "";
                // The extension and header suffix are appended here, after any name replacement.
                switch (format)
                {
                    case 1:
                        {
                            netFilename += ".DXF";
                            headerText += "DXF";
                            exportedCadFilename = BravodexCAD.GenerateDXF(listPoints, GlobalItems.Unit_LinearExport, netFilename);
                            break;
                        }

                    case 2:
                        {
                            netFilename += ".DXF";
                            headerText += "DXF-2D";
                            exportedCadFilename = BravodexCAD.GenerateDXF2D(listPoints, GlobalItems.Unit_LinearExport, netFilename);
                            break;
                        }

                    case 3:
                        {
                            netFilename += ".CSV";
                            headerText += "CSV";
                            exportedCadFilename = BravodexCAD.GenerateCSV(listPoints, errorList, GlobalItems.Unit_LinearExport, netFilename);
                            break;
                        }
                    case 4:
                        {
                            netFilename += ".CSV";
                            headerText += "CSV";
                            exportedCadFilename = BravodexCAD.GenerateCSV(listPoints, errorList, GlobalItems.Unit_LinearExport, netFilename);
                            break;
                        }
                }

                // The exported file name is stored app-wide before the share sheet is opened.
                GlobalItems.FilenameExport3D = exportedCadFilename;
                UtilityClass.ShareCAD(aca, exportedCadFilename, headerText);
            }
        }
        #endregion


        #region Complete
        /// <summary>
        /// Marks the measurement complete and brings in the warnings that were held back while it
        /// was in progress.
        /// </summary>
        public void MeasurementCompleted(Android.Support.V7.App.AppCompatActivity aca)
        {
            _flagComplete = true;
            // The flag is now taken straight from Result, so excluded warnings count as well.
            FlagWarning = Result.FlagWarning;
            if (FlagWarning)
            {
                foreach (BravodexWarnings warning in Result.Warnings)
                {
                    // Only excluded warnings are appended, the counterparts of those the
                    // constructor already turned into critiques, so afterwards the list covers
                    // both kinds.
                    if (ExludedWarnings.Contains(warning))
                    {
                        CritiqueList.Add(MeasurementCritique.FromWarning(warning, Result, Mode));
                    }
                }
            }

            // Status is refreshed to match the new flag.
            Status = (FlagWarning) ? MeasurementStatus.Bad : MeasurementStatus.OK;
        }

        #endregion

        #region Export

        /// <summary>
        /// Serializes the measurement and its result to JSON text that Import can read back. The
        /// result is exported through its own subclass, and averaged children are exported
        /// recursively.
        /// </summary>
        public string Export()
        {
            var vv = new JObject();
            // The first flags are stored as JSON booleans and the later ones as "True"/"False"
            // strings via ToString; Import casts both forms with (bool).
            vv["TutMode"] = TutMode;
            vv["FlagAverage"] = FlagAverage;
            vv["FlagWarning"] = FlagWarning;
            vv["FlagBadAverage"] = FlagBadAverage;
            vv["DateTime"] = DateTime;
            vv["Mode"] = Mode.ToString();
            

            switch (Mode)
            {
                case BravodexModes.OBJECT:
                    // Each result subclass exports itself with the user ID from settings; Import
                    // passes the same ID back.
                    vv["Result"] = (Result as BravodexObjectResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.SPACE:
                    vv["Result"] = (Result as BravodexSpaceResult).Export((GlobalItems.S.UserID));
                    break;             
                case BravodexModes.THICKNESS:
                    vv["Result"] = (Result as BravodexThicknessResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.HEIGHT:
                    vv["Result"] = (Result as BravodexHeightResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.PIPERUN:
                    vv["Result"] = (Result as BravodexPipeRunResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.ANGLE:
                case BravodexModes.SLOPE:
                    vv["Result"] = (Result as BravodexAngleResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.DIGITALLEVEL:
                    vv["Result"] = (Result as BravodexDigitalLevelResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.GRADIENT:
                case BravodexModes.GRADIENT4Rail:
                case BravodexModes.GRADIENTPLUS:
                    vv["Result"] = (Result as BravodexGradientResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.LEVEL:
                case BravodexModes.LEVELPERP:
                    vv["Result"] = (Result as BravodexLevelResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.VLEVEL:
                case BravodexModes.VLEVELTAKEOFF:
                    vv["Result"] = (Result as BravodexVLevelResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.AREA2D:
                case BravodexModes.LINEAR2D:
                    vv["Result"] = (Result as BravodexArea2DResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.BOX3D:
                    vv["Result"] = (Result as BravodexBox3DResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.POINTS3D:
                    vv["Result"] = (Result as BravodexPoints3DResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.CIRCLE:
                case BravodexModes.ARC:
                    vv["Result"] = (Result as BravodexCircleResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.POLYGONS:
                case BravodexModes.IRREGULARAREA:
                    vv["Result"] = (Result as BravodexIrregularShapeResult).Export((GlobalItems.S.UserID));
                    break;
                case BravodexModes.TRAJECTORY3D:
                case BravodexModes.TRAJECTORY3DDIRECT:
                    vv["Result"] = (Result as BravodexTrajectory3DResult).Export((GlobalItems.S.UserID));
                    break;
                default:
                    // Modes without a case throw, so such a measurement cannot be saved.
                    throw new Exception("Export mode support " + Mode.ToString());
            }

            vv["_flagComplete"] = _flagComplete.ToString();
            vv["_flagNoResult"] = _flagNoResult.ToString();
            // Invariant culture keeps "1.5" from being written as "1,5" on other locales, which
            // Import's double cast relies on.
            vv["_value"] = _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            vv["MeasurementStatus"] = Status.ToString();
            // The critiques are serialized to a JSON string and stored as a string value, so they
            // are nested text inside the object.
            vv["CritiqueList"] = JsonConvert.SerializeObject(CritiqueList);
            vv["FlagManualFinish"] = FlagManualFinish.ToString();
            vv["FlagAngularMeasurement"] = FlagAngularMeasurement.ToString();
            if (IndiMeasurements != null)
            {
                var strList = new List<string>();
                foreach (var indi in IndiMeasurements)
                {
                    // Each child is exported to its own JSON string, and the list of strings is
                    // serialized in turn, so children with their own children nest further.
                    strList.Add(indi.Export());
                }

                vv["IndiMeasurements"] = JsonConvert.SerializeObject(strList);
            }

            return vv.ToString();
        }

        /// <summary>
        /// Rebuilds a measurement from text written by Export, using the private constructor, so
        /// none of the constructor logic reruns. The name is not part of the JSON and comes from
        /// the argument; nested children get empty names.
        /// </summary>
        public static Measurement Import(string json, string name = "")
        {
            var vv = new Measurement();
            JObject parseJObject = JObject.Parse(json);

            vv.Name = name;
            // The (bool) casts accept both the JSON booleans and the "True"/"False" strings that
            // Export writes.
            vv.TutMode = (bool)parseJObject["TutMode"];
            vv.FlagAverage = (bool)parseJObject["FlagAverage"];
            vv.FlagWarning = (bool)parseJObject["FlagWarning"];
            vv.FlagBadAverage = (bool)parseJObject["FlagBadAverage"];
            vv._flagComplete = (bool)parseJObject["_flagComplete"];
            vv._flagNoResult = (bool)parseJObject["_flagNoResult"];
            vv.FlagManualFinish = (bool)parseJObject["FlagManualFinish"];
            vv.FlagAngularMeasurement = (bool)parseJObject["FlagAngularMeasurement"];
            // The timestamp saved by Export is restored, so DateTime reflects the original
            // measurement, not the import.
            vv.DateTime = (DateTime)parseJObject["DateTime"];

            // The key exists only for averages; without it IndiMeasurements stays null.
            if (parseJObject.ContainsKey("IndiMeasurements"))
            {
                var strList = JsonConvert.DeserializeObject<List<string>>(parseJObject["IndiMeasurements"].ToString());
                vv.IndiMeasurements = new List<Measurement>();
                foreach (string str in strList)
                {
                    // Children are imported recursively with the same rules.
                    vv.IndiMeasurements.Add(Import(str));
                }
            }

            // Mode names are parsed ignoring case; an unknown name makes Enum.Parse throw.
            vv.Mode = (BravodexModes)Enum.Parse(typeof(BravodexModes), parseJObject["Mode"].ToString(), true);
            switch (vv.Mode)
            {
                case BravodexModes.OBJECT:
                    // Each result type imports its own JSON with the user ID from settings,
                    // matching Export.
                    vv.Result = BravodexObjectResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.SPACE:
                    vv.Result = BravodexSpaceResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.THICKNESS:
                    vv.Result = BravodexThicknessResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.HEIGHT:
                    vv.Result = BravodexHeightResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.PIPERUN:
                    vv.Result = BravodexPipeRunResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.ANGLE:
                case BravodexModes.SLOPE:
                    vv.Result = BravodexAngleResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.DIGITALLEVEL:
                    vv.Result = BravodexDigitalLevelResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.GRADIENT:
                case BravodexModes.GRADIENT4Rail:
                case BravodexModes.GRADIENTPLUS:
                    vv.Result = BravodexGradientResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.LEVEL:
                case BravodexModes.LEVELPERP:
                    vv.Result = BravodexLevelResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.VLEVEL:
                case BravodexModes.VLEVELTAKEOFF:
                    vv.Result = BravodexVLevelResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.AREA2D:
                case BravodexModes.LINEAR2D:
                    vv.Result = BravodexArea2DResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.BOX3D:
                    vv.Result = BravodexBox3DResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.POINTS3D:
                    vv.Result = BravodexPoints3DResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.CIRCLE:
                case BravodexModes.ARC:
                    vv.Result = BravodexCircleResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.POLYGONS:
                case BravodexModes.IRREGULARAREA:
                    vv.Result = BravodexIrregularShapeResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                case BravodexModes.TRAJECTORY3D:
                case BravodexModes.TRAJECTORY3DDIRECT:
                    vv.Result = BravodexTrajectory3DResult.Import(parseJObject["Result"].ToString(), (GlobalItems.S.UserID));
                    break;
                default:
                    // Modes without a result type throw, as in Export.
                    throw new Exception("Import mode support " + vv.Mode.ToString());
            }

            // Status is restored from its saved name rather than recomputed from FlagWarning.
            vv.Status = (MeasurementStatus)Enum.Parse(typeof(MeasurementStatus), parseJObject["MeasurementStatus"].ToString(), true);
            // The string written with the invariant culture is converted back to a double.
            vv._value = (double)parseJObject["_value"];
            vv.CritiqueList = JsonConvert.DeserializeObject<List<MeasurementCritique>>(parseJObject["CritiqueList"].ToString());

            // Marks the instance as loaded from saved data.
            vv.FromSaved = true;

            return vv;
        }
        #endregion

        /// <summary>
        /// Longest side of a POINTS3D or TRAJECTORY3DDIRECT path, open or closed; other modes give
        /// 0 through a one-element {0} list, and a null Result gives 0.
        /// </summary>
        public double GetLongestStep(bool open)
        {
            if (Result != null)
            {
                List<double> steps;
                switch (Mode)
                {
                    case BravodexModes.POINTS3D:
                        steps = (open) ? (Result as BravodexPoints3DResult).SideLengthsOpen : (Result as BravodexPoints3DResult).SideLengthsClosed;
                        break;
                    case BravodexModes.TRAJECTORY3DDIRECT:
                        // Trajectory sides here are path lengths between pins, as in GetSidesText,
                        // not the straight distances GetStep uses.
                        steps = GetTrajectorySides(Result as BravodexTrajectory3DResult, open);
                        break;
                    default:
                        steps = new List<double>();
                        steps.Add(0);
                        break;
                }

                // Max over the chosen list; for POINTS3D this relies on the result supplying at
                // least one side length.
                return steps.Max();
            }
            else
            {
                return 0d;
            }
        }

        /// <summary>
        /// Returns the open or closed point list of a POINTS3D result, or an empty list for other
        /// modes, a null Result or a failed cast, so callers never receive null.
        /// </summary>
        public List<double[]> GetPoints3D(bool open = true)
        {
            List<double[]> list = null;
            if (Mode == BravodexModes.POINTS3D && Result != null)
            {
                var r = Result as BravodexPoints3DResult;
                if (r != null)
                {
                    list = (open) ? r.PointsOpen : r.PointsClosed;
                }
            }

            if (list == null)
            {
                list = new List<double[]>();
            }

            return list;
        }

        /// <summary>
        /// Returns the open or closed trajectory points of a TRAJECTORY3DDIRECT result, or a new
        /// empty list for anything else.
        /// </summary>
        public List<BravodexPoint> GetBravodexPoints(bool open = true)
        {
            if (Mode == BravodexModes.TRAJECTORY3DDIRECT &&
                Result is BravodexTrajectory3DResult)
            {
                var r = Result as BravodexTrajectory3DResult;
                if (!open)
                {
                    return r.PointsClosed;
                }
                else
                {
                    return r.PointsOpen;
                }
            }

            return new List<BravodexPoint>();
        }

        /// <summary>
        /// Returns the critiques to show for a polygon under a given projection and open/closed
        /// choice. The result is re-checked, and when PointDistanceRatio is not among its warnings,
        /// critiques with WarningCode 760 are left out of a new list; otherwise CritiqueList itself
        /// is returned.
        /// </summary>
        public List<MeasurementCritique> UpdateWarningsForPolygon(bool planView, bool open)
        {
            List<MeasurementCritique> warnings = CritiqueList;

            var containsClosureLineAngleError = false;
            if (Mode == BravodexModes.POLYGONS)
            {
                try
                {
                    var res = Result as BravodexIrregularShapeResult;
                    // UpdateWarnings is asked again for this projection and open/closed choice; if
                    // it throws, the exception is swallowed and the unfiltered list is returned.
                    if (!res.UpdateWarnings(planView, open).Contains(BravodexWarnings.PointDistanceRatio))
                    {
                        containsClosureLineAngleError = true;
                    }
                }
                catch (Exception ex)
                {

                }
            }

            if (containsClosureLineAngleError)
            {
                warnings = new List<MeasurementCritique>();
                foreach (var tsk in CritiqueList)
                {
                    // The filtered copy keeps every critique except those with code 760;
                    // CritiqueList itself is not changed.
                    if (tsk.WarningCode != 760)
                    {
                        warnings.Add(tsk);
                    }            
                }
            }

            return warnings;
        }

        /// <summary>
        /// Returns "X: ", "Y: " and "Z: " strings for one point in the user's linear unit. Entries
        /// not filled stay null: the third for polygons, and all three for other modes. pointIdx
        /// must lie within the chosen list.
        /// </summary>
        public string[] GetPointCoordinateStrings(int pointIdx, BravodexProjection2D.ProjectionModeEnum projection)
        {
            var stringList = new string[3];
            var coords = new string[] {
                "X: ",
                "Y: ",
                "Z: "
            };

            if (Mode == BravodexModes.POINTS3D &&
                Result is BravodexPoints3DResult)
            {
                var mpr = Result as BravodexPoints3DResult;
                // Open or closed is chosen by the close-ends setting, not by a parameter.
                var pl = (GlobalItems.S.Flag3DPointsClosePathEnds) ? mpr.PointsClosed : mpr.PointsOpen;

                for (var c = 0; c < 3; c++)
                {
                    stringList[c] = coords[c] + GlobalItems.Unit_Linear.ConvertPlainText(pl[pointIdx][c], true);
                }
            }
            else if (Mode == BravodexModes.TRAJECTORY3DDIRECT &&
                Result is BravodexTrajectory3DResult)
            {
                var mpr = Result as BravodexTrajectory3DResult;
                // Only pins are kept, so pointIdx selects the n-th pin counting from 0, not the
                // n-th recorded point.
                var pl = ((GlobalItems.S.Flag3DTrajClosePathEnds) ? mpr.PointsClosed : mpr.PointsOpen)
                    .FindAll(item => item.BravodexPointType == BravodexPointTypeEnum.Pin);

                for (var c = 0; c < 3; c++)
                {
                    stringList[c] = coords[c] + GlobalItems.Unit_Linear.ConvertPlainText(pl[pointIdx].XYZ[c], true);
                }
            }
            else if (Mode == BravodexModes.POLYGONS &&
                Result is BravodexIrregularShapeResult)
            {
                var mpr = Result as BravodexIrregularShapeResult;
                // The projection argument picks plan view or best fit, and
                // FlagPolygonClosePathEnds then picks closed or open points.
                var pl = (projection == BravodexProjection2D.ProjectionModeEnum.PlanView)
                    ? mpr.ShapePV
                    : mpr.ShapeBF;

                var shapeDetail = (GlobalItems.S.FlagPolygonClosePathEnds)
                    ? pl.PointsXYClosed
                    : pl.PointsXY;

                // Polygon points are 2D, so only X and Y are filled.
                for (var c = 0; c < 2; c++)
                {
                    stringList[c] = coords[c] + GlobalItems.Unit_Linear.ConvertPlainText(shapeDetail[pointIdx][c], true);
                }
            }

            return stringList;
        }

        // line is 1-based
        public double GetStep(bool open, bool planView, int line)
        {
            // Starts as NaN so that a null Result or a line past the end of the list returns NaN.
            double lineStepsToGet = double.NaN;

            if (Result != null)
            {
                List<double> lineSteps;
                switch (Mode)
                {
                    case BravodexModes.POINTS3D:
                        // POINTS3D reads its side lengths directly from the result, open or
                        // closed.
                        lineSteps = (open) ? (Result as BravodexPoints3DResult).SideLengthsOpen : (Result as BravodexPoints3DResult).SideLengthsClosed;
                        break;
                    case BravodexModes.POLYGONS:
                        ShapeDetail shape;
                        // POLYGONS chooses the plan-view or best-fit shape, then open or closed
                        // side lengths.
                        shape = (planView) ? (Result as BravodexIrregularShapeResult).ShapePV : (Result as BravodexIrregularShapeResult).ShapeBF;
                        lineSteps = (open) ? shape.SideLengths : shape.SideLengthsClosed;

                        break;
                    case BravodexModes.TRAJECTORY3DDIRECT:
                        // Trajectory steps here are straight pin-to-pin distances, unlike
                        // GetSidesText and GetLongestStep which use path lengths.
                        lineSteps = GetTrajectorySidesDirect(Result as BravodexTrajectory3DResult, open);
                        break;
                    default:
                        lineSteps = new List<double>();
                        lineSteps.Add(0);
                        break;
                }

                if (lineSteps.Count >= line)
                {
                    lineStepsToGet = lineSteps[line - 1];
                }
            }

            return lineStepsToGet;
        }
    }

    /// <summary>
    /// Two-valued quality verdict; the instance paths set Bad whenever FlagWarning is true and OK
    /// otherwise.
    /// </summary>
    public enum MeasurementStatus
    {
        OK, Bad
    }
}
