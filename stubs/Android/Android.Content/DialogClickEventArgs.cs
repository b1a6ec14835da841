// Stand-in of Android.Content.DialogClickEventArgs (Mono.Android binding): which button or item of a
// dialog was tapped (a button: -1 positive, -2 negative, -3 neutral; an item: its index).
using System;

namespace Android.Content
{
	public partial class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}
}
