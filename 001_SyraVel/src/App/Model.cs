namespace App {
    internal class Model {

        internal double[] Orientation;
        internal double[] EulerAngles;
        internal double[,] RotationMatrix;
        internal double[] Acceleration;
        internal double[] WorldAcceleration;
        internal double[] Velocity;
        internal double[] Position;

        internal double[] JerkSquared;

        /// <summary>
        /// Orientation is filled from the resource; every other array starts zeroed with its size
        /// read from the buffer.
        /// </summary>
        public Model() {
            double[] coefficients = new double[App.EmbeddedResources.ReadInt(2892)];
            App.EmbeddedResources.CopyBlock(coefficients, 2896);
            Orientation = coefficients;
            EulerAngles = new double[App.EmbeddedResources.ReadInt(2929)];
            RotationMatrix = new double[App.EmbeddedResources.ReadInt(2933) , App.EmbeddedResources.ReadInt(2937)];
            Acceleration = new double[App.EmbeddedResources.ReadInt(2941)];
            WorldAcceleration = new double[App.EmbeddedResources.ReadInt(2945)];
            Velocity = new double[App.EmbeddedResources.ReadInt(2949)];
            Position = new double[App.EmbeddedResources.ReadInt(2953)];
            JerkSquared = new double[App.EmbeddedResources.ReadInt(2957)];
        }


        /// <summary>
        /// JerkSquared is kept, so ToLabelText still works after release.
        /// </summary>
        internal void ReleaseArrays() {
            Orientation = null;
            EulerAngles = null;
            RotationMatrix = null;
            Acceleration = null;
            WorldAcceleration = null;
            Velocity = null;
            Position = null;
        }


        /// <summary>
        /// Numbers are joined with no separator between arrays, and RotationMatrix and JerkSquared are
        /// left out.
        /// </summary>
        internal string ToText() {
            return string.Concat(string.Concat(string.Concat(string.Concat(string.Concat(string.Concat("", App.ArrayText.JoinNumbers(Orientation, "")), App.ArrayText.JoinNumbers(EulerAngles, "")), App.ArrayText.JoinNumbers(Acceleration, "")),App.ArrayText.JoinNumbers(WorldAcceleration, "")), App.ArrayText.JoinNumbers(Velocity, "")), App.ArrayText.JoinNumbers(Position, ""));
        }


        internal string ToLabelText() {
            return string.Concat("", App.ArrayText.JoinNumbers(JerkSquared, ""));
        }

    }
}
