// Stand-in of Android.Content.ActivityFlags (Mono.Android binding): flags of an Intent that starts an
// activity. The host honours ClearTop and NoHistory.
using System;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags
	{
		GrantReadUriPermission = 0x1,
		NewDocument = 0x80000,
		MultipleTask = 0x8000000,
		ClearTop = 0x4000000,
		NoHistory = 0x40000000
	}
}
