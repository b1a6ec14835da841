// Stand-in of Android.App.ActivityAttribute (Mono.Android): the manifest entry of an activity. The host
// starts the one marked MainLauncher and drops a NoHistory activity from the stack once it is covered.
using System;
using Android.Content.PM;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public partial class ActivityAttribute : Attribute
	{
		public string Label { get; set; }

		public bool MainLauncher { get; set; }

		public bool NoHistory { get; set; }

		public ScreenOrientation ScreenOrientation { get; set; }

		public string Theme { get; set; }
	}
}
