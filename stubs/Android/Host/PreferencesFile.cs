// The host's shared preferences, in place of Android's store: one JSON file per name in
// DataDirectory/shared_prefs, so settings survive a restart of the program.
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Newtonsoft.Json;

namespace Android.Host
{
	internal partial class PreferencesFile : Java.Lang.Object, ISharedPreferences
	{
		static readonly Dictionary<string, PreferencesFile> open = new Dictionary<string, PreferencesFile>();

		readonly string path;
		internal readonly Dictionary<string, string> Values;

		PreferencesFile(string path)
		{
			this.path = path;
			Values = File.Exists(path)
				? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
				: new Dictionary<string, string>();
		}

		internal static PreferencesFile Open(string name)
		{
			string path = Path.Combine(AppHost.DataDirectory, "shared_prefs", name + ".json");
			lock (open)
			{
				if (!open.TryGetValue(path, out PreferencesFile file))
					open[path] = file = new PreferencesFile(path);
				return file;
			}
		}

		public string GetString(string key, string defValue)
		{
			lock (Values)
				return Values.TryGetValue(key, out string value) ? value : defValue;
		}

		public ISharedPreferencesEditor Edit()
		{
			return new PreferencesEditor(this);
		}

		internal void Write(Dictionary<string, string> changes)
		{
			lock (Values)
			{
				foreach (KeyValuePair<string, string> change in changes)
					Values[change.Key] = change.Value;
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, JsonConvert.SerializeObject(Values, Formatting.Indented));
			}
		}
	}
}
