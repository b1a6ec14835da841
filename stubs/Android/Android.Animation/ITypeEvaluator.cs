// Stand-in of Android.Animation.ITypeEvaluator (Mono.Android binding): how an animated value moves
// between its key values. Animations jump to their last value here, so no member is asked of it.
namespace Android.Animation
{
	public partial interface ITypeEvaluator
	{
	}
}
