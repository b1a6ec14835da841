// The host's editor of shared preferences, in place of Android's: collects changes and writes them
// to the file on Commit.
using System.Collections.Generic;
using Android.Content;

namespace Android.Host
{
	internal partial class PreferencesEditor : Java.Lang.Object, ISharedPreferencesEditor
	{
		readonly PreferencesFile file;
		readonly Dictionary<string, string> changes = new Dictionary<string, string>();

		internal PreferencesEditor(PreferencesFile file)
		{
			this.file = file;
		}

		public ISharedPreferencesEditor PutString(string key, string value)
		{
			changes[key] = value;
			return this;
		}

		public bool Commit()
		{
			file.Write(changes);
			return true;
		}
	}
}
