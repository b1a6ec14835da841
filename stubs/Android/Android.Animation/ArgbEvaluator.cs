// Stand-in of Android.Animation.ArgbEvaluator (Mono.Android binding): moves a colour between its
// key values.
namespace Android.Animation
{
	public partial class ArgbEvaluator : Java.Lang.Object, ITypeEvaluator
	{
	}
}
