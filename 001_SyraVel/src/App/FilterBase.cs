/*
 * Provides a pass-through filter base and a factory that fills an array of filters according to
 * the engine options' FilterType.
 */
using SyraVel;
using Newtonsoft.Json;

namespace App
{
    internal class FilterBase
    {
        public bool IsEnabled;
        public int Delay;

        /// <summary>
        /// The base Reset and Process do nothing and return the input unchanged, so a subclass that
        /// overrides neither acts as an identity filter.
        /// </summary>
        public virtual void Reset()
        {
        }

        public virtual double Process(double x)
        {
            return x;
        }

        /// <summary>
        /// Each slot the loop visits gets its own new instance, so the filters share no state.
        /// Slots for a FilterType the switch does not handle stay null. A negative count throws
        /// when the array is created.
        /// </summary>
        public static FilterBase[] CreateFilters(BravodexEngineOptions options, double init_dx, int count)
        {
            var results = new FilterBase[count];
            for (int i = EmbeddedResources.ReadInt(3605); i < count; i += EmbeddedResources.ReadInt(3617))
            {
                switch (options.FilterType)
                {
                    case BravodexEngineOptions.FilterTypeEnum.Standard:
                        if (options.FilterCoeff == null)
                        {
                            // With no explicit coefficient, the starting value scales with
                            // init_dx, a looked-up factor and options.FilterFactor.
                            results[i] = new AdaptiveFilter2(init_dx * EmbeddedResources.ReadDouble(3609) * options.FilterFactor);
                        }
                        else
                        {
                            results[i] = new AdaptiveFilter2(options.FilterCoeff);
                        }
                        break;
                    case BravodexEngineOptions.FilterTypeEnum.TypeB_100:
                        results[i] = new RecursiveFilter();
                        break;
                    case BravodexEngineOptions.FilterTypeEnum.TypeB_25:
                        results[i] = new SignalEstimator();
                        break;
                }
            }
            return results;
        }
    }
}
