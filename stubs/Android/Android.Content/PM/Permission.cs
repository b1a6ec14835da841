// Stand-in of Android.Content.PM.Permission (Mono.Android binding): whether a permission is granted.
namespace Android.Content.PM
{
	public enum Permission
	{
		Granted = 0
	}
}
