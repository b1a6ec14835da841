using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Bravodex.Model;

namespace Bravodex.Activities
{
    /// <summary>
    /// One row of the saved-measurements list. A tap selects or deselects the row; a long tap asks
    /// to edit its measurement.
    /// </summary>
    public class SMFItemHolder : RecyclerView.ViewHolder
    {
        public TextView tvValue;
        public TextView tvName;
        public TextView tvDateTime;
        public TextView tvMode;

        /// <summary>
        /// The measurement shown in the row, set when the row is bound.
        /// </summary>
        public SavedMeasurementFull dataItem;

        private SMFAdapter adapter;
        private Context context;
        private bool selected;

        public SMFItemHolder(View itemView, SMFAdapter adapter, Context context) : base(itemView)
        {
            this.adapter = adapter;
            this.context = context;

            tvValue = itemView.FindViewById<TextView>(Resource.Id.tvValue);
            tvName = itemView.FindViewById<TextView>(Resource.Id.tvName);
            tvDateTime = itemView.FindViewById<TextView>(Resource.Id.tvDateTime);
            tvMode = itemView.FindViewById<TextView>(Resource.Id.tvMode);

            itemView.Click += (sender, e) =>
            {
                SetSelected(!selected);
                adapter.ItemSelect(dataItem, selected);
            };
            itemView.LongClick += (sender, e) => adapter.ItemEdit(dataItem);
        }

        public void SetSelected(bool selected)
        {
            this.selected = selected;
            ItemView.SetBackgroundColor(selected ? new Color(context.GetColor(Resource.Color.BUTTON_SELECTED)) : Color.Transparent);
        }
    }
}
