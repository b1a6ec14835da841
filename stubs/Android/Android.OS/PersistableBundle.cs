// Stand-in of Android.OS.PersistableBundle (Mono.Android binding): the state bundle that survives a
// reboot, only passed to activities that ask for it.
namespace Android.OS
{
	public partial class PersistableBundle : Java.Lang.Object
	{
	}
}
