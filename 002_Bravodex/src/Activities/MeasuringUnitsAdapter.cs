using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Bravodex.Classes;


namespace Bravodex.Activities
{
    /// <summary>
    /// A class representing a single measuring units entry.
    /// </summary>
    class MeasuringUnitItemViewHolder : RecyclerView.ViewHolder
    {
        // A TextView that contains the title of this holder
        public TextView ItemText { get; private set; }
        // An image view that contains the tick graphic for the currently selected unit
        public ImageView Tick { get; private set; }
        // An image view that controls the visibility of the warning triangle
        public ImageView Warn { get; private set; }
        // A constructor that finds the relevant subviews and handles clicking
        public MeasuringUnitItemViewHolder(View itemView, Context context, Action<int> listener) : base(itemView)
        {
            this.context = context;
            m_view = itemView;
            ItemText = itemView.FindViewById<TextView>(Resource.Id.TV_MenuItem);
            Tick = itemView.FindViewById<ImageView>(Resource.Id.IV_Tick);
            Warn = itemView.FindViewById<ImageView>(Resource.Id.IV_Warn);
            // Set up fonts and font formatting here
            ItemText.TextSize = 18;
            ItemText.SetTypeface(GlobalItems.tfAvenirMedium, Android.Graphics.TypefaceStyle.Normal);
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(ItemText, 12, 20, 1, 2);

            // LayoutPosition is read when the click happens, not captured at bind time, so a
            // recycled holder reports its current row.
            itemView.Click += (sender, e) => listener(this.LayoutPosition);
        }

        Context context;
        View m_view;

        // Shows the tick to indicate that this is currently the selected unit
        public void SetSelected(bool selected = true)
        {
            if (selected)
            {
                Tick.Visibility = ViewStates.Visible;
            }
            else
            {
                // Invisible rather than Gone keeps room for the tick, so row text stays aligned
                // whether or not it is selected.
                Tick.Visibility = ViewStates.Invisible;
            }
        }
        // Sets the visibility of the warning triangle
        public void SetWarning(bool warn = true)
        {
            if (warn)
            {
                Warn.Visibility = ViewStates.Visible;
            }
            else
            {
                // Invisible rather than Gone for the same reason: the row layout does not shift
                // when the warning is hidden.
                Warn.Visibility = ViewStates.Invisible;
            }
        }
    }




    // The Adapter manages setting which entries are visible and in which order
    class MeasuringUnitsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Passed to each view holder as its context.
        /// </summary>
        public Activity activity;
        // Simple list of all the units appropriate for this view
        public List<Unit> options;
        // Integer corresponding to the GlobalItems output for the last selected unit
        public int selected;
        // A boolean that keeps track of whether this device is capable of displaying high precision results (False = all High Precision units will be ignored)
        public bool allowHP;

        // Item click logic
        public event EventHandler<int> ItemClick;

        // Initialises the adapter with global items from the last time that it was on screen.
        public MeasuringUnitsAdapter( Activity activity, bool allowHP, List<Unit> options, int selected)
        {
            this.allowHP = allowHP;
            this.options = options;
            this.activity = activity;
            this.selected = selected;
        }

        // Changes the options to display and triggers a redraw
        public void ChangeOptions(List<Unit> options)
        {
            // The selection is not reset here. Callers follow up with ChangeSelected for the new
            // group.
            this.options = options;
            NotifyDataSetChanged();
        }
        // Changes which option is marked as "currently selected", only causes two rows to be updated.
        public void ChangeSelected(int newSelected)
        {
            if (newSelected != selected)
            {
                int prevSelect = selected;
                selected = newSelected;
                NotifyItemChanged(options.FindIndex(opt => (opt.Id == prevSelect)));
                NotifyItemChanged(options.FindIndex(opt => (opt.Id == newSelected)));
            }
        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Return an instance of the MeasuringUnitItemViewHolder, passing in a newly inflated view filled with the menu_item layout.
            int layoutId = Resource.Layout.menu_item;
            return new MeasuringUnitItemViewHolder(LayoutInflater.From(parent.Context).Inflate(layoutId, parent, false), activity, OnClick);
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder vh, int position)
        {
            Unit option = options[position];
            // Replace the contents of the view with the information from this option entry.
            MeasuringUnitItemViewHolder vhTyped = vh as MeasuringUnitItemViewHolder;
            vhTyped.ItemText.Text = option.UserList;
            vhTyped.SetSelected(option.Id == selected);
            // High-precision units stay listed when they are not allowed. They only get a warning
            // triangle, and the activity refuses the pick.
            if (!allowHP && option.IsHighPrecision)
            {
                vhTyped.SetWarning(true);
            }
            else
            {
                vhTyped.SetWarning(false);
            }
        }
        public override int ItemCount
        {
            get { return options.Count; }
        }

        /// <summary>
        /// The event may have no subscribers, so it is checked for null before it is raised.
        /// </summary>
        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }
    }

}
