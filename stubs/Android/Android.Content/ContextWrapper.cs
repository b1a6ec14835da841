// Stand-in of Android.Content.ContextWrapper (Mono.Android binding): a context that hands its calls to
// another; here every context already shares the host, so it adds nothing.
namespace Android.Content
{
	public partial class ContextWrapper : Context
	{
	}
}
