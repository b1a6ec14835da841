/*
 * Shows a banner with an animated GIF logo between two image buttons and re-raises button taps as
 * its own events. Initialize inflates the layout, loads the GIF bytes from
 * GlobalItems.logoAnimation, registers the view as the GIF's frame listener and wires the clicks.
 * OnMeasure sets the banner height to 14% of its width and places the children in it. RunAnimation
 * and PauseAnimation use the animating flag to avoid redundant starts and stops. OnFrameAvailable
 * stops playback after 66 frames and clears that flag, so a later RunAnimation(false) can start
 * the GIF again.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using Felipecsl.GifImageViewLibrary;

namespace Bravodex.Views
{
    public class LogoBannerView : RelativeLayout, GifImageView.IOnFrameAvailableListener
    {
        public ImageButton buttonLeft;
        public ImageButton buttonRight;
        private GifImageView gifImageView;
        /// <summary>
        /// Frames delivered since the last automatic stop; OnFrameAvailable resets it to 0 when it
        /// reaches 66.
        /// </summary>
        private int gifImageViewFrameCtr;
        /// <summary>
        /// True between a StartAnimation issued here and the next stop made through PauseAnimation,
        /// RunAnimation or the 66-frame limit; a tap on the GIF does not change it.
        /// </summary>
        private bool animating;

        public LogoBannerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public LogoBannerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        public event EventHandler<EventArgs> LogoBannerButtonLeft;
        public event EventHandler<EventArgs> LogoBannerButtonRight;

        /// <summary>
        /// With restart true the GIF is stopped and started from scratch. With restart false it
        /// starts only if the flag says it is not already running, so repeated calls do not restart
        /// a playing logo.
        /// </summary>
        public void RunAnimation(bool restart = true)
        {
            if (restart)
            {
                gifImageView.StopAnimation();
                animating = false;
            }
            if (!animating)
            {
                gifImageView.StartAnimation();
                animating = true;
            }
        }

        public void PauseAnimation()
        {
            // If StopAnimation throws, the flag stays true and the exception is passed to
            // analytics rather than thrown to the caller.
            if (animating)
            {
                try
                {
                    gifImageView.StopAnimation();
                    animating = false;
                }
                catch (Exception ex)
                {
                    Classes.BravodexAnalytics.HandleException("LogoBannerView", "PauseAnimation", ex);
                }
            }
        }

        /// <summary>
        /// Called with no argument, it returns the left button.
        /// </summary>
        public View GetButtonView(bool leftButton = true)
        {
            if (leftButton)
                return buttonLeft;
            else
                return buttonRight;
        }

        public void ClearButtonLeft()
        {
            // Invisible, unlike Gone, keeps the button's space, so the logo does not shift when a
            // button is hidden.
            buttonLeft.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// The three SetButtonLeft methods differ only in the text and icon resources; each also
        /// makes the button visible again after ClearButtonLeft.
        /// </summary>
        public void SetButtonleftBack()
        {
            buttonLeft.ContentDescription = Context.GetString(Resource.String.desc_featurestest_back);
            buttonLeft.SetImageDrawable(Context.GetDrawable(Resource.Drawable.top_back));
            buttonLeft.Visibility = ViewStates.Visible;
        }

        public void SetButtonLeftCancel()
        {
            buttonLeft.ContentDescription = Context.GetString(Resource.String.desc_featurestest_cancel);
            buttonLeft.SetImageDrawable(Context.GetDrawable(Resource.Drawable.top_cancel));
            buttonLeft.Visibility = ViewStates.Visible;
        }

        public void SetButtonLeftHelp()
        {
            buttonLeft.ContentDescription = Context.GetString(Resource.String.desc_featurestest_help);
            buttonLeft.SetImageDrawable(Context.GetDrawable(Resource.Drawable.top_help));
            buttonLeft.Visibility = ViewStates.Visible;
        }

        public void ClearButtonRight()
        {
            buttonRight.Visibility = ViewStates.Invisible;
        }

        public void SetButtonRightSettings()
        {
            buttonRight.ContentDescription = Context.GetString(Resource.String.desc_user_settings);
            buttonRight.SetImageDrawable(Context.GetDrawable(Resource.Drawable.top_profile));
            buttonRight.Visibility = ViewStates.Visible;
        }

        private void Initialize(Context context)
        {
            // Inflating into this view must come first, because the FindViewById calls below
            // search the inflated children.
            Inflate(context, Resource.Layout.view_logobanner, this);
            gifImageView = FindViewById<GifImageView>(Resource.Id.gifImageView);
            buttonLeft = FindViewById<ImageButton>(Resource.Id.buttonLeft);
            buttonRight = FindViewById<ImageButton>(Resource.Id.buttonRight);

            // The listener is attached before the bytes are set, so frame counting starts at 0
            // with the first frame.
            gifImageView.OnFrameAvailableListener = this;
            gifImageViewFrameCtr = 0;
            try
            {
                // Any failure to load the logo bytes is swallowed, so construction still finishes.
                gifImageView.SetBytes(Classes.GlobalItems.logoAnimation);
            }
            catch (Exception ex)
            {

            }

            // A tap restarts the GIF directly without touching animating or the frame counter.
            gifImageView.Click += delegate
            {
                gifImageView.StopAnimation();
                gifImageView.StartAnimation();
            };

            buttonLeft.Click += delegate (object sender, EventArgs e)
            {
                // The banner itself, not the button, is passed as the sender.
                LogoBannerButtonLeft?.Invoke(this, e);
            };

            buttonRight.Click += delegate (object sender, EventArgs e)
            {
                LogoBannerButtonRight?.Invoke(this, e);
            };
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int width = MeasureSpec.GetSize(widthMeasureSpec);

            // For example, a width of 1000 px gives an exact height of 140 px, whatever the parent
            // asked for.
            int height = (int)Math.Round(width * 0.14);

            heightMeasureSpec = MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly);

            // This vertical margin centres a button of ButtonSize dp in the 0.14 band. At density
            // 2 with ButtonSize 40: (140 - 80)/2 = 30.
            int topBottomMargin = (int)Math.Round(((width * 0.14) - (Resources.DisplayMetrics.Density * Classes.GlobalItems.ButtonSize)) / 2f);

            // The horizontal inset: the left margin of the left button and the right margin of the
            // right button.
            int rightLeftMargin = (int)(Math.Round(width * 0.08));

            // Margins are written on every measure pass, before base.OnMeasure, so the children
            // are laid out with values for the current width.
            buttonLeft.LayoutParameters.JavaCast<RelativeLayout.LayoutParams>().SetMargins(rightLeftMargin, topBottomMargin, 0, topBottomMargin);

            buttonRight.LayoutParameters.JavaCast<RelativeLayout.LayoutParams>().SetMargins(0, topBottomMargin, rightLeftMargin, topBottomMargin);

            // The GIF is three banner heights wide, for example 420 px in a 140 px banner.
            gifImageView.LayoutParameters.JavaCast<RelativeLayout.LayoutParams>().Width = height * 3;

            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        public Android.Graphics.Bitmap OnFrameAvailable(Android.Graphics.Bitmap bitmap)
        {
            try
            {
                // Called once for each decoded frame. At the 66th frame it stops playback, resets
                // the counter, forces a garbage collection and clears animating. The bitmap is
                // returned unchanged.
                gifImageViewFrameCtr++;
                if (gifImageViewFrameCtr >= 66)
                {
                    gifImageView.StopAnimation();
                    gifImageViewFrameCtr = 0;
                    GC.Collect();
                    animating = false;
                }
            }
            catch (Exception ex)
            {

            }

            return bitmap;
        }
    }
}
