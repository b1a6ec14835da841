// Stand-in of Android.Provider.MediaStore (Mono.Android binding). The app imports the namespace Android.Provider but calls nothing of
// it; this type only makes the namespace exist.
namespace Android.Provider
{
	public partial class MediaStore
	{
	}
}
