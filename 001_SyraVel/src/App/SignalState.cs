/*
 * Holds one filter's working state: four numeric arrays sized from the resource table, status
 * flags and five Model objects. Load fills Estimate and Predicted from an input vector, either
 * directly or in mirrored form. Propagate or PropagateOnly then replace Estimate with a
 * matrix-times-residual product. ApplyStages passes each Estimate element through its own stage
 * into Outputs, and CheckTolerance compares Outputs with a target to set IsMatched. Describe
 * serialises every field into one string, so it and Reflect must run before Release, which nulls
 * the Model references those methods use.
 */
using System;
using System.Globalization;
namespace App
{
    class SignalState {
        /// <summary>
        /// Current state vector; Propagate overwrites it and ApplyStages reads it.
        /// </summary>
        internal double[] Estimate;
        /// <summary>
        /// Reference values that Propagate subtracts from the matrix's offset column to form the
        /// residual.
        /// </summary>
        internal double[] Predicted;
        internal double[] Outputs;
        /// <summary>
        /// Only Propagate writes this, so it keeps the last product after a PropagateOnly call.
        /// </summary>
        internal double[] Projection;
        /// <summary>
        /// When set, Propagate and PropagateOnly return without touching any array, and Reflect
        /// fills Predicted with a stored constant instead of copying Estimate.
        /// </summary>
        internal bool IsLocked;
        internal bool IsValidX;
        internal bool IsValidY;
        internal bool IsValidZ;
        internal bool IsValidRoll;
        internal bool IsMatched;
        internal bool IsFlagOne;
        internal bool IsFlagTwo;
        internal bool IsFlagThree;
        internal bool IsFlagFour;
        internal Model Primary;
        internal Model Secondary;
        internal Model Tertiary;
        internal Model Auxiliary;
        internal Model Reserve;
        /// <summary>
        /// Nothing in this class writes Timestamp, Interval, Status or SampleCount; Describe only
        /// reads them.
        /// </summary>
        internal double Timestamp;
        internal double Interval;
        internal SyraVel.StatusFlag Status;
        internal int SampleCount;
        internal bool IsEnabled;

        public SignalState() {
            Estimate = new double[EmbeddedResources.ReadInt (3265)];
            Predicted = new double[EmbeddedResources.ReadInt (3269)];
            Outputs = new double[EmbeddedResources.ReadInt (3273)];
            Projection = new double[EmbeddedResources.ReadInt (3277)];
            IsFlagOne = EmbeddedResources.ReadInt (3281) != 0;
            IsFlagTwo = EmbeddedResources.ReadInt (3285) != 0;
            IsFlagThree = EmbeddedResources.ReadInt (3289) != 0;
            IsFlagFour = EmbeddedResources.ReadInt (3293) != 0;
            Primary = new Model ();
            Secondary = new Model ();
            Tertiary = new Model ();
            Auxiliary = new Model ();
            Reserve = new Model ();
            IsEnabled = EmbeddedResources.ReadInt (3297) != 0;
        }
        /// <summary>
        /// Projection is left allocated. Any later Describe or Reflect call throws
        /// NullReferenceException, because both dereference fields nulled here.
        /// </summary>
        internal void Release() {
            Estimate = null;
            Predicted = null;
            Outputs = null;
            Primary.ReleaseArrays ();
            Primary = null;
            Secondary.ReleaseArrays ();
            Secondary = null;
            Tertiary.ReleaseArrays ();
            Tertiary = null;
            Auxiliary.ReleaseArrays ();
            Auxiliary = null;
            Reserve.ReleaseArrays ();
            Reserve = null;
        }
        /// <summary>
        /// Reads one Estimate element into a temporary, copies a second element over a third,
        /// writes the temporary into a fourth, then stores a negated element. All positions come
        /// from the table.
        /// </summary>
        internal void Reflect() {
            double swap = Estimate [EmbeddedResources.ReadInt (2961)];
            Estimate [EmbeddedResources.ReadInt (2965)] = Estimate [EmbeddedResources.ReadInt (2969)];
            Estimate [EmbeddedResources.ReadInt (2973)] = swap;
            Estimate [EmbeddedResources.ReadInt (2977)] = -Estimate [EmbeddedResources.ReadInt (2981)];
            for (int i = EmbeddedResources.ReadInt (2985); i < EmbeddedResources.ReadInt (3001); i += EmbeddedResources.ReadInt (2997)) {
                // IsLocked is read on each pass but never changes inside this loop.
                if (!IsLocked) {
                    Predicted [i] = Estimate [i];
                } else {
                    Predicted [i] = EmbeddedResources.ReadDouble (2989);
                }
            }
            // Every validity and match flag is reset to a table value, so results from an earlier
            // CheckTolerance are discarded.
            IsValidX = EmbeddedResources.ReadInt (3005) != 0;
            IsValidY = EmbeddedResources.ReadInt (3009) != 0;
            IsValidZ = EmbeddedResources.ReadInt (3013) != 0;
            IsValidRoll = EmbeddedResources.ReadInt (3017) != 0;
            IsMatched = EmbeddedResources.ReadInt (3021) != 0;
            IsFlagOne = EmbeddedResources.ReadInt (3025) != 0;
            IsFlagTwo = EmbeddedResources.ReadInt (3029) != 0;
            IsFlagThree = EmbeddedResources.ReadInt (3033) != 0;
            IsFlagFour = EmbeddedResources.ReadInt (3037) != 0;
        }
        internal void Load(double [] values, bool usePrediction = true, bool mirrored = false) {
            // The direct branch copies each input element into both arrays, unless usePrediction
            // is false, in which case Predicted gets a stored constant.
            if (!mirrored) {
                for (int i = EmbeddedResources.ReadInt (3041); i < EmbeddedResources.ReadInt (3057); i += EmbeddedResources.ReadInt (3053)) {
                    Estimate [i] = values[i];
                    if (usePrediction) {
                        Predicted [i] = values[i];
                    }
                    else {
                        Predicted [i] = EmbeddedResources.ReadDouble (3045);
                    }
                }
            }
            else {
                // The mirrored branch writes only three table-chosen positions of Estimate, one of
                // them negated; any other elements keep what they held before.
                Estimate [EmbeddedResources.ReadInt (3061)] = values[EmbeddedResources.ReadInt (3065)];
                Estimate [EmbeddedResources.ReadInt (3069)] = values[EmbeddedResources.ReadInt (3073)];
                Estimate [EmbeddedResources.ReadInt (3077)] = -values[EmbeddedResources.ReadInt (3081)];
                for (int i = EmbeddedResources.ReadInt (3085); i < EmbeddedResources.ReadInt (3101); i += EmbeddedResources.ReadInt (3097)) {
                    if (usePrediction) {
                        Predicted [i] = Estimate [i];
                    }
                    else {
                        Predicted [i] = EmbeddedResources.ReadDouble (3089);
                    }
                }
            }
            // Whether the state becomes locked depends on usePrediction matching a stored value,
            // so a single call can either enable or disable later propagation.
            IsLocked = (usePrediction ? 1 : 0) == EmbeddedResources.ReadInt (3105);
        }
        internal void Propagate(double [] matrix) {
            if (!IsLocked) {
                // The matrix is read as a flat array. The residual is Predicted minus a block of
                // the matrix that starts at a fixed offset.
                double [] residual = new double [EmbeddedResources.ReadInt (3109)];
                for (int i = EmbeddedResources.ReadInt (3113); i < EmbeddedResources.ReadInt (3125); i += EmbeddedResources.ReadInt (3121)) {
                    residual [i] = Predicted [i] - matrix [i + EmbeddedResources.ReadInt (3117)];
                }
                for (int i = EmbeddedResources.ReadInt (3129); i < EmbeddedResources.ReadInt (3161); i += EmbeddedResources.ReadInt (3157)) {
                    // Row i starts at i times the stride. For example, with a stride of 4, row 2
                    // would start at matrix[8].
                    int offset = i * EmbeddedResources.ReadInt (3133);
                    // The sum starts from a stored constant rather than from the previous
                    // Estimate, so the old state does not accumulate.
                    double sum = EmbeddedResources.ReadDouble (3137);
                    for (int j = EmbeddedResources.ReadInt (3145); j < EmbeddedResources.ReadInt (3153); j += EmbeddedResources.ReadInt (3149)) {
                        sum += matrix [offset + j] * residual [j];
                    }
                    Projection [i] = sum;
                    // The result goes to both Projection and Estimate. PropagateOnly differs only
                    // in skipping Projection.
                    Estimate [i] = sum;
                }
            }
        }
        internal void PropagateOnly(double [] matrix) {
            if (!IsLocked) {
                double [] residual = new double [EmbeddedResources.ReadInt (3165)];
                for (int i = EmbeddedResources.ReadInt (3169); i < EmbeddedResources.ReadInt (3181); i += EmbeddedResources.ReadInt (3177)) {
                    residual [i] = Predicted [i] - matrix [i + EmbeddedResources.ReadInt (3173)];
                }
                for (int i = EmbeddedResources.ReadInt (3185); i < EmbeddedResources.ReadInt (3217); i += EmbeddedResources.ReadInt (3213)) {
                    int offset = i * EmbeddedResources.ReadInt (3189);
                    double sum = EmbeddedResources.ReadDouble (3193);
                    for (int j = EmbeddedResources.ReadInt (3201); j < EmbeddedResources.ReadInt (3209); j += EmbeddedResources.ReadInt (3205)) {
                        sum += matrix [offset + j] * residual [j];
                    }
                    Estimate [i] = sum;
                }
            }
        }
        internal void ApplyStages(FilterBase [] stages) {
            // Stage i is paired with element i, so stages must have at least as many entries as
            // the loop bound.
            for (int i = EmbeddedResources.ReadInt (3221); i < EmbeddedResources.ReadInt (3229); i += EmbeddedResources.ReadInt (3225)) {
                Outputs [i] = stages [i].Process (Estimate [i]);
            }
        }
        internal bool CheckTolerance(double tolerance, double [] target) {
            int result;
            // The first two compared components must both lie within tolerance before the third is
            // checked. For example, with a difference of 0.3 and a tolerance of 0.25, the first
            // test fails and the stored fallback becomes the result.
            if (System.Math.Abs (Outputs [EmbeddedResources.ReadInt (3233)] - target [EmbeddedResources.ReadInt (3237)]) <= tolerance
                && System.Math.Abs (Outputs [EmbeddedResources.ReadInt (3241)] - target [EmbeddedResources.ReadInt (3245)]) <= tolerance) {
                // The third component's out-of-tolerance result (1 or 0) is compared with a stored
                // value, so that value decides whether being inside or outside tolerance counts as
                // a match.
                result = (!(System.Math.Abs (Outputs [EmbeddedResources.ReadInt (3249)] - target [EmbeddedResources.ReadInt (3253)]) <= tolerance) ? 1 : 0) == EmbeddedResources.ReadInt (3257) ? 1 : 0;
            }
            else {
                result = EmbeddedResources.ReadInt (3261);
            }
            // The result is cached in IsMatched, which Describe prints and Reflect resets.
            IsMatched = result != 0;
            return IsMatched;
        }
        internal string Describe() {
            // Numbers use the invariant culture, so the decimal separator stays the same on every
            // locale. Each boolean is rendered as one of two table strings, and the Model texts
            // follow in a fixed order.
            return Timestamp.ToString (CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString (295) + Interval.ToString (CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString (295) + ArrayText.JoinNumbers (Predicted, "") + ArrayText.JoinNumbers (Estimate, "") + (!IsLocked ? EmbeddedStrings.ReadString (298) : EmbeddedStrings.ReadString (303)) + ArrayText.JoinNumbers (Outputs, "") + (!IsMatched ? EmbeddedStrings.ReadString (298) : EmbeddedStrings.ReadString (303)) + (!IsValidX ? EmbeddedStrings.ReadString (298) : EmbeddedStrings.ReadString (303)) + (!IsValidY ? EmbeddedStrings.ReadString (298) : EmbeddedStrings.ReadString (303)) + SampleCount.ToString (CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString (295) + (!IsValidRoll ? EmbeddedStrings.ReadString (298) : EmbeddedStrings.ReadString (303)) + (!IsFlagOne ? EmbeddedStrings.ReadString (298) : EmbeddedStrings.ReadString (303)) + (!IsFlagTwo ? EmbeddedStrings.ReadString (298) : EmbeddedStrings.ReadString (303)) + (!IsFlagThree ? EmbeddedStrings.ReadString (298) : EmbeddedStrings.ReadString (303)) + (!IsFlagFour ? EmbeddedStrings.ReadString (298) : EmbeddedStrings.ReadString (303)) + Primary.ToText () + Secondary.ToText () + Tertiary.ToText () + Status.ToString () + EmbeddedStrings.ReadString (295) + (!IsEnabled ? EmbeddedStrings.ReadString (298) : EmbeddedStrings.ReadString (303)) + Auxiliary.ToText () + Reserve.ToText () + Secondary.ToLabelText () + EmbeddedStrings.ReadString (308);
        }
    }
}
