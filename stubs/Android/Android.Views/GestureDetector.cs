// Stand-in of Android.Views.GestureDetector (Mono.Android binding): turns touches into gestures. Here
// a touch down is a down and a touch up a single tap.
using Android.Content;

namespace Android.Views
{
	public partial class GestureDetector : Java.Lang.Object
	{
		readonly IOnGestureListener listener;

		public GestureDetector(Context context, IOnGestureListener listener)
		{
			this.listener = listener;
		}

		public bool OnTouchEvent(MotionEvent e)
		{
			switch (e.ActionMasked)
			{
				case MotionEventActions.Down:
					return listener.OnDown(e);
				case MotionEventActions.Up:
					return listener.OnSingleTapUp(e);
			}
			return false;
		}

		public partial interface IOnGestureListener
		{
			bool OnDown(MotionEvent e);

			bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);

			void OnLongPress(MotionEvent e);

			bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);

			void OnShowPress(MotionEvent e);

			bool OnSingleTapUp(MotionEvent e);
		}

		public partial class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
		{
			public virtual bool OnDown(MotionEvent e)
			{
				return false;
			}

			public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
			{
				return false;
			}

			public virtual void OnLongPress(MotionEvent e)
			{
			}

			public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
			{
				return false;
			}

			public virtual void OnShowPress(MotionEvent e)
			{
			}

			public virtual bool OnSingleTapUp(MotionEvent e)
			{
				return false;
			}

			/// <summary>
			/// Never called here; Android calls it once a tap cannot start a double tap.
			/// </summary>
			public virtual bool OnSingleTapConfirmed(MotionEvent e)
			{
				return false;
			}
		}
	}
}
