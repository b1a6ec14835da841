/*
 * Displays one selectable measurement mode as a pill-shaped card with an icon, a title, sub text,
 * a cross-fading image and an optional overlay. Initialize inflates the card, styles the text and
 * sets up the image switcher, swallowing any failure. ClickModeItem runs the availability checks
 * in a fixed order. When they pass, it stores the mode in GlobalItems and opens either the
 * measuring activity or the tutorial, returning a status code. AllowPhone marks the modes that
 * work without a saved or connected device.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Java.Lang;
using Bravodex.Classes;
using SyraVel;
using System;
using static Android.Graphics.Paint;
using static Android.Media.MediaPlayer;

namespace Bravodex.Views
{
    public class ModeMenuItem : Android.Support.Constraints.ConstraintLayout, Android.Widget.ViewSwitcher.IViewFactory
    {
        Context _context;
        ImageView _iconView;
        ImageSwitcher _imageView;
        ImageView _bravodex;
        TextView _titleView;
        TextView _subTextView;

        /// <summary>
        /// Read by ClickModeItem and the instance AllowPhone, so it must be set before the card is
        /// clicked.
        /// </summary>
        public BravodexModes Mode { get; set; }
        /// <summary>
        /// When set, the mode is offered only if GlobalItems.TestBravodexFeature accepts this
        /// feature.
        /// </summary>
        public string SubscriptionFeature { get; set; } //optional - paid features like Left/Right

        public ModeMenuItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public ModeMenuItem(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        public string Title
        {
            get { return _titleView.Text; }
            set { _titleView.Text = value; }
        }
        /// <summary>
        /// The TextView getter returns pixels while the setter takes sp, so a value read here and
        /// written back can change size on dense screens; SubTextSize behaves the same way.
        /// </summary>
        public float TitleSize
        {
            get { return _titleView.TextSize; }
            set { _titleView.TextSize = value; }
        }

        public string SubText
        {
            get { return _subTextView.Text; }
            set { _subTextView.Text = value; }
        }
        public float SubTextSize
        {
            get { return _subTextView.TextSize; }
            set { _subTextView.TextSize = value; }
        }

        public void SetBravodexIconHidden(bool hidden = true)
        {
            // Invisible keeps the icon's space, so the rest of the card does not move.
            _bravodex.Visibility = hidden ? ViewStates.Invisible : ViewStates.Visible;
        }

        /// <summary>
        /// Takes a drawable resource id; it is write-only.
        /// </summary>
        public int Icon
        {
            set
            {
                _iconView.SetImageDrawable(Context.GetDrawable(value));
            }
        }

        /// <summary>
        /// Image2 takes a Drawable and Image takes a resource id. Both go through the
        /// ImageSwitcher, so each change fades over the 2-second animations set in Initialize.
        /// </summary>
        public Drawable Image2
        {
            set
            {
                _imageView.SetImageDrawable(value);
            }
        }

        public int Image
        {
            set
            {
                _imageView.SetImageResource(value);
            }
        }

        private void Initialize(Context context)
        {
            this._context = context;

            try
            {
                //requires ClipToOutline = true
                SetBackgroundResource(Resource.Drawable.button_pill_bg);

                ClipToOutline = true;

                Inflate(context, Resource.Layout.view_measuremodeitem, this);
                _iconView = FindViewById<ImageView>(Resource.Id.modeImage);
                _bravodex = FindViewById<ImageView>(Resource.Id.modeBravodex);

                _imageView = FindViewById<ImageSwitcher>(Resource.Id.logoAnimation);

                _titleView = FindViewById<TextView>(Resource.Id.textViewModeMenuItemTitle);
                _subTextView = FindViewById<TextView>(Resource.Id.textViewModeMenuItemText);

                // The fixed sizes are in sp. The autosize calls then let the text range from 12 to
                // 24 sp (and 10 to 18 for the sub text) in 1 sp steps, where unit 2 means sp.
                _titleView.TextSize = 22;
                _titleView.SetTypeface(GlobalItems.tfAvenirBlack, Android.Graphics.TypefaceStyle.Normal);
                _titleView.SetTextColor(new Color(Android.Support.V4.Content.ContextCompat.GetColor(context, Resource.Color.colorTextOffWhite)));
                Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(_titleView, 12, 24, 1, 2);

                _subTextView.TextSize = 16;
                _subTextView.SetTypeface(GlobalItems.tfAvenirMedium, Android.Graphics.TypefaceStyle.Normal);
                _subTextView.SetTextColor(Android.Graphics.Color.White);
                Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(_subTextView, 10, 18, 1, 2);

                _iconView.ClipToOutline = true; //Circle

                // The factory must be set before any image is assigned, because the switcher
                // creates its child views through MakeView.
                _imageView.SetFactory(this);
                Animation inspeed = AnimationUtils.LoadAnimation(_context, Android.Resource.Animation.FadeIn);
                inspeed.Duration = 2000;
                inspeed.Interpolator = new AccelerateInterpolator();
                Animation outspeed = AnimationUtils.LoadAnimation(_context, Android.Resource.Animation.FadeOut);
                outspeed.Duration = 2000;
                outspeed.Interpolator = new AccelerateInterpolator();
                _imageView.InAnimation = inspeed;
                _imageView.OutAnimation = outspeed;
            }
            catch (System.Exception ex)
            {

            }
        }

        public void EnableOverlay()
        {
            // The overlay view and its label are always shown or hidden together.
            FindViewById<View>(Resource.Id.modeClickOverlay).Visibility = ViewStates.Visible;
            FindViewById<TextView>(Resource.Id.textViewMAINMENUTOP1).Visibility = ViewStates.Visible;
        }

        public void DisableOverlay()
        {
            FindViewById<View>(Resource.Id.modeClickOverlay).Visibility = ViewStates.Invisible;
            FindViewById<TextView>(Resource.Id.textViewMAINMENUTOP1).Visibility = ViewStates.Invisible;
        }

        public void SetLongTextItem()
        {
            // Gone, unlike Invisible, removes the switcher from the layout. The sub text is then
            // top-left aligned with 1.1× line spacing.
            _imageView.Visibility = ViewStates.Gone;
            _subTextView.Gravity = GravityFlags.Top | GravityFlags.Left;
            _subTextView.SetLineSpacing(0f, 1.1f);
        }

        public void AdjustTitleFontSize()
        {
            // The measured size is in dp while the padding subtracted next is in pixels. Nothing
            // changes until the view has a positive size after padding. From 24, the size drops by
            // one until the text bounds fit; for example, if the text is too wide at 24 but fits
            // at 21, the title is set to 21.
            int viewWidth = UtilityClass.ConvertPixelsToDp(_titleView.Width, Resources.DisplayMetrics);
            int viewHeight = UtilityClass.ConvertPixelsToDp(_titleView.Height, Resources.DisplayMetrics);

            viewWidth -= _titleView.PaddingLeft;
            viewWidth -= _titleView.PaddingRight;

            viewHeight -= _titleView.PaddingTop;
            viewHeight -= _titleView.PaddingBottom;

            TextPaint textpint = new TextPaint();
            float textsize = 24;
            Rect rect = new Rect();
            bool cont = true;

            textpint.SetTypeface(_titleView.Typeface);
            string text = _titleView.Text;
            int textsize1 = text.Length;
            if (viewWidth > 0 && viewHeight > 0)
            {
                while (cont)
                {
                    textpint.TextSize = textsize;
                    textpint.GetTextBounds(text, 0, textsize1, rect);

                    if (rect.Height() > viewHeight || rect.Width() > viewWidth)
                    {
                        textsize--;
                    }
                    else
                        cont = false;
                }


                _titleView.TextSize = textsize;
            }
        }

        public View MakeView()
        {
            // Each of the switcher's child views fills it and fits the image centred.
            ImageView imageView = new ImageView(_context);
            imageView.SetScaleType(ImageView.ScaleType.FitCenter);
            imageView.LayoutParameters = new ImageSwitcher.LayoutParams(ImageSwitcher.LayoutParams.MatchParent, ImageSwitcher.LayoutParams.MatchParent);
            return imageView;
        }

        //1 = ok, 2 = tut, -2 = not bravodex, -3 = demo mode only, -4 = mode not available by subscription
        public int ClickModeItem(bool tutMenu = false)
        {
            int result = 0;

            // The checks run in order, and the first that fails sets the code. A mode that needs
            // no device skips the saved-device and connection checks but is still subject to the
            // subscription check. A device mode with nothing saved returns -2 even if its feature
            // is also unpaid.
            bool ap = AllowPhone(Mode);
            if (! ap && GlobalItems.Bravodexs.Count == 0)//Device Is Not Saved
            {
                result = -2;
            }
            else if (!string.IsNullOrEmpty(SubscriptionFeature) && ! GlobalItems.TestBravodexFeature(SubscriptionFeature))
            {
                result = -4;
            }
            else if (! ap && ! GlobalItems.S.FlagUseBLE)//Device Is Not Connected
            {
                result = -3;
            }
            else
            {
                // Measurements are cleared only when switching to a different mode, so reopening
                // the same mode keeps them.
                if (GlobalItems.BravodexMode != Mode)
                {
                    GlobalItems.ClearMeasurements();
                }

                GlobalItems.BravodexMode = Mode;
                GlobalItems.AllowPhone = ap;

                // A completed tutorial leads straight to the activity unless tutMenu is set;
                // tutMenu always opens the tutorial and passes false as its third argument.
                if (GlobalItems.S.TutorialsCompleted.Contains(Mode) && !tutMenu)
                {
                    //analyse
                    if (Mode == BravodexModes.inclineTwo || Mode == BravodexModes.inclineFour || Mode == BravodexModes.measureContour)
                    {
                        _context.StartActivity(typeof(Activities.ActivityDrawMeasurement));
                    }
                    else
                    {
                        _context.StartActivity(typeof(Activities.UniversalBravodexActivity));
                    }
                    result = 1;
                }
                else
                {
                    UtilityClass.StartTutorial(_context, Mode, !tutMenu);
                    result = 2;
                }
            }

            return result;
        }

        public bool AllowPhone()
        {
            return AllowPhone(Mode);
        }

        public static bool AllowPhone(BravodexModes mode)
        {
            // These five modes pass ClickModeItem's saved-device and connection checks without a
            // device.
            return (mode == BravodexModes.linear || mode == BravodexModes.length || mode == BravodexModes.doubleRight || mode == BravodexModes.doubleLeft || mode == BravodexModes.trig);
        }
    }
}
