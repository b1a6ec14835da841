// Stand-in of Android.Views.ContextThemeWrapper (Mono.Android binding): a context with a theme; themes
// are not drawn here, so it adds nothing.
using Android.Content;

namespace Android.Views
{
	public partial class ContextThemeWrapper : ContextWrapper
	{
	}
}
