/*
 * Plain data holder pairing a double array with a flag, without validation.
 */
namespace App
{
    internal class Polygon
    {
        internal double[] vertexCoordinates;

        internal bool isClosed;
    }
}
