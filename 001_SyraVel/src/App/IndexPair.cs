/*
 * A mutable row and column index pair; both fields start at 0.
 */
namespace App
{
    internal class IndexPair
    {
        internal int Row;

        internal int Column;
    }
}
