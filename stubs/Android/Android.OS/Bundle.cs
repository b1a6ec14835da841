// Stand-in of Android.OS.Bundle (Mono.Android binding): a map of named values that Android passes
// between an app's parts.
using System.Collections.Generic;

namespace Android.OS
{
	public partial class Bundle : Java.Lang.Object
	{
		internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public bool GetBoolean(string key)
		{
			return GetBoolean(key, false);
		}

		public bool GetBoolean(string key, bool defaultValue)
		{
			return Values.TryGetValue(key, out object value) && value is bool b ? b : defaultValue;
		}

		public void PutBoolean(string key, bool value)
		{
			Values[key] = value;
		}

		public void PutString(string key, string value)
		{
			Values[key] = value;
		}
	}
}
