// Stand-in of Android.App.Application (Mono.Android binding): the app's process-wide context.
using Android.Content;

namespace Android.App
{
	public partial class Application : ContextWrapper
	{
		internal static readonly Application Instance = new Application();

		public static Context Context
		{
			get { return Instance; }
		}
	}
}
