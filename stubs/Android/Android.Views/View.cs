// Stand-in of Android.Views.View (Mono.Android binding): a view of a screen. It keeps its state (id,
// visibility, enabled, padding, layout parameters, background) and raises Click and LongClick when the
// host taps it (PerformClick, PerformLongClick). Nothing is drawn on the host's screen, which prints
// the views instead (Android.Host.ScreenPrinter).
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
	public partial class View : Java.Lang.Object
	{
		IOnClickListener onClickListener;
		IOnLongClickListener onLongClickListener;
		ViewPropertyAnimator animator;

		public View(Context context)
		{
			Context = context;
		}

		/// <summary>
		/// The attributes are ignored here; Android reads the view's XML attributes from them.
		/// </summary>
		public View(Context context, IAttributeSet attrs) : this(context)
		{
		}

		public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
		{
		}

		public event EventHandler Click;

		public event EventHandler<LongClickEventArgs> LongClick;

		public event EventHandler<TouchEventArgs> Touch;

		public event EventHandler<LayoutChangeEventArgs> LayoutChange;

		public Context Context { get; }

		public Resources Resources
		{
			get { return Context.Resources; }
		}

		public int Id { get; set; } = -1;

		public ViewStates Visibility { get; set; }

		public bool Enabled { get; set; } = true;

		public float Alpha { get; set; } = 1;

		public bool ClipToOutline { get; set; }

		public string ContentDescription { get; set; }

		public bool VerticalScrollBarEnabled { get; set; } = true;

		public ViewGroup.LayoutParams LayoutParameters { get; set; }

		public int PaddingLeft { get; private set; }

		public int PaddingTop { get; private set; }

		public int PaddingRight { get; private set; }

		public int PaddingBottom { get; private set; }

		public int Width { get; private set; }

		public int Height { get; private set; }

		public int ScrollY { get; internal set; }

		internal int MeasuredWidth;
		internal int MeasuredHeight;
		internal Color? BackgroundColor;
		internal int BackgroundResource;

		// The parent view; null while the view is not in a tree.
		internal ViewGroup ParentGroup;

		// The host taps a view only if it has something to answer the tap.
		internal virtual bool HasClickHandler
		{
			get { return Click != null || onClickListener != null; }
		}

		internal bool HasLongClickHandler
		{
			get { return LongClick != null || onLongClickListener != null; }
		}

		public ViewPropertyAnimator Animate()
		{
			return animator ?? (animator = new ViewPropertyAnimator(this));
		}

		public void ClearAnimation()
		{
		}

		public void ClearFocus()
		{
		}

		public bool RequestFocus()
		{
			return Enabled && Visibility == ViewStates.Visible;
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public View FindViewById(int id)
		{
			return id == -1 ? null : FindViewTraversal(id);
		}

		internal virtual View FindViewTraversal(int id)
		{
			return Id == id ? this : null;
		}

		public static View Inflate(Context context, int resource, ViewGroup root)
		{
			return LayoutInflater.From(context).Inflate(resource, root);
		}

		public void Invalidate()
		{
		}

		public void PostInvalidate()
		{
		}

		public void SetBackgroundColor(Color color)
		{
			BackgroundColor = color;
		}

		public void SetBackgroundResource(int resid)
		{
			BackgroundResource = resid;
		}

		public void SetOnClickListener(IOnClickListener l)
		{
			onClickListener = l;
		}

		public void SetOnLongClickListener(IOnLongClickListener l)
		{
			onLongClickListener = l;
		}

		public void SetPadding(int left, int top, int right, int bottom)
		{
			PaddingLeft = left;
			PaddingTop = top;
			PaddingRight = right;
			PaddingBottom = bottom;
		}

		public virtual bool PerformClick()
		{
			onClickListener?.OnClick(this);
			Click?.Invoke(this, EventArgs.Empty);
			return HasClickHandler;
		}

		public bool PerformLongClick()
		{
			bool handled = onLongClickListener?.OnLongClick(this) ?? false;
			if (LongClick != null)
			{
				LongClickEventArgs e = new LongClickEventArgs(true);
				LongClick(this, e);
				handled |= e.Handled;
			}
			return handled;
		}

		// Places the view: measures it to the given size and tells it of its new size and bounds.
		internal void Layout(int width, int height)
		{
			Measure(MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
			int oldWidth = Width, oldHeight = Height;
			Width = MeasuredWidth;
			Height = MeasuredHeight;
			if (Width != oldWidth || Height != oldHeight)
			{
				OnSizeChanged(Width, Height, oldWidth, oldHeight);
				// Left and top are always 0 here; Android reports the view's bounds within its
				// parent.
				LayoutChange?.Invoke(this, new LayoutChangeEventArgs(0, 0, Width, Height));
			}
		}

		internal void Measure(int widthMeasureSpec, int heightMeasureSpec)
		{
			// OnMeasure runs on every call here; Android skips it when the specs are unchanged and
			// no new layout was asked for.
			OnMeasure(widthMeasureSpec, heightMeasureSpec);
		}

		protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
		}

		protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		public static int ResolveSizeAndState(int size, int measureSpec, int childMeasuredState)
		{
			int specSize = MeasureSpec.GetSize(measureSpec);
			int result;
			switch (MeasureSpec.GetMode(measureSpec))
			{
				case MeasureSpecMode.AtMost:
					result = specSize < size ? specSize | 0x01000000 : size;
					break;
				case MeasureSpecMode.Exactly:
					result = specSize;
					break;
				default:
					result = size;
					break;
			}
			return result | (childMeasuredState & unchecked((int)0xff000000));
		}

		protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
		{
		}

		internal void Draw(Canvas canvas)
		{
			OnDraw(canvas);
		}

		protected virtual void OnDraw(Canvas canvas)
		{
		}

		public partial interface IOnClickListener
		{
			void OnClick(View v);
		}

		public partial interface IOnLongClickListener
		{
			bool OnLongClick(View v);
		}

		public partial class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled)
			{
				Handled = handled;
			}

			public bool Handled { get; set; }
		}

		public partial class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e)
			{
				Handled = handled;
				Event = e;
			}

			public bool Handled { get; set; }

			public MotionEvent Event { get; }
		}

		public partial class LayoutChangeEventArgs : EventArgs
		{
			public LayoutChangeEventArgs(int left, int top, int right, int bottom)
			{
				Left = left;
				Top = top;
				Right = right;
				Bottom = bottom;
			}

			public int Left { get; }

			public int Top { get; }

			public int Right { get; }

			public int Bottom { get; }
		}

		public static partial class MeasureSpec
		{
			const int ModeMask = unchecked((int)0xC0000000);

			public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
			{
				return (size & ~ModeMask) | ((int)mode & ModeMask);
			}

			public static int GetSize(int measureSpec)
			{
				return measureSpec & ~ModeMask;
			}

			public static MeasureSpecMode GetMode(int measureSpec)
			{
				return (MeasureSpecMode)(measureSpec & ModeMask);
			}
		}
	}
}
