namespace App {
    internal class Model {

        internal double[] Coefficients;
        internal double[] Biases;
        internal double[,] Matrix;
        internal double[] Gains;
        internal double[] Offsets;
        internal double[] Scales;
        internal double[] Thresholds;

        internal double[] Labels;

        /// <summary>
        /// Coefficients are filled from the resource; every other array starts zeroed with its size
        /// read from the buffer.
        /// </summary>
        public Model() {
            double[] coefficients = new double[App.EmbeddedResources.ReadInt(2892)];
            App.EmbeddedResources.CopyBlock(coefficients, 2896);
            Coefficients = coefficients;
            Biases = new double[App.EmbeddedResources.ReadInt(2929)];
            Matrix = new double[App.EmbeddedResources.ReadInt(2933) , App.EmbeddedResources.ReadInt(2937)];
            Gains = new double[App.EmbeddedResources.ReadInt(2941)];
            Offsets = new double[App.EmbeddedResources.ReadInt(2945)];
            Scales = new double[App.EmbeddedResources.ReadInt(2949)];
            Thresholds = new double[App.EmbeddedResources.ReadInt(2953)];
            Labels = new double[App.EmbeddedResources.ReadInt(2957)];
        }


        /// <summary>
        /// Labels is kept, so ToLabelText still works after release.
        /// </summary>
        internal void ReleaseArrays() {
            Coefficients = null;
            Biases = null;
            Matrix = null;
            Gains = null;
            Offsets = null;
            Scales = null;
            Thresholds = null;
        }


        /// <summary>
        /// Numbers are joined with no separator between arrays, and Matrix and Labels are left out.
        /// </summary>
        internal string ToText() {
            return string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat("", App.ArrayText.JoinNumbers(Coefficients, "")), App.ArrayText.JoinNumbers(Biases, "")), App.ArrayText.JoinNumbers(Gains, "")),App.ArrayText.JoinNumbers(Offsets, "")), App.ArrayText.JoinNumbers(Scales, "")), App.ArrayText.JoinNumbers(Thresholds, ""));
        }


        internal string ToLabelText() {
            return string.Concat("", App.ArrayText.JoinNumbers(Labels, ""));
        }

    }
}
