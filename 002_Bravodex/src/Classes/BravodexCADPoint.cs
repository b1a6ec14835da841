namespace Bravodex.Classes
{
    /// <summary>
    /// One point of a CAD export, in metres. A 2D point leaves xyz[2] at zero.
    /// </summary>
    public class BravodexCADPoint
    {
        public double[] xyz = new double[3];
    }
}
