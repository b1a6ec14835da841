// The host's action bar item, in place of Android's menu item: the Up arrow
// (Android.Resource.Id.Home) that the user can tap.
using Android.Views;

namespace Android.Host
{
	internal partial class HostMenuItem : Java.Lang.Object, IMenuItem
	{
		internal HostMenuItem(int itemId)
		{
			ItemId = itemId;
		}

		public int ItemId { get; }
	}
}
