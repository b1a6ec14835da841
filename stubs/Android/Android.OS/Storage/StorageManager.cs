// Stand-in of Android.OS.Storage.StorageManager (Mono.Android binding). The app imports the namespace Android.OS.Storage but calls nothing of
// it; this type only makes the namespace exist.
namespace Android.OS.Storage
{
	public partial class StorageManager
	{
	}
}
