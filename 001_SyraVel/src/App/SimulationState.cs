namespace App {
    internal class SimulationState {

        public double Mean;
        public double Deviation;
        public int Count;
        public int Iterations;
        public int Order;
        public int Level;
        public int Step;
        public int Phase;
        public int Mode;
        public double[] Weights;
        public double[] Samples;
        public double[] Residuals;
        public string Tag;

        /// <summary>
        /// Only Samples is allocated here; Weights and Residuals stay null until assigned.
        /// </summary>
        public SimulationState(int sampleCount) {
            Samples = new double[sampleCount];
        }
    }
}
