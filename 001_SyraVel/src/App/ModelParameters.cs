namespace App {
    /// <summary>
    /// Plain holder of six real-valued parameters and five counts; nothing in it checks ranges or
    /// relations between them.
    /// </summary>
    internal class ModelParameters {

        public double Alpha;
        public double Beta;
        public double Gamma;
        public double Delta;
        public double Epsilon;
        public double Zeta;
        public int FirstCount;
        public int SecondCount;
        public int ThirdCount;
        public int FourthCount;
        public int FifthCount;
    }
}
