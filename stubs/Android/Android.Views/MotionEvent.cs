// Stand-in of Android.Views.MotionEvent (Mono.Android binding): a touch with one or more fingers.
namespace Android.Views
{
	public partial class MotionEvent : Java.Lang.Object
	{
		readonly float[] xs;
		readonly float[] ys;

		internal MotionEvent(long eventTime, MotionEventActions action, float x, float y)
		{
			EventTime = eventTime;
			ActionMasked = action;
			xs = new[] { x };
			ys = new[] { y };
		}

		public MotionEventActions ActionMasked { get; }

		public int ActionIndex
		{
			get { return 0; }
		}

		public long EventTime { get; }

		/// <summary>
		/// Ids equal indices here; Android keeps a finger's id across events while its index may
		/// change.
		/// </summary>
		public int GetPointerId(int pointerIndex)
		{
			return pointerIndex;
		}

		public float GetX()
		{
			return xs[0];
		}

		public float GetX(int pointerIndex)
		{
			return xs[pointerIndex];
		}

		public float GetY()
		{
			return ys[0];
		}

		public float GetY(int pointerIndex)
		{
			return ys[pointerIndex];
		}
	}
}
