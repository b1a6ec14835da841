// Stand-in of Android.Views.GravityFlags (Mono.Android binding): where content sits in a view.
using System;

namespace Android.Views
{
	[Flags]
	public enum GravityFlags
	{
		Left = 3,
		Top = 48
	}
}
