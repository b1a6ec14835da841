using Android.Content;
using Android.Util;
using Android.Widget;

namespace Bravodex.Views
{
    /// <summary>
    /// Settings row with a label and an on/off switch.
    /// </summary>
    public class SettingsOnOffView : LinearLayout
    {
        TextView _text;
        Switch _switch;

        public SettingsOnOffView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _text = new TextView(context) { Id = Resource.Id.settingsonoff_textview };
            _switch = new Switch(context) { Id = Resource.Id.settingsonoff_switch };
            AddView(_text);
            AddView(_switch);
        }

        public string Text
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public float TextSize
        {
            // Reads pixels but sets sp; copying one row's size to another this way grows the text
            // when the density is above 1.
            get { return _text.TextSize; }
            set { _text.TextSize = value; }
        }

        public bool Checked
        {
            // The switch holds the only copy of the state; nothing here listens for its changes.
            get { return _switch.Checked; }
            set { _switch.Checked = value; }
        }
    }
}
