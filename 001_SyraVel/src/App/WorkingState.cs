namespace App {
    internal class WorkingState {

        /// <summary>
        /// Both array sizes come from the decoded buffer when each instance is created, so they
        /// change only if the resource changes.
        /// </summary>
        public int[] Indices = new int[App.EmbeddedResources.ReadInt(2884)];
        public double[] Values = new double[App.EmbeddedResources.ReadInt(2888)];
        public int Index;
        public string Label;
        public double Start;
        public double End;
        public int Rows;
        public int Columns;
        public double MinValue;
        public double MaxValue;
    }
}
