using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Bravodex.Views
{
    /// <summary>
    /// Settings row with a label and an image that shows a state (for example calibrated or not).
    /// </summary>
    public class SettingsImageView : LinearLayout
    {
        TextView _text;
        ImageView _image;
        int _imageId;

        public SettingsImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _text = new TextView(context) { Id = Resource.Id.settingsimage_textview };
            _image = new ImageView(context) { Id = Resource.Id.settingsimage_image };
            AddView(_text);
            AddView(_image);
        }

        public string Text
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public float TextSize
        {
            get { return _text.TextSize; }
            set { _text.TextSize = value; }
        }

        /// <summary>
        /// The image's drawable id.
        /// </summary>
        public int Image
        {
            get { return _imageId; }
            set
            {
                _imageId = value;
                _image.SetImageResource(value);
            }
        }

        /// <summary>
        /// Flashes the row to show that the tap was taken.
        /// </summary>
        public void TriggerFlash()
        {
            var anim = ObjectAnimator.OfObject(this, "backgroundColor", new ArgbEvaluator(), new Java.Lang.Object[] { Context.GetColor(Resource.Color.colorGaugeBright), Color.Transparent.ToArgb() });
            anim.SetDuration(300);
            anim.Start();
        }
    }
}
