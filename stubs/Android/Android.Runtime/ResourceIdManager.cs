// Stand-in of Android.Runtime.ResourceIdManager (Mono.Android): on a device it brings the designer's
// resource ids in line with the package's. Here the designer's ids are the ids, so there is nothing
// to update.
namespace Android.Runtime
{
	public static partial class ResourceIdManager
	{
		public static void UpdateIdValues()
		{
		}
	}
}
