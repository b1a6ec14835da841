/*
 * AdaptiveFilter keeps twenty double arrays and a few flags as shared state, with every array
 * length, seeded entry, loop bound and constant read from EmbeddedResources at numeric offsets.
 * Filter loads an input into Reconstruction, Prediction and Excitation, either as given or after
 * ComputeResidual projects it through a flat matrix. IsFiltered, set by Filter, decides whether
 * ApplyMatrix does anything and what ShiftHistory puts into Excitation. Subtract, ApplySections
 * and CheckStability then work on those same buffers, and Serialize writes the scalars, arrays and
 * flags into one string. After ReleaseBuffers nulls every array, any method that indexes them
 * throws NullReferenceException.
 */
namespace App
{
    internal class AdaptiveFilter
    {
        /// <summary>
        /// Per-index working buffers whose lengths are fixed in the constructor; each loop below
        /// takes its bound from its own resource read, so an array shorter than that bound throws
        /// IndexOutOfRangeException.
        /// </summary>
        internal double[] Reconstruction;
        internal double[] Prediction;
        internal double[] Excitation;
        internal double[] Gains;
        internal double[] Output;
        internal double[] History;

        /// <summary>
        /// IsFiltered is written only by Filter; while it is true ApplyMatrix does nothing and
        /// ShiftHistory fills Excitation with a constant instead of copying Prediction.
        /// </summary>
        internal bool IsFiltered;
        internal bool IsVoiced;
        internal bool IsConverged;
        internal bool HasPitch;

        /// <summary>
        /// LpcCoefficients through TiltCoefficients are seeded in the constructor and rewritten by
        /// ShiftHistory at index plus a per-array offset; the arrays from LineSpectra on start as
        /// all zeros.
        /// </summary>
        internal double[] LpcCoefficients;
        internal double[] LpcReflection;
        internal double[] PitchCoefficients;
        internal double[] PitchReflection;
        internal double[] ShapeCoefficients;
        internal double[] ShapeReflection;
        internal double[] TiltCoefficients;
        internal double[] LineSpectra;
        internal double[] LineSpectraDelta;
        internal double[] GainTable;
        internal double[] PitchLags;
        internal double[] PitchGains;
        internal double[] Jitter;
        internal double[] Noise;

        /// <summary>
        /// Nothing in this class assigns Scale or Offset, so a fresh instance serializes both as 0.
        /// </summary>
        internal double Scale;
        internal double Offset;

        /// <summary>
        /// Every array is allocated with a resource-read length, so all elements start at 0.0 until
        /// a seed, CopyBlock or later method writes them.
        /// </summary>
        public AdaptiveFilter(
        )
        {
            Reconstruction = new double[EmbeddedResources.ReadInt(51770)];
            Prediction = new double[EmbeddedResources.ReadInt(51774)];
            Excitation = new double[EmbeddedResources.ReadInt(51778)];
            Gains = new double[EmbeddedResources.ReadInt(51782)];
            Output = new double[EmbeddedResources.ReadInt(51786)];
            History = new double[EmbeddedResources.ReadInt(51790)];

            HasPitch = (EmbeddedResources.ReadInt(51794) != 0);

            double[] lpcCoefficients = new double[EmbeddedResources.ReadInt(51798)];
            // Only one slot gets a seed, with its index and value both read from resources; every
            // other element of the array stays 0.
            lpcCoefficients[EmbeddedResources.ReadInt(51802)] = EmbeddedResources.ReadDouble(51806);
            LpcCoefficients = lpcCoefficients;

            double[] lpcReflection = new double[EmbeddedResources.ReadInt(51814)];
            lpcReflection[EmbeddedResources.ReadInt(51818)] = EmbeddedResources.ReadDouble(51822);
            LpcReflection = lpcReflection;

            double[] pitchCoefficients = new double[EmbeddedResources.ReadInt(51830)];
            pitchCoefficients[EmbeddedResources.ReadInt(51834)] = EmbeddedResources.ReadDouble(51838);
            PitchCoefficients = pitchCoefficients;

            double[] pitchReflection = new double[EmbeddedResources.ReadInt(51846)];
            pitchReflection[EmbeddedResources.ReadInt(51850)] = EmbeddedResources.ReadDouble(51854);
            PitchReflection = pitchReflection;

            double[] shapeCoefficients = new double[EmbeddedResources.ReadInt(51862)];
            // The three shape and tilt arrays are filled as whole blocks by CopyBlock, not with a
            // single seeded slot.
            EmbeddedResources.CopyBlock(shapeCoefficients, 51866);
            ShapeCoefficients = shapeCoefficients;

            double[] shapeReflection = new double[EmbeddedResources.ReadInt(51899)];
            EmbeddedResources.CopyBlock(shapeReflection, 51903);
            ShapeReflection = shapeReflection;

            double[] tiltCoefficients = new double[EmbeddedResources.ReadInt(51936)];
            EmbeddedResources.CopyBlock(tiltCoefficients, 51940);
            TiltCoefficients = tiltCoefficients;

            LineSpectra = new double[EmbeddedResources.ReadInt(51973)];
            LineSpectraDelta = new double[EmbeddedResources.ReadInt(51977)];
            GainTable = new double[EmbeddedResources.ReadInt(51981)];
            PitchLags = new double[EmbeddedResources.ReadInt(51985)];
            PitchGains = new double[EmbeddedResources.ReadInt(51989)];
            Jitter = new double[EmbeddedResources.ReadInt(51993)];
            Noise = new double[EmbeddedResources.ReadInt(51997)];
        }

        /// <summary>
        /// Nulls all twenty arrays but keeps the four flags, Scale and Offset, so Serialize and
        /// CheckStability can no longer be used on this instance.
        /// </summary>
        internal void ReleaseBuffers()
        {
            Reconstruction = null;
            Excitation = null;
            Prediction = null;
            Gains = null;
            Output = null;
            History = null;

            LpcCoefficients = null;
            LpcReflection = null;
            PitchCoefficients = null;
            PitchReflection = null;
            ShapeCoefficients = null;
            ShapeReflection = null;
            TiltCoefficients = null;
            LineSpectra = null;
            LineSpectraDelta = null;
            GainTable = null;
            PitchLags = null;
            PitchGains = null;
            Jitter = null;
            Noise = null;

            return;
        }

        /// <summary>
        /// Resets per-index state for a new round: it rearranges Prediction, copies it into
        /// Reconstruction, overwrites the other buffers with constants and resets the flags.
        /// </summary>
        internal void ShiftHistory(
        )
        {
            // The swap finishes before the negation line runs, so if the negated source is one of
            // the swapped slots it reads the value after the swap.
            double swap = Prediction[EmbeddedResources.ReadInt(51230)];
            Prediction[EmbeddedResources.ReadInt(51234)] = Prediction[EmbeddedResources.ReadInt(51238)];
            Prediction[EmbeddedResources.ReadInt(51242)] = swap;
            Prediction[EmbeddedResources.ReadInt(51246)] = -Prediction[EmbeddedResources.ReadInt(51250)];
            for (
                int index = EmbeddedResources.ReadInt(51254)
                ;
                index < EmbeddedResources.ReadInt(51434)
                ;
                index += EmbeddedResources.ReadInt(51430)
            )
            {
                // Reconstruction gets Prediction after the swap and negation above, so changing
                // that order changes what is copied here.
                Reconstruction[index] = Prediction[index];

                // Reads IsFiltered as the last Filter call left it; ShiftHistory never changes
                // that flag.
                if (!IsFiltered)
                {
                    Excitation[index] = Prediction[index];
                }
                else
                {
                    Excitation[index] = EmbeddedResources.ReadDouble(51258);
                }

                Gains[index] = EmbeddedResources.ReadDouble(51266);
                Output[index] = EmbeddedResources.ReadDouble(51274);
                History[index] = EmbeddedResources.ReadDouble(51282);
                LineSpectra[index] = EmbeddedResources.ReadDouble(51290);
                LineSpectraDelta[index] = EmbeddedResources.ReadDouble(51298);
                GainTable[index] = EmbeddedResources.ReadDouble(51306);
                PitchLags[index] = EmbeddedResources.ReadDouble(51314);
                PitchGains[index] = EmbeddedResources.ReadDouble(51322);
                Jitter[index] = EmbeddedResources.ReadDouble(51330);
                Noise[index] = EmbeddedResources.ReadDouble(51338);

                // Each coefficient array is written at index plus its own offset, so its length
                // must cover the loop bound plus that offset.
                LpcCoefficients[index + EmbeddedResources.ReadInt(51346)] = EmbeddedResources.ReadDouble(51350);
                LpcReflection[index + EmbeddedResources.ReadInt(51358)] = EmbeddedResources.ReadDouble(51362);
                PitchCoefficients[index + EmbeddedResources.ReadInt(51370)] = EmbeddedResources.ReadDouble(51374);
                PitchReflection[index + EmbeddedResources.ReadInt(51382)] = EmbeddedResources.ReadDouble(51386);
                ShapeCoefficients[index + EmbeddedResources.ReadInt(51394)] = EmbeddedResources.ReadDouble(51398);
                ShapeReflection[index + EmbeddedResources.ReadInt(51406)] = EmbeddedResources.ReadDouble(51410);
                TiltCoefficients[index + EmbeddedResources.ReadInt(51418)] = EmbeddedResources.ReadDouble(51422);
            }


            // The three flags are reset from resource ints by testing for nonzero, the same test
            // the constructor uses for HasPitch.
            IsVoiced = (EmbeddedResources.ReadInt(51438) != 0);
            IsConverged = (EmbeddedResources.ReadInt(51442) != 0);
            HasPitch = (EmbeddedResources.ReadInt(51446) != 0);

            // These single-slot writes come after the loop, so if a slot was also written inside
            // the loop, this value is the one kept.
            LpcCoefficients[EmbeddedResources.ReadInt(51450)] = EmbeddedResources.ReadDouble(51454);
            LpcReflection[EmbeddedResources.ReadInt(51462)] = EmbeddedResources.ReadDouble(51466);
            PitchCoefficients[EmbeddedResources.ReadInt(51474)] = EmbeddedResources.ReadDouble(51478);
            PitchReflection[EmbeddedResources.ReadInt(51486)] = EmbeddedResources.ReadDouble(51490);
            ShapeCoefficients[EmbeddedResources.ReadInt(51498)] = EmbeddedResources.ReadDouble(51502);
            ShapeReflection[EmbeddedResources.ReadInt(51510)] = EmbeddedResources.ReadDouble(51514);
            TiltCoefficients[EmbeddedResources.ReadInt(51522)] = EmbeddedResources.ReadDouble(51526);

            return;
        }

        /// <summary>
        /// Fills Reconstruction, Prediction and Excitation from input; callers should run it before
        /// ApplyMatrix or Subtract, which read these buffers.
        /// </summary>
        internal void Filter(
            double[] input,
            bool useResidual = true,
            bool invert = false,
            double[] matrix = null
        )
        {
            double[] samples;

            // With invert set, a new array is built from three input entries, the third negated;
            // any slot not assigned stays 0, and input itself is never modified.
            if (invert)
            {
                samples = new double[EmbeddedResources.ReadInt(51534)];
                samples[EmbeddedResources.ReadInt(51538)] = input[EmbeddedResources.ReadInt(51542)];
                samples[EmbeddedResources.ReadInt(51546)] = input[EmbeddedResources.ReadInt(51550)];
                samples[EmbeddedResources.ReadInt(51554)] = -input[EmbeddedResources.ReadInt(51558)];
            }
            else
            {
                // Without invert, samples is the caller's array itself, so later reads see any
                // changes the caller makes to it.
                samples = input;
            }

            if (useResidual)
            {
                // With a null matrix ComputeResidual hands back samples unchanged, so all three
                // buffers receive the same values.
                double[] residual = ComputeResidual(samples, matrix);

                for (
                    int index = EmbeddedResources.ReadInt(51562)
                    ;
                    index < EmbeddedResources.ReadInt(51570)
                    ;
                    index += EmbeddedResources.ReadInt(51566)
                )
                {
                    Reconstruction[index] = residual[index];
                    Prediction[index] = residual[index];
                    // Excitation keeps the values before projection while Reconstruction and
                    // Prediction get the projected ones.
                    Excitation[index] = samples[index];
                }
            }
            else
            {
                for (
                    int index = EmbeddedResources.ReadInt(51574)
                    ;
                    index < EmbeddedResources.ReadInt(51590)
                    ;
                    index += EmbeddedResources.ReadInt(51586)
                )
                {
                    Reconstruction[index] = samples[index];
                    Prediction[index] = samples[index];
                    // On this path Excitation gets a constant, not the input, so ApplyMatrix, if
                    // it runs, starts from that constant.
                    Excitation[index] = EmbeddedResources.ReadDouble(51578);
                }
            }

            // IsFiltered is set by comparing useResidual as 0 or 1 with a resource int, so which
            // setting makes it true depends on that stored value.
            IsFiltered = ((useResidual ? 1 : 0) == EmbeddedResources.ReadInt(51594));

            return;
        }

        /// <summary>
        /// Recomputes Prediction from Excitation with the same difference-then-rows projection as
        /// ComputeResidual; matrix must be non-null whenever IsFiltered is false.
        /// </summary>
        internal void ApplyMatrix(
            double[] matrix
        )
        {
            if (!IsFiltered)
            {
                // A fresh difference array is allocated on each call, so no state carries over
                // from earlier projections.
                double[] difference = new double[EmbeddedResources.ReadInt(51598)];
                for (
                    int index = EmbeddedResources.ReadInt(51602)
                    ;
                    index < EmbeddedResources.ReadInt(51614)
                    ;
                    index += EmbeddedResources.ReadInt(51610)
                )
                {
                    // The matrix serves two roles: entries at index plus an offset are subtracted
                    // from Excitation, and the row-major block multiplies the result.
                    difference[index] = Excitation[index] - matrix[index + EmbeddedResources.ReadInt(51606)];
                }
                for (
                    int row = EmbeddedResources.ReadInt(51618)
                    ;
                    row < EmbeddedResources.ReadInt(51650)
                    ;
                    row += EmbeddedResources.ReadInt(51646)
                )
                {
                    // The row offset is row times a resource-read width, so the matrix is read as
                    // a flat array with that many columns per row.
                    int rowOffset = row * EmbeddedResources.ReadInt(51622);
                    double sum = EmbeddedResources.ReadDouble(51626);
                    for (
                        int index = EmbeddedResources.ReadInt(51634)
                        ;
                        index < EmbeddedResources.ReadInt(51642)
                        ;
                        index += EmbeddedResources.ReadInt(51638)
                    )
                    {
                        sum += matrix[rowOffset + index] * difference[index];
                    }
                    // Only Prediction changes; Reconstruction and Excitation keep the values
                    // Filter gave them.
                    Prediction[row] = sum;
                }
            }

            return;
        }

        /// <summary>
        /// Returns values itself when matrix is null, not a copy, so callers writing to the result
        /// would write into the input.
        /// </summary>
        internal static double[] ComputeResidual(
            double[] values,
            double[] matrix
        )
        {
            if (matrix == null)
            {
                return values;
            }

            double[] difference = new double[EmbeddedResources.ReadInt(51654)];
            double[] result = new double[EmbeddedResources.ReadInt(51658)];

            for (
                int index = EmbeddedResources.ReadInt(51662)
                ;
                index < EmbeddedResources.ReadInt(51674)
                ;
                index += EmbeddedResources.ReadInt(51670)
            )
            {
                // For example, with values [3, 5] and subtracted matrix entries [1, 2], difference
                // is [2, 3].
                difference[index] = values[index] - matrix[index + EmbeddedResources.ReadInt(51666)];
            }

            for (
                int row = EmbeddedResources.ReadInt(51678)
                ;
                row < EmbeddedResources.ReadInt(51710)
                ;
                row += EmbeddedResources.ReadInt(51706)
            )
            {
                // Continuing that example, a row whose weights are [1, 0] gives the starting sum
                // plus 1·2 + 0·3, so 2 more than the sum's initial value.
                int rowOffset = row * EmbeddedResources.ReadInt(51682);
                double sum = EmbeddedResources.ReadDouble(51686);
                for (
                    int index = EmbeddedResources.ReadInt(51694)
                    ;
                    index < EmbeddedResources.ReadInt(51702)
                    ;
                    index += EmbeddedResources.ReadInt(51698)
                )
                {
                    sum += matrix[rowOffset + index] * difference[index];
                }
                // result has a resource-read length separate from difference, so the row bound may
                // differ from the column bound.
                result[row] = sum;
            }

            return result;
        }

        /// <summary>
        /// Subtracts values from Reconstruction in place; Prediction and Excitation are untouched,
        /// and values must be at least as long as the loop bound.
        /// </summary>
        internal void Subtract(
            double[] values
        )
        {
            for (
                int index = EmbeddedResources.ReadInt(51714)
                ;
                index < EmbeddedResources.ReadInt(51722)
                ;
                index += EmbeddedResources.ReadInt(51718)
            )
            {
                Reconstruction[index] -= values[index];
            }

            return;
        }

        /// <summary>
        /// Each Output slot comes from its own section's Process applied to the matching
        /// Reconstruction entry, so sections needs one non-null entry per index.
        /// </summary>
        internal void ApplySections(
            FilterBase[] sections
        )
        {
            for (
                int index = EmbeddedResources.ReadInt(51726)
                ;
                index < EmbeddedResources.ReadInt(51734)
                ;
                index += EmbeddedResources.ReadInt(51730)
            )
            {
                Output[index] = sections[index].Process(Reconstruction[index]);
            }

            return;
        }

        internal bool CheckStability(
            double tolerance,
            double[] reference
        )
        {
            // Two output-to-reference gaps must be within tolerance; only then is the third gap
            // tested, and the result is whether "third gap out of tolerance" as 0 or 1 equals a
            // resource int. A NaN in any gap that gets tested fails its <= check.
            IsConverged =
            (
                (
                    System.Math.Abs(Output[EmbeddedResources.ReadInt(51738)] - reference[EmbeddedResources.ReadInt(51742)]) <= tolerance &&
                    System.Math.Abs(Output[EmbeddedResources.ReadInt(51746)] - reference[EmbeddedResources.ReadInt(51750)]) <= tolerance
                )
                ? ((!(System.Math.Abs(Output[EmbeddedResources.ReadInt(51754)] - reference[EmbeddedResources.ReadInt(51758)]) <= tolerance) ? 1 : 0) == EmbeddedResources.ReadInt(51762))
                : (EmbeddedResources.ReadInt(51766) != 0)
            );

            // The result is also stored in IsConverged, and Serialize writes that flag.
            return IsConverged;
        }

        internal string Serialize()
        {
            // Invariant culture keeps the decimal separator the same in every locale, and fields
            // are written in a fixed order that is not their declaration order, so anything that
            // reads this string must follow the same order.
            return
            Scale.ToString(System.Globalization.CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295) +
            Offset.ToString(System.Globalization.CultureInfo.InvariantCulture) + EmbeddedStrings.ReadString(295) +

            ArrayText.JoinNumbers(Reconstruction, "") +
            (IsFiltered ? EmbeddedStrings.ReadString(303) : EmbeddedStrings.ReadString(298)) +

            ArrayText.JoinNumbers(Output, "") +
            (IsConverged ? EmbeddedStrings.ReadString(303) : EmbeddedStrings.ReadString(298)) +
            (IsVoiced ? EmbeddedStrings.ReadString(303) : EmbeddedStrings.ReadString(298)) +

            ArrayText.JoinNumbers(Gains, "") +

            ArrayText.JoinNumbers(LpcCoefficients, "") +
            ArrayText.JoinNumbers(LineSpectra, "") +

            ArrayText.JoinNumbers(LpcReflection, "") +
            ArrayText.JoinNumbers(LineSpectraDelta, "") +

            ArrayText.JoinNumbers(PitchCoefficients, "") +
            ArrayText.JoinNumbers(GainTable, "") +

            ArrayText.JoinNumbers(Excitation, "") +
            ArrayText.JoinNumbers(PitchReflection, "") +
            ArrayText.JoinNumbers(PitchLags, "") +
            (HasPitch ? EmbeddedStrings.ReadString(303) : EmbeddedStrings.ReadString(298)) +

            ArrayText.JoinNumbers(Prediction, "") +
            ArrayText.JoinNumbers(History, "") +

            ArrayText.JoinNumbers(ShapeCoefficients, "") +
            ArrayText.JoinNumbers(PitchGains, "") +

            ArrayText.JoinNumbers(TiltCoefficients, "") +
            ArrayText.JoinNumbers(Noise, "") +
            ArrayText.JoinNumbers(ShapeReflection, "") +
            ArrayText.JoinNumbers(Jitter, "") +

            EmbeddedStrings.ReadString(308);
        }
    }
}
