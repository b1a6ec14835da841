/*
 * Callback type: two double arrays, a list array and an object in, int out.
 */
using System.Collections.Generic;

namespace MPFitLib
{
    public delegate int mp_func(double[] a, double[] fvec,
                                IList<double>[] dvec, object prv);
}
