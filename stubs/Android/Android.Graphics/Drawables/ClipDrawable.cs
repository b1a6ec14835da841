// Stand-in of Android.Graphics.Drawables.ClipDrawable (Mono.Android binding): a drawable shown up to
// its level (0..10000); here it only keeps the level.
namespace Android.Graphics.Drawables
{
	public partial class ClipDrawable : Drawable
	{
	}
}
