// The host side of the Android stand-in, in place of the Android system of a phone. It loads the
// app, keeps its activity stack (Launch, Remove, Recreate), runs the UI loop on the calling thread
// (RunPending), and keeps the shown dialogs, the last snackbar and the notices for the user
// (toasts, snackbars, intents for other apps, results, errors). stubs/AndroidHost and the app's
// tests drive it (with HostUser as the user and ScreenPrinter as the screen).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;

namespace Android.Host
{
	public static partial class AppHost
	{
		static readonly List<string> notices = new List<string>();
		static XElement manifest;

		public static Assembly AppAssembly { get; private set; }

		// The folder of the app assembly, with the app's Resources/, Assets/ and Properties/.
		public static string AppDirectory { get; private set; } = AppContext.BaseDirectory;

		// The app's data folder (its preferences and shared storage): BRAVODEX_DATA, else ~/.bravodex.
		public static string DataDirectory
		{
			get
			{
				string path = System.Environment.GetEnvironmentVariable("BRAVODEX_DATA");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".bravodex");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static readonly List<Activity> Activities = new List<Activity>();

		public static readonly List<Dialog> Dialogs = new List<Dialog>();

		public static readonly List<Exception> Errors = new List<Exception>();

		public static Snackbar Snackbar { get; internal set; }

		public static Activity Front
		{
			get { return Activities.LastOrDefault(); }
		}

		public static Dialog TopDialog
		{
			get { return Dialogs.LastOrDefault(); }
		}

		public static string PackageName
		{
			get { return (string)Manifest.Attribute("package") ?? "com.bravodex.bravodex"; }
		}

		public static string VersionName
		{
			get { return (string)Manifest.Attribute(LayoutReader.AndroidNs + "versionName") ?? "1.0"; }
		}

		public static int VersionCode
		{
			get { return (int?)Manifest.Attribute(LayoutReader.AndroidNs + "versionCode") ?? 1; }
		}

		static XElement Manifest
		{
			get
			{
				if (manifest == null)
				{
					string path = Path.Combine(AppDirectory, "Properties", "AndroidManifest.xml");
					manifest = File.Exists(path) ? XElement.Load(path) : new XElement("manifest");
				}
				return manifest;
			}
		}

		// Loads the app and starts its MainLauncher activity on the calling thread, which becomes the
		// UI thread; returns once the start has settled.
		public static void Start(Assembly app)
		{
			Activities.Clear();
			Dialogs.Clear();
			Errors.Clear();
			Snackbar = null;
			TakeNotices();
			AppAssembly = app;
			AppDirectory = Path.GetDirectoryName(app.Location);
			// Android gives the app a home of its own: the data folder, whose Documents folder is
			// the app's documents folder (SpecialFolder.MyDocuments) and whose .local/share is its
			// local application data (SpecialFolder.LocalApplicationData).
			string data = Path.GetFullPath(DataDirectory);
			System.Environment.SetEnvironmentVariable("BRAVODEX_DATA", data);
			Directory.CreateDirectory(Path.Combine(data, "Documents"));
			Directory.CreateDirectory(Path.Combine(data, ".local", "share"));
			System.Environment.SetEnvironmentVariable("HOME", data);
			System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(data, ".local", "share"));
			Looper.MainLooper.Thread = System.Threading.Thread.CurrentThread;
			Type launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			Post(() => Launch(new Intent(Application.Context, launcher)));
			RunPending();
		}

		// An intent from another app of the device, such as a request to measure.
		public static void Deliver(Intent intent)
		{
			Post(() => Launch(intent));
		}

		public static void Post(Action action)
		{
			Looper.MainLooper.Post(action);
		}

		// Runs the UI loop until no message has come for quietMillis or limitMillis have passed,
		// whichever comes first, so that a bounded run returns in time however often the app posts;
		// true if any ran. With quietMillis at least limitMillis it runs what comes for limitMillis.
		public static bool RunPending(int quietMillis = 200, int limitMillis = int.MaxValue)
		{
			bool ran = false;
			DateTime until = DateTime.UtcNow.AddMilliseconds(limitMillis);
			while (true)
			{
				double left = (until - DateTime.UtcNow).TotalMilliseconds;
				if (left <= 0 || !Looper.MainLooper.RunOne((int)Math.Ceiling(Math.Min(quietMillis, left))))
					return ran;
				ran = true;
			}
		}

		// Runs one message of a loop. An exception would end the app on Android; here it is reported
		// and the loop goes on.
		internal static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				lock (Errors)
					Errors.Add(e);
				Exception inner = e.GetBaseException();
				string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
				Notice("error: " + e.GetType().Name + ": " + e.Message + (inner != e ? " (" + inner.GetType().Name + ": " + inner.Message + ")" : "") + (at != null ? " " + at : ""));
			}
		}

		public static void Notice(string text)
		{
			lock (notices)
				notices.Add(text);
		}

		// The notices since the last call.
		public static List<string> TakeNotices()
		{
			lock (notices)
			{
				List<string> taken = new List<string>(notices);
				notices.Clear();
				return taken;
			}
		}

		// Starts the activity of an intent above the front one. An intent without an activity type goes
		// to the app's activity whose IntentFilter names its action (as another app would start it),
		// else to another app: it is then only reported.
		internal static void Launch(Intent intent)
		{
			bool fromOtherApp = false;
			if (intent.Component == null)
			{
				intent.Component = AppAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));
				if (intent.Component == null)
				{
					Notice("intent for another app: " + intent);
					return;
				}
				fromOtherApp = true;
			}
			Activity below = Front;
			below?.PerformPause();
			if ((intent.Flags & ActivityFlags.ClearTop) != 0)
			{
				int index = Activities.FindLastIndex(a => a.GetType() == intent.Component);
				while (index >= 0 && Activities.Count > index)
				{
					Activity cleared = Activities[Activities.Count - 1];
					Activities.RemoveAt(Activities.Count - 1);
					cleared.PerformDestroy();
				}
			}
			Activity activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			activity.StartedByOtherApp = fromOtherApp;
			Activities.Add(activity);
			activity.PerformCreate(null);
			if (!activity.IsFinishing)
			{
				activity.PerformStart();
				activity.PerformResume();
				LayoutScreen(activity);
			}
			if (below != null && Activities.Contains(below) && !activity.IsFinishing)
			{
				below.PerformStop();
				if (below.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true || (below.Intent.Flags & ActivityFlags.NoHistory) != 0)
				{
					Activities.Remove(below);
					below.PerformDestroy();
				}
			}
		}

		// Takes a finished activity off the stack; the one below it comes back to the front.
		internal static void Remove(Activity activity)
		{
			if (!Activities.Contains(activity))
				return;
			bool wasFront = activity == Front;
			activity.PerformPause();
			Activities.Remove(activity);
			if (wasFront && Front != null)
			{
				Front.PerformStart();
				Front.PerformResume();
				LayoutScreen(Front);
			}
			activity.PerformDestroy();
			if (activity.ResultSet && activity.StartedByOtherApp)
				Notice("result for the calling app: " + activity.ResultCode + (activity.ResultData != null ? " " + activity.ResultData : ""));
			if (Activities.Count == 0)
				Notice("the app has closed");
		}

		// Destroys an activity and makes it again in its place, with the same intent and the state it
		// saved.
		internal static void Recreate(Activity activity)
		{
			int index = Activities.IndexOf(activity);
			if (index < 0)
				return;
			bool wasFront = activity == Front;
			Bundle state = new Bundle();
			activity.PerformPause();
			activity.PerformSaveInstanceState(state);
			activity.PerformDestroy();
			Activity again = (Activity)Activator.CreateInstance(activity.GetType());
			again.Intent = activity.Intent;
			Activities[index] = again;
			again.PerformCreate(state);
			again.PerformStart();
			if (wasFront)
			{
				again.PerformResume();
				LayoutScreen(again);
			}
		}

		// Gives every view of the screen the size of the screen or the size its layout sets, so views
		// hear of their size as they do on a phone, and has every shown view draw itself (on a canvas
		// that keeps nothing). A fault there is reported and leaves the stack as it is.
		static void LayoutScreen(Activity activity)
		{
			if (activity.Content == null)
				return;
			Android.Util.DisplayMetrics metrics = activity.Resources.DisplayMetrics;
			Run(() => LayoutView(activity.Content, metrics.WidthPixels, metrics.HeightPixels));
			Run(() =>
			{
				foreach (View view in HostUser.Shown(activity.Content))
					view.Draw(new Android.Graphics.Canvas());
			});
		}

		static void LayoutView(View view, int width, int height)
		{
			ViewGroup.LayoutParams lp = view.LayoutParameters;
			int w = lp != null && lp.Width > 0 ? lp.Width : width;
			int h = lp != null && lp.Height > 0 ? lp.Height : height;
			view.Layout(w, h);
			if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					LayoutView(group.GetChildAt(i), view.Width, view.Height);
		}
	}
}
