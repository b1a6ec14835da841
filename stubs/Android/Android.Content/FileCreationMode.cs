// Stand-in of Android.Content.FileCreationMode (Mono.Android binding): who may read an app's file.
namespace Android.Content
{
	public enum FileCreationMode
	{
		Private = 0
	}
}
