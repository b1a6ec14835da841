/*
 * Shows one measurement result as a row with a clear button, an info button and formatted text
 * over a rounded background drawn in OnDraw. Button taps raise ClickHandler with the cell's Index
 * and a type code. SetMeasurement fills the row or blanks it. OnStart builds the background paint
 * and the pixel offsets, OnStop disposes the paint, and both OnSizeChanged and the error path in
 * OnDraw rebuild them. FlashPhase1 and FlashPhase2 return animators that fade the background to a
 * bright colour and back, redrawing on each update.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using Bravodex.Model;
using Bravodex.Classes;

namespace Bravodex.Views
{
    public class ResultCellEventArgs : EventArgs
    {
        /// <summary>
        /// Copied from the cell's Index at the moment of the tap.
        /// </summary>
        public int Index { get; set; }
        public int Type { get; set; }//0 green clear, 1 blue info
    }

    public class ResultCellView : RelativeLayout, ValueAnimator.IAnimatorUpdateListener
    {
        Context _context;
        public ImageView _buttonClear;
        public ImageView _buttonInfo;
        public TextView _textResult;

        /// <summary>
        /// Set by the owner and read only when a button is tapped, so it must be current if the
        /// cell is reused for another row.
        /// </summary>
        public int Index { get; set; }

        RectF rectBack = new RectF();

        float width;
        float height;

        int radius;

        Paint paintBack;

        /// <summary>
        /// Shared by all cells; each OnStart rewrites them from its own context's density.
        /// </summary>
        static int sideOfs;
        static int topOfs;
        static int _1dp;

        public ResultCellView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public ResultCellView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            _context = context;

            Inflate(context, Resource.Layout.view_resultcell, this);
            SetBackgroundColor(Android.Graphics.Color.Transparent);

            _buttonClear = FindViewById<ImageButton>(Resource.Id.buttonClear);
            _buttonInfo = FindViewById<ImageButton>(Resource.Id.buttonInfo);
            _textResult = FindViewById<TextView>(Resource.Id.textResultTextView);

            float dpi = Resources.DisplayMetrics.Density;

            // Both buttons become ButtonSize dp squares, and the text gets the same height, so the
            // row height follows the button size.
            _buttonClear.LayoutParameters.JavaCast<RelativeLayout.LayoutParams>().Height = Classes.UtilityClass.ConvertDpToPixels(Classes.GlobalItems.ButtonSize, dpi);
            _buttonClear.LayoutParameters.JavaCast<RelativeLayout.LayoutParams>().Width = Classes.UtilityClass.ConvertDpToPixels(Classes.GlobalItems.ButtonSize, dpi);

            _buttonInfo.LayoutParameters.JavaCast<RelativeLayout.LayoutParams>().Height = Classes.UtilityClass.ConvertDpToPixels(Classes.GlobalItems.ButtonSize, dpi);
            _buttonInfo.LayoutParameters.JavaCast<RelativeLayout.LayoutParams>().Width = Classes.UtilityClass.ConvertDpToPixels(Classes.GlobalItems.ButtonSize, dpi);

            _textResult.LayoutParameters.JavaCast<RelativeLayout.LayoutParams>().Height = Classes.UtilityClass.ConvertDpToPixels(Classes.GlobalItems.ButtonSize, dpi);

            // The result text autosizes between 14 and 24 sp in 1 sp steps, where unit 2 means sp.
            Android.Support.V4.Widget.TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(_textResult, 14, 24, 1, 2);

            _buttonClear.Click += delegate (object s, EventArgs e)
            {
                ResultCellEventArgs args = new ResultCellEventArgs() { Index = this.Index, Type = 0 };
                ClickHandler?.Invoke(this, args);
            };
            _buttonInfo.Click += delegate (object s, EventArgs e)
            {
                ResultCellEventArgs args = new ResultCellEventArgs() { Index = this.Index, Type = 1 };
                ClickHandler?.Invoke(this, args);
            };

            // Runs here so the paint exists before the first draw.
            OnStart();
        }

        public float GetHeightNeededDP()
        {
            // Returns the clear button's height plus its vertical margins, in dp, plus 4. For
            // example, a 40 dp button with no margins gives 44.
            return Classes.UtilityClass.ConvertPixelsToDp((float)_buttonClear.LayoutParameters.JavaCast<RelativeLayout.LayoutParams>().Height +
                _buttonClear.LayoutParameters.JavaCast<RelativeLayout.LayoutParams>().TopMargin +
                _buttonClear.LayoutParameters.JavaCast<RelativeLayout.LayoutParams>().BottomMargin, Resources.DisplayMetrics) + 4;
        }

        /// <summary>
        /// This is a public delegate field, not an event, so assigning it with = replaces any
        /// handler already attached.
        /// </summary>
        public EventHandler<ResultCellEventArgs> ClickHandler;

        public void SetMeasurement(Measurement m)
        {
            // A null measurement hides both buttons and empties the text. A status other than OK
            // shows the info button and turns the text yellow.
            if(m == null)
            {
                _buttonClear.Visibility = ViewStates.Invisible;
                _buttonInfo.Visibility = ViewStates.Invisible;
                _textResult.Text = "";
            }
            else
            {
                _buttonClear.Visibility = ViewStates.Visible;

                if(m.Status == MeasurementStatus.OK)
                {
                    _buttonInfo.Visibility = ViewStates.Invisible;
                    _textResult.SetTextColor(Android.Graphics.Color.White);
                }
                else//Low Accuracy
                {
                    _buttonInfo.Visibility = ViewStates.Visible;
                    _textResult.SetTextColor(Android.Graphics.Color.Yellow);
                }

                // Takes the styled character sequence from the measurement, so its spans are kept.
                _textResult.TextFormatted = m.Text;
            }
        }

        public void OnStart()
        {
            // Each call recomputes the pixel offsets and radius and creates a new background
            // paint.
            sideOfs = Classes.UtilityClass.ConvertDpToPixels(2f, _context.Resources.DisplayMetrics.Density);
            topOfs = Classes.UtilityClass.ConvertDpToPixels(1f, _context.Resources.DisplayMetrics.Density);
            _1dp = Classes.UtilityClass.ConvertDpToPixels(1f, _context.Resources.DisplayMetrics.Density);
            radius = Classes.UtilityClass.ConvertDpToPixels(14f, _context.Resources.DisplayMetrics.Density);
            paintBack = new Paint(PaintFlags.AntiAlias);
            paintBack.SetStyle(Paint.Style.Fill);
            paintBack.Color = new Android.Graphics.Color(_context.GetColor(Resource.Color.colorRoundRects));
        }
        public void OnStop()
        {
            // paintBack stays null until OnStart runs again. A draw in between fails and is
            // handled by OnDraw's catch, which calls DoSizeCalcs.
            paintBack.Dispose();
            paintBack = null;
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            // Stored as content size with padding removed; OnDraw uses it to place the background
            // rectangle.
            width = w - PaddingLeft - PaddingRight;
            height = h - PaddingTop - PaddingBottom;

            DoSizeCalcs();
        }

        private void DoSizeCalcs()
        {
            // Rebuilding only means rerunning OnStart, which restores the paint after OnStop.
            OnStart();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // Nothing is drawn until the cell has a positive content size.
            if (width > 0 && height > 0)
            {
                try
                {
                    // The left edge is inset by sideOfs plus 2 dp and the top by topOfs plus 1 dp.
                    // The right and bottom are pulled in by twice sideOfs and twice topOfs.
                    rectBack = new RectF((PaddingLeft + sideOfs + _1dp + _1dp), (PaddingTop + topOfs + _1dp), (PaddingLeft + width - 2 * sideOfs), (PaddingTop + height - 2 * topOfs));

                    canvas.DrawRoundRect(rectBack, radius, radius, paintBack);
                }
                catch (System.Exception ex)
                {
                    //not initialized correctly
                    BravodexAnalytics.HandleException("ResultCellView", "OnDraw", ex);
                    DoSizeCalcs();
                    PostInvalidate();
                }
            }
        }

        public ObjectAnimator FlashPhase1()
        {
            // Animates the paint's color property from the normal background colour to the bright
            // one over 500 ms, with acceleration. The animator is returned unstarted and is bound
            // to the Paint that exists now, so a later OnStart that replaces paintBack leaves it
            // animating the old one.
            var anim = ObjectAnimator.OfObject(paintBack, "color", new ArgbEvaluator(),
                new Java.Lang.Integer[] { new Java.Lang.Integer(Android.Support.V4.Content.ContextCompat.GetColor(_context, Resource.Color.colorRoundRects)),
                new Java.Lang.Integer(Android.Support.V4.Content.ContextCompat.GetColor(_context, Resource.Color.colorGaugeBright)) });

            anim.SetDuration(500);
            anim.SetInterpolator(new Android.Views.Animations.AccelerateInterpolator());
            anim.AddUpdateListener(this);

            return anim;
        }

        public ObjectAnimator FlashPhase2()
        {
            // The reverse fade, from bright back to the normal colour over 500 ms; it is meant to
            // follow FlashPhase1.
            var anim = ObjectAnimator.OfObject(paintBack, "color", new ArgbEvaluator(),
                new Java.Lang.Integer[] { new Java.Lang.Integer(Android.Support.V4.Content.ContextCompat.GetColor(_context, Resource.Color.colorGaugeBright)),
                new Java.Lang.Integer(Android.Support.V4.Content.ContextCompat.GetColor(_context, Resource.Color.colorRoundRects)) });
            anim.SetDuration(500);
            anim.SetInterpolator(new Android.Views.Animations.AccelerateInterpolator());
            anim.AddUpdateListener(this);

            return anim;
        }

        public void OnAnimationUpdate(ValueAnimator animation)
        {
            // Changing the paint does not redraw the view by itself, so each animation frame
            // invalidates it to show the new colour.
            Invalidate();
        }
    }
}
