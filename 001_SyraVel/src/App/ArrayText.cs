/*
 * Builds one string from an array of doubles, writing each element picked by a start index and
 * step read from embedded resources, and following every written element with a separator read
 * from embedded strings, so a non-empty result ends with that separator.
 */
using System.Text;
using System.Linq;
using System.Globalization;

namespace App
{
	internal static class ArrayText
	{
		internal static string JoinNumbers(double[] values, string format = "")
		{
			StringBuilder stringBuilder = new StringBuilder();
			int count = values.Length;
			// A null or empty format writes each value with plain invariant ToString; otherwise
			// the format is applied to every value, still with invariant culture.
			if (string.IsNullOrEmpty(format))
			{
				for (int i = EmbeddedResources.ReadInt(6346); i < count; i += EmbeddedResources.ReadInt(6350))
				{
					stringBuilder.Append(values[i].ToString(CultureInfo.InvariantCulture)).Append(EmbeddedStrings.ReadString(295));
				}
			}
			else
			{
				for (int j = EmbeddedResources.ReadInt(6354); j < count; j += EmbeddedResources.ReadInt(6358))
				{
					stringBuilder.Append(values[j].ToString(format, CultureInfo.InvariantCulture)).Append(EmbeddedStrings.ReadString(295));
				}
			}
			return stringBuilder.ToString();
		}
	}
}
