// Stand-in of Microsoft.AppCenter.Crashes.Crashes (the App Center crash SDK): the app only imports its
// namespace; nothing is reported.
namespace Microsoft.AppCenter.Crashes
{
	public static partial class Crashes
	{
	}
}
