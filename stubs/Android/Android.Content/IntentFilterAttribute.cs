// Stand-in of Android.Content.IntentFilterAttribute (Mono.Android): the intent actions that other apps
// may start an activity with. The host starts the activity whose filter names an intent's action.
using System;

namespace Android.Content
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public partial class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; }

		public string[] Categories { get; set; }
	}
}
