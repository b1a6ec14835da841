// Stand-in of Android.Content.Res.Resources (Mono.Android binding): the app's resources, read by the
// host (Android.Host.AppResources) from Resources/ beside the app assembly.
using Android.Host;
using Android.Util;

namespace Android.Content.Res
{
	public partial class Resources : Java.Lang.Object
	{
		internal static readonly Resources Instance = new Resources();

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

		public string GetString(int id)
		{
			return AppResources.GetString(id);
		}
	}
}
