using System;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Bravodex.Classes;

namespace Bravodex.Views
{
    /// <summary>
    /// Overlay that walks the user through a screen one target at a time: it dims the screen and
    /// shows the step's text with Back, Next and Got it buttons. The owner reacts to OnBack, OnNext
    /// and OnGotIt, and hears OnDoneFading when FadeAway has faded the overlay out.
    /// </summary>
    public class GuideView : RelativeLayout, Animator.IAnimatorListener
    {
        public enum BelowAboveEnum
        {
            BAE_ABOVE,
            BAE_BELOW
        }

        public event EventHandler OnGotIt;
        public event EventHandler OnBack;
        public event EventHandler OnNext;
        public event EventHandler OnDoneFading;

        Context _context;
        LinearLayout _panel;
        TextView _text;
        Button _buttonBack;
        Button _buttonNext;
        Button _buttonGotIt;
        View _forcedTarget;

        public GuideView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public GuideView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            _context = context;
            // Hidden until the owner starts a guide.
            Visibility = ViewStates.Invisible;
            SetBackgroundColor(new Color(0, 0, 0, 200));

            _text = new TextView(context) { Id = Resource.Id.tvCMainText };
            _text.SetTextColor(Color.White);
            _text.TextSize = 18;

            _buttonBack = new Button(context) { Id = Resource.Id.bCBack, Text = context.GetString(Resource.String.Generic_Back) };
            _buttonNext = new Button(context) { Id = Resource.Id.bCNext, Text = context.GetString(Resource.String.Next) };
            _buttonGotIt = new Button(context) { Id = Resource.Id.bCGotIt, Text = context.GetString(Resource.String.GotIt) };
            _buttonBack.Click += (s, e) => OnBack?.Invoke(this, EventArgs.Empty);
            _buttonNext.Click += (s, e) => OnNext?.Invoke(this, EventArgs.Empty);
            _buttonGotIt.Click += (s, e) => OnGotIt?.Invoke(this, EventArgs.Empty);

            LinearLayout buttons = new LinearLayout(context);
            buttons.AddView(_buttonBack);
            buttons.AddView(_buttonNext);
            buttons.AddView(_buttonGotIt);

            _panel = new LinearLayout(context);
            _panel.AddView(_text);
            _panel.AddView(buttons);
            AddView(_panel);
        }

        /// <summary>
        /// Shows the step for target with its text. A forced tap hides the buttons, so the user must
        /// tap the target itself (the tap reaches it), and that tap moves the guide on. textPadding
        /// (dp) spaces the text from the target, on the side belowAbove gives.
        /// </summary>
        public void SetTarget(View target, string text, int xPerc, int yPerc, float scale, bool tapThrough, bool forceTap, int textPadding = 0, int belowAbove = (int)BelowAboveEnum.BAE_BELOW)
        {
            ReleaseForcedTarget();
            Alpha = 1f;

            int padding = UtilityClass.ConvertDpToPixels(textPadding, _context.Resources.DisplayMetrics.Density);
            if (belowAbove == (int)BelowAboveEnum.BAE_ABOVE)
                _panel.SetPadding(0, 0, 0, padding);
            else
                _panel.SetPadding(0, padding, 0, 0);
            _text.Text = text;

            ViewStates buttonState = forceTap ? ViewStates.Gone : ViewStates.Visible;
            _buttonBack.Visibility = buttonState;
            _buttonNext.Visibility = buttonState;
            _buttonGotIt.Visibility = buttonState;
            if (forceTap && target != null)
            {
                _forcedTarget = target;
                _forcedTarget.Click += ForcedTarget_Click;
            }
        }

        /// <summary>
        /// Fades the overlay out over 500 ms; OnDoneFading follows.
        /// </summary>
        public void FadeAway()
        {
            ReleaseForcedTarget();
            Animate().SetDuration(500).SetListener(this).Alpha(0f);
        }

        private void ForcedTarget_Click(object sender, EventArgs e)
        {
            ReleaseForcedTarget();
            OnNext?.Invoke(this, EventArgs.Empty);
        }

        private void ReleaseForcedTarget()
        {
            if (_forcedTarget != null)
            {
                _forcedTarget.Click -= ForcedTarget_Click;
                _forcedTarget = null;
            }
        }

        public void OnAnimationEnd(Animator animation)
        {
            OnDoneFading?.Invoke(this, EventArgs.Empty);
        }

        public void OnAnimationCancel(Animator animation)
        {
        }

        public void OnAnimationRepeat(Animator animation)
        {
        }

        public void OnAnimationStart(Animator animation)
        {
        }
    }
}
