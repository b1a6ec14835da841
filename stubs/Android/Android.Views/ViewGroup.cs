// Stand-in of Android.Views.ViewGroup (Mono.Android binding): a view that holds other views.
// FindViewById searches its children depth first.
using System.Collections.Generic;
using Android.Content;
using Android.Util;

namespace Android.Views
{
	public partial class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public int ChildCount
		{
			get { return children.Count; }
		}

		public View GetChildAt(int index)
		{
			return index >= 0 && index < children.Count ? children[index] : null;
		}

		public void AddView(View child)
		{
			// A child that already has a parent is moved here; Android throws instead and wants
			// RemoveView on the old parent first.
			child.ParentGroup?.RemoveView(child);
			children.Add(child);
			child.ParentGroup = this;
			if (child.LayoutParameters == null)
				child.LayoutParameters = GenerateLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
			OnChildAdded(child);
		}

		public void RemoveView(View child)
		{
			if (children.Remove(child))
				child.ParentGroup = null;
		}

		public void RemoveAllViews()
		{
			foreach (View child in children)
				child.ParentGroup = null;
			children.Clear();
		}

		internal virtual void OnChildAdded(View child)
		{
		}

		// The layout parameters of this kind of group, as Android makes them for a child of it.
		internal virtual LayoutParams GenerateLayoutParams(int width, int height)
		{
			return new MarginLayoutParams(width, height);
		}

		internal override View FindViewTraversal(int id)
		{
			if (Id == id)
				return this;
			foreach (View child in children)
			{
				View found = child.FindViewTraversal(id);
				if (found != null)
					return found;
			}
			return null;
		}

		public partial class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }

			public int Height { get; set; }
		}

		public partial class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height)
			{
			}

			public MarginLayoutParams(MarginLayoutParams source) : base(source.Width, source.Height)
			{
				SetMargins(source.LeftMargin, source.TopMargin, source.RightMargin, source.BottomMargin);
			}

			public int LeftMargin { get; set; }

			public int TopMargin { get; set; }

			public int RightMargin { get; set; }

			public int BottomMargin { get; set; }

			public void SetMargins(int left, int top, int right, int bottom)
			{
				LeftMargin = left;
				TopMargin = top;
				RightMargin = right;
				BottomMargin = bottom;
			}
		}
	}
}
