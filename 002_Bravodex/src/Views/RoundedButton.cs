using Android.Content;
using Android.Util;
using Android.Widget;

namespace Bravodex.Views
{
    /// <summary>
    /// Button whose background is clipped to its rounded outline while the screen is started.
    /// </summary>
    public class RoundedButton : Button
    {
        public RoundedButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RoundedButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public void OnStart()
        {
            ClipToOutline = true;
        }

        public void OnStop()
        {
            ClipToOutline = false;
        }
    }
}
