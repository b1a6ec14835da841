// Stand-in of Android.Views.SurfaceView (Mono.Android binding): a view with its own drawing surface;
// the base of VideoView.
using Android.Content;
using Android.Util;

namespace Android.Views
{
	public partial class SurfaceView : View
	{
		public SurfaceView(Context context) : base(context)
		{
		}

		public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}
}
