// Stand-in of Android.Content.Intent (Mono.Android binding): a request to start an activity, of this
// app (by its type) or of another app (by an action). It keeps its action, data, type, flags and
// extras; the host (Android.Host.AppHost) acts on it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Content
{
	public partial class Intent : Java.Lang.Object
	{
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
		public const string ActionView = "android.intent.action.VIEW";
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraIntent = "android.intent.extra.INTENT";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraTitle = "android.intent.extra.TITLE";

		internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public Intent(Context packageContext, Type type)
		{
			Component = type;
		}

		// The activity type this intent starts; null for an intent meant for another app.
		internal Type Component { get; set; }

		public string Action { get; private set; }

		public Android.Net.Uri Data { get; private set; }

		public string Type { get; private set; }

		public ActivityFlags Flags { get; private set; }

		public static Intent CreateChooser(Intent target, string title)
		{
			Intent chooser = new Intent(ActionChooser);
			chooser.Extras[ExtraIntent] = target;
			chooser.Extras[ExtraTitle] = title;
			return chooser;
		}

		public Intent AddFlags(ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}

		public Intent SetFlags(ActivityFlags flags)
		{
			Flags = flags;
			return this;
		}

		public Intent SetAction(string action)
		{
			Action = action;
			return this;
		}

		public Intent SetType(string type)
		{
			Type = type;
			return this;
		}

		public Intent PutExtra(string name, string value)
		{
			Extras[name] = value;
			return this;
		}

		public Intent PutExtra(string name, string[] value)
		{
			Extras[name] = value;
			return this;
		}

		public Intent PutExtra(string name, bool value)
		{
			Extras[name] = value;
			return this;
		}

		public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value)
		{
			Extras[name] = value;
			return this;
		}

		public string GetStringExtra(string name)
		{
			return Extras.TryGetValue(name, out object value) ? value as string : null;
		}

		public bool GetBooleanExtra(string name, bool defaultValue)
		{
			return Extras.TryGetValue(name, out object value) && value is bool b ? b : defaultValue;
		}

		// An intent for this app resolves to its activity; any other is answered by another app of the
		// device (the host prints it), so it always resolves.
		public ComponentName ResolveActivity(Android.Content.PM.PackageManager pm)
		{
			return new ComponentName(Component?.FullName ?? Action);
		}

		public override string ToString()
		{
			List<string> parts = new List<string>();
			if (Component != null)
				parts.Add(Component.Name);
			if (Action != null)
				parts.Add("action=" + Action);
			if (Data != null)
				parts.Add("data=" + Data);
			if (Type != null)
				parts.Add("type=" + Type);
			foreach (KeyValuePair<string, object> extra in Extras)
				parts.Add(extra.Key + "=" + Describe(extra.Value));
			return string.Join(" ", parts);
		}

		static string Describe(object value)
		{
			if (value is System.Collections.IEnumerable list && !(value is string))
				return "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]";
			if (value is Intent intent)
				return "{" + intent + "}";
			return value?.ToString() ?? "null";
		}
	}
}
