// Stand-in of Android.Support.V7.Widget.RecyclerView (Xamarin.Android.Support.v7.RecyclerView): a list
// whose rows an adapter makes and binds. Here every row is made at once, whenever the adapter reports
// a change, so the host shows and taps them like other views.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
	public partial class RecyclerView : ViewGroup
	{
		Adapter adapter;

		public RecyclerView(Context context) : base(context)
		{
		}

		public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public void SetAdapter(Adapter adapter)
		{
			if (this.adapter != null)
				this.adapter.Recycler = null;
			this.adapter = adapter;
			if (adapter != null)
				adapter.Recycler = this;
			Rebind();
		}

		public void SetLayoutManager(LayoutManager layout)
		{
		}

		public void AddItemDecoration(ItemDecoration decor)
		{
		}

		internal void Rebind()
		{
			RemoveAllViews();
			if (adapter == null)
				return;
			for (int position = 0; position < adapter.ItemCount; position++)
			{
				ViewHolder holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(position));
				holder.LayoutPosition = position;
				adapter.OnBindViewHolder(holder, position);
				AddView(holder.ItemView);
			}
		}

		public abstract partial class Adapter : Java.Lang.Object
		{
			internal RecyclerView Recycler;

			public abstract int ItemCount { get; }

			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

			public abstract void OnBindViewHolder(ViewHolder holder, int position);

			public virtual int GetItemViewType(int position)
			{
				return 0;
			}

			public void NotifyDataSetChanged()
			{
				Recycler?.Rebind();
			}

			/// <summary>
			/// Any change rebuilds every row with new holders here, so holders kept from before no
			/// longer show.
			/// </summary>
			public void NotifyItemChanged(int position)
			{
				Recycler?.Rebind();
			}

			public void NotifyItemInserted(int position)
			{
				Recycler?.Rebind();
			}

			public void NotifyItemRangeRemoved(int positionStart, int itemCount)
			{
				Recycler?.Rebind();
			}
		}

		public abstract partial class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder(View itemView)
			{
				ItemView = itemView;
			}

			public View ItemView { get; }

			public int LayoutPosition { get; internal set; } = -1;
		}

		public abstract partial class LayoutManager : Java.Lang.Object
		{
		}

		public abstract partial class ItemDecoration : Java.Lang.Object
		{
		}
	}
}
