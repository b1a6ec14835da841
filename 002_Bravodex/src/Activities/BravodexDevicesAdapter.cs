/*
 * Fills the pairing RecyclerView with the scanned Bravodex devices, one row per entry of a list
 * shared with the caller. The adapter does not copy that list, so the caller must send the
 * matching notify calls after each change. Each row shows the device name and a signal icon of 0
 * to 4 bars. A tap goes from the holder's listener to the adapter's OnClick and out through
 * ItemClick with the row position.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Graphics.Drawable;
using Bravodex.Classes;
using Android.Graphics.Drawables;

namespace Bravodex.Activities
{
    /// <summary>
    /// The holder caches the name and signal views and sets font, colour and auto-size once, when
    /// it is created. It then forwards taps.
    /// </summary>
    class BravodexDeviceViewHolder : RecyclerView.ViewHolder
    {
        public TextView DeviceName { get; private set; }
        public ImageView SignalIcon { get; private set; }

        Context context;
        int height;

        public BravodexDeviceViewHolder(View itemView, int height, Context context, System.Action<int> listener)
            : base(itemView)
        {
            this.context = context;
            this.height = height;
            this.DeviceName = itemView.FindViewById<TextView>(Resource.Id.tv_DeviceName);
            this.SignalIcon = itemView.FindViewById<ImageView>(Resource.Id.iv_SignalImage);

            // The largest auto text size is 24, or 20 on screens under 640 dp high. The smallest
            // is 12.
            int newtextsize = 24;
            if(GlobalItems.HeightDP < 640)
            {
                newtextsize = 20;
            }

            DeviceName.TextSize = 18;
            DeviceName.SetTypeface(GlobalItems.tfAvenirMedium, TypefaceStyle.Normal);
            DeviceName.SetTextColor(new Color(ContextCompat.GetColor(context, Resource.Color.bravodex_cyan)));
            // The unit argument 2 is TypedValue's sp unit.
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(DeviceName, 12, newtextsize, 1, 2);

            // LayoutPosition is read at tap time, so a reused holder reports the row it currently
            // shows.
            itemView.Click += (sender, e) => listener(this.LayoutPosition);
        }
    }

    class BravodexDeviceAdapter : RecyclerView.Adapter
    {
        public Activity activity;
        public List<BravodexDeviceInfo> devices;
        public int itemHeight;

        public event System.EventHandler<int> ItemClick;

        public BravodexDeviceAdapter(Activity activity, List<BravodexDeviceInfo> devices)
        {
            this.devices = devices;
            this.activity = activity;

            // Half of GlobalItems.WidthDP, converted with the display density, is passed to every
            // holder created.
            this.itemHeight = UtilityClass.ConvertDpToPixels(GlobalItems.WidthDP*0.50f, activity.Resources.DisplayMetrics.Density);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int layout = Resource.Layout.ListElementPairBravodex;
            return new BravodexDeviceViewHolder(LayoutInflater.From(parent.Context).Inflate(layout, parent, false), itemHeight, activity, OnClick);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder vh, int position)
        {
            BravodexDeviceInfo mdi = devices[position];

            BravodexDeviceViewHolder holder = vh as BravodexDeviceViewHolder;

            holder.DeviceName.Text = mdi.DeviceName;

            // Levels 0 to 4 map to the bar images. Any other value leaves the image unchanged, so
            // a recycled holder keeps the previous row's bars.
            switch (mdi.SignalLevel)
            {
                case 0:
                    holder.SignalIcon.SetImageResource(Resource.Drawable.ts_zero_lines);
                    break;
                case 1:
                    holder.SignalIcon.SetImageResource(Resource.Drawable.ts_one_line);
                    break;
                case 2:
                    holder.SignalIcon.SetImageResource(Resource.Drawable.ts_two_lines);
                    break;
                case 3:
                    holder.SignalIcon.SetImageResource(Resource.Drawable.ts_three_lines);
                    break;
                case 4:
                    holder.SignalIcon.SetImageResource(Resource.Drawable.ts_four_lines);
                    break;
                default:
                    break;
            }
        }
        public override int ItemCount
        {
            get { return devices.Count; }
        }

        /// <summary>
        /// Raises ItemClick with the position. With no subscribers the tap is ignored.
        /// </summary>
        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }
    }
}
