/*
 * Implements a tapped-delay filter whose output is the weighted sum of its recent input samples.
 * Each constructor obtains a weight array and passes it to Initialize: the array is either given
 * directly, picked from stored tables by a numeric value, or the default table. Initialize copies
 * the weights and fills a history list alongside them. Process shifts each new sample into the
 * history and sums weight times history entry, while Reset rewrites the history entries but keeps
 * the weights. Loop bounds, constants and weight tables are read from EmbeddedResources by offset.
 */
using System;

namespace App
{
	internal class AdaptiveFilter2 : FilterBase
	{
		private int tapCount;
		private double[] weights;
		/// <summary>
		/// Process relies on this list holding tapCount entries, so that weights[index] and
		/// history[index] line up.
		/// </summary>
		private System.Collections.Generic.List<double> history;
		internal AdaptiveFilter2(double value)
		{
			// The value selects one of the stored weight tables through CreateWeights.
			Initialize(CreateWeights(value));
		}
		internal AdaptiveFilter2(double[] initialWeights)
		{
			Initialize(initialWeights);
		}
		internal AdaptiveFilter2()
		{
			Initialize(CreateDefaultWeights());
		}
		/// <summary>
		/// Weights are copied into a new array, so later changes to the caller's array do not reach
		/// the filter; a null argument fails at the Length read.
		/// </summary>
		private void Initialize(double[] initialWeights)
		{
			tapCount = initialWeights.Length;
			weights = new double[tapCount];
			history = new System.Collections.Generic.List<double>();
			for (int index = EmbeddedResources.ReadInt(16188); index < tapCount; index += EmbeddedResources.ReadInt(16200))
			{
				weights[index] = initialWeights[index];
				history.Add(EmbeddedResources.ReadDouble(16192));
			}
			// Delay is the tap count divided by a stored divisor, rounded down.
			Delay = (int)System.Math.Floor(tapCount / EmbeddedResources.ReadDouble(16204));
			IsEnabled = EmbeddedResources.ReadInt(16212) != 0;
		}
		public override void Reset()
		{
			for (int index = EmbeddedResources.ReadInt(16216); index < tapCount; index += EmbeddedResources.ReadInt(16228))
			{
				history[index] = EmbeddedResources.ReadDouble(16220);
			}
		}
		public override double Process(double sample)
		{
			int index;
			double sum = EmbeddedResources.ReadDouble(16232);
			// With history holding tapCount entries, inserting the new sample and then removing
			// the entry at index tapCount keeps the length unchanged and drops the last entry.
			history.Insert(EmbeddedResources.ReadInt(16240), sample);
			history.RemoveAt(tapCount);
			for (index = EmbeddedResources.ReadInt(16244); index < tapCount; index += EmbeddedResources.ReadInt(16248))
			{
				sum += weights[index] * history[index];
			}
			return sum;
		}
		internal static double[] CreateDefaultWeights()
		{
			// The table length is read first, then CopyBlock fills the array from the stored
			// block.
			double[] result = new double[EmbeddedResources.ReadInt(16252)];
			EmbeddedResources.CopyBlock(result, 16256);
			return result;
		}
		/// <summary>
		/// Compares value against thresholds in order and returns the table for the first one it
		/// falls below; a value below none of them, including NaN since every comparison with NaN
		/// is false, gets the final table.
		/// </summary>
		internal static double[] CreateWeights(double value)
		{
			double[] result;
			if (value < EmbeddedResources.ReadDouble(19786))
			{
				double[] table = new double[EmbeddedResources.ReadInt(19794)];
				EmbeddedResources.CopyBlock(table, 19798);
				result = table;
			}
			else if (value < EmbeddedResources.ReadDouble(20064))
			{
				double[] table = new double[EmbeddedResources.ReadInt(20072)];
				EmbeddedResources.CopyBlock(table, 20076);
				result = table;
			}
			else if (value < EmbeddedResources.ReadDouble(20598))
			{
				double[] table = new double[EmbeddedResources.ReadInt(20606)];
				EmbeddedResources.CopyBlock(table, 20610);
				result = table;
			}
			else if (value < EmbeddedResources.ReadDouble(21260))
			{
				double[] table = new double[EmbeddedResources.ReadInt(21268)];
				EmbeddedResources.CopyBlock(table, 21272);
				result = table;
			}
			else if (value < EmbeddedResources.ReadDouble(22306))
			{
				double[] table = new double[EmbeddedResources.ReadInt(22314)];
				EmbeddedResources.CopyBlock(table, 22318);
				result = table;
			}
			else if (value < EmbeddedResources.ReadDouble(23592))
			{
				double[] table = new double[EmbeddedResources.ReadInt(23600)];
				EmbeddedResources.CopyBlock(table, 23604);
				result = table;
			}
			else if (value < EmbeddedResources.ReadDouble(25390))
			{
				double[] table = new double[EmbeddedResources.ReadInt(25398)];
				EmbeddedResources.CopyBlock(table, 25402);
				result = table;
			}
			else if (value < EmbeddedResources.ReadDouble(27940))
			{
				double[] table = new double[EmbeddedResources.ReadInt(27948)];
				EmbeddedResources.CopyBlock(table, 27952);
				result = table;
			}
			else if (value < EmbeddedResources.ReadDouble(33018))
			{
				double[] table = new double[EmbeddedResources.ReadInt(33026)];
				EmbeddedResources.CopyBlock(table, 33030);
				result = table;
			}
			else
			{
				double[] table = new double[EmbeddedResources.ReadInt(41120)];
				EmbeddedResources.CopyBlock(table, 41124);
				result = table;
			}
			return result;
		}
	}
}
