using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Bravodex.Views
{
    /// <summary>
    /// Settings row that opens another screen: its label and a right arrow.
    /// </summary>
    public class SettingsButton : LinearLayout
    {
        TextView _mainText;
        TextView _rightArrow;

        public SettingsButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _mainText = new TextView(context) { Id = Resource.Id.textSettingsButtonMain };
            _rightArrow = new TextView(context) { Id = Resource.Id.textRightArrow, Text = ">" };
            // The label is added first, so it sits left of the arrow in the default horizontal
            // orientation.
            AddView(_mainText);
            AddView(_rightArrow);
        }

        public string MainText
        {
            get { return _mainText.Text; }
            set { _mainText.Text = value; }
        }

        public float MainTextSize
        {
            // Reads pixels but sets sp: at a scaled density of 2, setting 18 and reading it back
            // gives 36.
            get { return _mainText.TextSize; }
            set { _mainText.TextSize = value; }
        }

        public float RightArrowTextSize
        {
            get { return _rightArrow.TextSize; }
            set { _rightArrow.TextSize = value; }
        }

        /// <summary>
        /// Flashes the row to show that the tap was taken.
        /// </summary>
        public void TriggerFlash()
        {
            // Runs from the bright gauge colour to transparent over 300 ms, started here; the row
            // ends with a transparent background, whatever it had before.
            var anim = ObjectAnimator.OfObject(this, "backgroundColor", new ArgbEvaluator(), new Java.Lang.Object[] { Context.GetColor(Resource.Color.colorGaugeBright), Color.Transparent.ToArgb() });
            anim.SetDuration(300);
            anim.Start();
        }
    }
}
