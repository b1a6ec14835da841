using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Bravodex.Views
{
    /// <summary>
    /// Settings row with a label, a line below it that shows the current choice, and a right arrow.
    /// </summary>
    public class SettingsWithSubView : LinearLayout
    {
        TextView _mainText;
        TextView _subText;

        public SettingsWithSubView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _mainText = new TextView(context) { Id = Resource.Id.settingswithsub_maintextview };
            _subText = new TextView(context) { Id = Resource.Id.settingswithsub_subtextview };
            AddView(_mainText);
            AddView(_subText);
            // The arrow is kept in no field, so unlike SettingsButton its size cannot be set from
            // code.
            AddView(new TextView(context) { Id = Resource.Id.submenuarrow, Text = ">" });
        }

        public string MainText
        {
            get { return _mainText.Text; }
            set { _mainText.Text = value; }
        }

        public float MainTextSize
        {
            // Sizes are read back in pixels but set in sp.
            get { return _mainText.TextSize; }
            set { _mainText.TextSize = value; }
        }

        public string SubText
        {
            get { return _subText.Text; }
            set { _subText.Text = value; }
        }

        public float SubTextSize
        {
            get { return _subText.TextSize; }
            set { _subText.TextSize = value; }
        }

        /// <summary>
        /// Flashes the row to show that the tap was taken.
        /// </summary>
        public void TriggerFlash()
        {
            // The flash is started at once and ends on a transparent background, unlike the
            // frame's flashes, which are handed back unstarted.
            var anim = ObjectAnimator.OfObject(this, "backgroundColor", new ArgbEvaluator(), new Java.Lang.Object[] { Context.GetColor(Resource.Color.colorGaugeBright), Color.Transparent.ToArgb() });
            anim.SetDuration(300);
            anim.Start();
        }
    }
}
