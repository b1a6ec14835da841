// Stand-in of Android.Content.PM.Permission (Mono.Android binding): whether a permission is granted.
namespace Android.Content.PM
{
	public enum Permission
	{
		Denied = -1,
		Granted = 0
	}
}
