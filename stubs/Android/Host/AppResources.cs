// The host's reading of the app's resources, in place of Android's compiled resources: names and
// ids through the app's Resource class (by reflection), strings and colours from
// Resources/values/*.xml and drawables from Resources/drawable*/ beside the app assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Graphics.Drawables;

namespace Android.Host
{
	internal static partial class AppResources
	{
		static readonly Dictionary<string, Dictionary<int, string>> names = new Dictionary<string, Dictionary<int, string>>();
		static readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>();
		static Dictionary<string, string> strings;
		static Dictionary<string, string> colors;
		static int nextGeneratedId = 0x7f7f0000;

		// The name of a resource id of a kind of the app's Resource class (Id, Layout, String, ...).
		internal static string Name(string kind, int id)
		{
			Load(kind);
			return names[kind].TryGetValue(id, out string name) ? name : null;
		}

		// The id of a named resource; an id named only in a layout gets an id of its own.
		internal static int Id(string kind, string name)
		{
			Load(kind);
			if (!ids[kind].TryGetValue(name, out int id))
			{
				id = nextGeneratedId++;
				ids[kind][name] = id;
				names[kind][id] = name;
			}
			return id;
		}

		static void Load(string kind)
		{
			if (names.ContainsKey(kind))
				return;
			Dictionary<int, string> byId = new Dictionary<int, string>();
			Dictionary<string, int> byName = new Dictionary<string, int>();
			Type resource = AppHost.AppAssembly?.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
			Type nested = resource?.GetNestedType(kind);
			if (nested != null)
				foreach (FieldInfo field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
				{
					int value = (int)field.GetValue(null);
					byName[field.Name] = value;
					if (!byId.ContainsKey(value))
						byId[value] = field.Name;
				}
			names[kind] = byId;
			ids[kind] = byName;
		}

		internal static string GetString(int id)
		{
			string name = Name("String", id);
			return name == null ? null : GetString(name);
		}

		// A string of strings.xml; one that is missing reads as its name.
		internal static string GetString(string name)
		{
			LoadValues();
			return strings.TryGetValue(name, out string text) ? text : name;
		}

		internal static int GetColor(int id)
		{
			return ParseColor("@color/" + Name("Color", id));
		}

		internal static int ParseColor(string value)
		{
			LoadValues();
			while (value.StartsWith("@color/") && colors.TryGetValue(value.Substring(7), out string next))
				value = next;
			if (value.StartsWith("#"))
			{
				string hex = value.Substring(1);
				if (hex.Length == 3 || hex.Length == 4)
					hex = string.Concat(hex.Select(c => new string(c, 2)));
				uint argb = Convert.ToUInt32(hex, 16);
				return (int)(hex.Length == 6 ? argb | 0xff000000 : argb);
			}
			switch (value)
			{
				case "@android:color/white":
					return unchecked((int)0xffffffff);
				case "@android:color/black":
					return unchecked((int)0xff000000);
			}
			throw new KeyNotFoundException("no colour " + value);
		}

		internal static Drawable GetDrawable(int id)
		{
			string name = Name("Drawable", id);
			string folder = Path.Combine(AppHost.AppDirectory, "Resources");
			string file = name == null || !Directory.Exists(folder) ? null : Directory.GetDirectories(folder, "drawable*")
				.SelectMany(d => Directory.GetFiles(d))
				.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
			return Drawable.CreateFromPath(file);
		}

		static void LoadValues()
		{
			if (strings != null)
				return;
			strings = new Dictionary<string, string>();
			colors = new Dictionary<string, string>();
			string folder = Path.Combine(AppHost.AppDirectory, "Resources", "values");
			if (!Directory.Exists(folder))
				return;
			foreach (string file in Directory.GetFiles(folder, "*.xml"))
				foreach (XElement element in XElement.Load(file, LoadOptions.PreserveWhitespace).Elements())
				{
					string name = (string)element.Attribute("name");
					if (element.Name.LocalName == "string")
						strings[name] = Unescape(element.Value);
					else if (element.Name.LocalName == "color")
						colors[name] = element.Value.Trim();
				}
		}

		// Android's reading of a string resource: quoted text is kept as it is, other text has its
		// runs of white space folded; \n, \t, \', \" and \@ stand for their characters.
		static string Unescape(string raw)
		{
			string text = raw.Trim();
			if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
				text = text.Substring(1, text.Length - 2);
			else
				text = Regex.Replace(text, @"\s+", " ");
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\\' && i + 1 < text.Length)
				{
					char c = text[++i];
					sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
				}
				else
				{
					sb.Append(text[i]);
				}
			}
			return sb.ToString();
		}
	}
}
