/*
 * Runs a recursive digital filter one sample at a time. The constructor loads integer feed-forward
 * coefficients and floating feedback coefficients from EmbeddedResources, and Reset allocates the
 * input and output histories and sets Delay and IsEnabled. Each Process call shifts both
 * histories, stores the scaled new sample, and returns the sum of weighted inputs and weighted
 * past outputs.
 */
namespace App
{
    internal class SignalEstimator : FilterBase
    {
        private const int NumeratorOrder = 4;
        private const int DenominatorOrder = 4;
        private const double Gain = 7139.674717;
        private readonly int[] _numerator;
        private readonly double[] _denominator;
        private double[] _inputs;
        private double[] _outputs;
        public SignalEstimator()
        {
            int[] numerator = new int[EmbeddedResources.ReadInt(3899)];
            EmbeddedResources.CopyBlock(numerator, 3903);
            _numerator = numerator;
            double[] denominator = new double[EmbeddedResources.ReadInt(3924)];
            EmbeddedResources.CopyBlock(denominator, 3928);
            _denominator = denominator;
            // Allocates the history buffers; without this call Process would index null arrays.
            Reset();
        }

        /// <summary>
        /// Swaps in new zeroed arrays, so a mid-stream call discards all past samples.
        /// </summary>
        public override void Reset()
        {
            _inputs = new double[EmbeddedResources.ReadInt(3791)];
            _outputs = new double[EmbeddedResources.ReadInt(3795)];
            Delay = EmbeddedResources.ReadInt(3799);
            IsEnabled = EmbeddedResources.ReadInt(3803) != 0;
        }

        public override double Process(double input)
        {
            // Moves each stored input one slot along by copying its neighbour at a fixed offset;
            // the loop bounds are read again on every pass.
            for (int i = EmbeddedResources.ReadInt(3807); i < EmbeddedResources.ReadInt(3819); i += EmbeddedResources.ReadInt(3815))
            {
                _inputs[i] = _inputs[i + EmbeddedResources.ReadInt(3811)];
            }

            _inputs[EmbeddedResources.ReadInt(3823)] = input / EmbeddedResources.ReadDouble(3827);
            for (int i = EmbeddedResources.ReadInt(3835); i < EmbeddedResources.ReadInt(3847); i += EmbeddedResources.ReadInt(3843))
            {
                _outputs[i] = _outputs[i + EmbeddedResources.ReadInt(3839)];
            }

            _outputs[EmbeddedResources.ReadInt(3851)] = EmbeddedResources.ReadDouble(3855);
            // The bound is inclusive, so the last index is also summed; each int coefficient is
            // widened to double before multiplying.
            for (int i = EmbeddedResources.ReadInt(3863); i <= EmbeddedResources.ReadInt(3875); i += EmbeddedResources.ReadInt(3871))
            {
                _outputs[EmbeddedResources.ReadInt(3867)] += _numerator[i] * _inputs[i];
            }

            for (int i = EmbeddedResources.ReadInt(3879); i < EmbeddedResources.ReadInt(3891); i += EmbeddedResources.ReadInt(3887))
            {
                _outputs[EmbeddedResources.ReadInt(3883)] += _denominator[i] * _outputs[i];
            }

            return _outputs[EmbeddedResources.ReadInt(3895)];
        }
    }
}
