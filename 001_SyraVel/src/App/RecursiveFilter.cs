/*
 * Implements a recursive difference-equation filter. Each Process call shifts the stored inputs
 * and outputs along their arrays and adds the scaled new input. It then builds the newest output
 * as a weighted sum of recent inputs plus a weighted sum of the output history. Coefficient tables
 * are loaded once in the constructor, while Reset replaces both histories with zeroed arrays, so
 * calling Reset clears all filter memory.
 */
using SyraVel;
using Newtonsoft.Json;

namespace App
{
    internal class RecursiveFilter : FilterBase
    {
        private const int InputOrder = 4;
        private const int FeedbackOrder = 4;
        private const double Gain = 68.93641214;

        private readonly int[] inputCoefficients;
        private readonly double[] feedbackCoefficients;
        private double[] inputs;
        private double[] outputs;

        public RecursiveFilter()
        {
            // The coefficient tables are filled from resource blocks. Reset is called last so that
            // both histories exist before the first Process call.
            int[] coefficients = new int[EmbeddedResources.ReadInt(3729)];
            EmbeddedResources.CopyBlock(coefficients, 3733);
            inputCoefficients = coefficients;
            double[] feedback = new double[EmbeddedResources.ReadInt(3754)];
            EmbeddedResources.CopyBlock(feedback, 3758);
            feedbackCoefficients = feedback;
            Reset();
        }

        public override void Reset()
        {
            // The new arrays start at zero, so after Reset the outputs depend only on inputs
            // received since then, plus the fixed starting value for each output.
            inputs = new double[EmbeddedResources.ReadInt(3621)];
            outputs = new double[EmbeddedResources.ReadInt(3625)];
            Delay = EmbeddedResources.ReadInt(3629);
            IsEnabled = EmbeddedResources.ReadInt(3633) != 0;
        }

        public override double Process(double x)
        {
            // Each slot takes the value of the slot a looked-up offset further along. The array
            // must therefore extend past the loop bound by that offset, or the read throws.
            for (int i = EmbeddedResources.ReadInt(3637); i < EmbeddedResources.ReadInt(3649); i += EmbeddedResources.ReadInt(3645))
            {
                inputs[i] = inputs[i + EmbeddedResources.ReadInt(3641)];
            }
            // The new input is divided by a looked-up constant before it enters the history.
            inputs[EmbeddedResources.ReadInt(3653)] = x / EmbeddedResources.ReadDouble(3657);
            for (int i = EmbeddedResources.ReadInt(3665); i < EmbeddedResources.ReadInt(3677); i += EmbeddedResources.ReadInt(3673))
            {
                outputs[i] = outputs[i + EmbeddedResources.ReadInt(3669)];
            }
            // The newest output starts from a looked-up constant, not from its previous value, and
            // then accumulates both sums.
            outputs[EmbeddedResources.ReadInt(3681)] = EmbeddedResources.ReadDouble(3685);
            // The bound of this loop is inclusive, unlike the feedback loop. The integer
            // coefficients are promoted to double in each product.
            for (int i = EmbeddedResources.ReadInt(3693); i <= EmbeddedResources.ReadInt(3705); i += EmbeddedResources.ReadInt(3701))
                outputs[EmbeddedResources.ReadInt(3697)] += inputCoefficients[i] * inputs[i];
            // Adds feedback from the shifted output history, weighted by feedbackCoefficients.
            for (int i = EmbeddedResources.ReadInt(3709); i < EmbeddedResources.ReadInt(3721); i += EmbeddedResources.ReadInt(3717))
                outputs[EmbeddedResources.ReadInt(3713)] += feedbackCoefficients[i] * outputs[i];
            return outputs[EmbeddedResources.ReadInt(3725)];
        }
    }
}
