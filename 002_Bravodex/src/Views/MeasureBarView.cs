/*
 * Draws a horizontal ruler with one tick per valueStep from valueStart to valueEnd, spaced 20 dp
 * apart, for scrolling inside a HorizontalScrollView. ScrollTo and GetCurrentValue convert between
 * values and scroll offsets using the same layout as OnDraw. The first tick is at PaddingLeft plus
 * half a spacing. CalcWidthNeeded sizes both the view's LinearLayout parameters and the width
 * reported by OnMeasure. The height is derived from the label text height.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace Bravodex.Views
{
    public class MeasureBarView : View
    {
        private Context context;
        private float valueStart;
        private float valueEnd;
        private float valueStep;
        /// <summary>
        /// Tick count times tickSpacing, not counting padding.
        /// </summary>
        private float widthNeeded;
        private float width;
        private float height;
        /// <summary>
        /// Pixel distance between adjacent ticks, for example 60 px at density 3.
        /// </summary>
        private float tickSpacing;
        private Paint paintLines;
        private TextPaint paintText;

        public MeasureBarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);

        }

        public MeasureBarView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            this.context = context;

            this.valueStart = 0f;
            this.valueEnd = 300f;
            this.valueStep = 0.5f;
            this.tickSpacing = (20 * Resources.DisplayMetrics.Density);

            // With the defaults of 0 to 300 in steps of 0.5, this gives 601 ticks.
            CalcWidthNeeded();

            paintLines = new Paint(PaintFlags.AntiAlias);
            paintLines.Color = new Color(Android.Support.V4.Content.ContextCompat.GetColor(context, Resource.Color.colorTicks));
            paintLines.SetStyle(Paint.Style.Stroke);
            paintLines.StrokeWidth = Classes.UtilityClass.ConvertDpToPixels(2f, Resources.DisplayMetrics.Density);

            paintText = new TextPaint(PaintFlags.AntiAlias);
            paintText.Color = new Color(Android.Support.V4.Content.ContextCompat.GetColor(context, Resource.Color.colorTickText));
            paintText.TextSize = TypedValue.ApplyDimension(ComplexUnitType.Sp, 15, Resources.DisplayMetrics);
            paintText.TextAlign = Paint.Align.Center;
        }

        /// <summary>
        /// The step must be above zero, because CalcWidthNeeded, ScrollTo and GetCurrentValue all
        /// divide by it. Changing the range resizes the layout parameters and posts a redraw.
        /// </summary>
        public void SetValueRange(float start, float end, float step)
        {
            this.valueStart = start;
            this.valueEnd = end;
            this.valueStep = step;

            CalcWidthNeeded();
            PostInvalidate();
        }

        public void ScrollTo(HorizontalScrollView hsv, float value)
        {
            if (value < valueStart)
                value = valueStart;
            if (value > valueEnd)
                value = valueEnd;

            // The value is clamped and turned into a tick index, then into pixels plus the
            // half-spacing offset. For example, start 0, step 0.5, spacing 40 and value 10 give 20
            // × 40 + 20 = 820.
            float spos = (value - valueStart) / valueStep;
            spos = spos * tickSpacing;
            spos += tickSpacing / 2f;
            hsv.SmoothScrollTo((int)spos, 0);
        }

        public float GetCurrentValue(int scrollPos)
        {
            float spos = (float)scrollPos;
            // This reverses ScrollTo. Scroll 830 minus 20 is 810, divided by 40 is 20.25, times
            // 0.5 is 10.125, and snapping gives round(20.25) × 0.5 = 10. The snap uses multiples
            // of valueStep counted from zero, not from valueStart.
            spos -= tickSpacing / 2f;
            spos /= tickSpacing;
            spos *= valueStep;
            spos += valueStart;
            spos = ((float)Math.Round((double)(spos/ valueStep))) * valueStep;
            if (spos < valueStart)
                spos = valueStart;
            if (spos > valueEnd)
                spos = valueEnd;

            return spos;
        }

        private void CalcWidthNeeded()
        {
            // The tick count is ceil(range / step) + 1, so both end values get a tick; 0 to 300 by
            // 0.5 gives 601.
            float ticks = (float)Math.Ceiling((double)((valueEnd - valueStart) / valueStep));
            ticks += 1;

            this.widthNeeded = ticks * tickSpacing;
            LinearLayout.LayoutParams paramOut;

            // Existing parameters are copied as LinearLayout parameters and only the width is
            // replaced; if there are none yet, a height of 240 px is used.
            if (LayoutParameters != null)
            {
                paramOut = new LinearLayout.LayoutParams(LayoutParameters as LinearLayout.LayoutParams);
                paramOut.Width = (int)Math.Ceiling((double)widthNeeded) + this.PaddingLeft + this.PaddingRight;
            }
            else
                paramOut = new LinearLayout.LayoutParams((int)Math.Ceiling((double)widthNeeded) + this.PaddingLeft + this.PaddingRight, 240);

            LayoutParameters = paramOut;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            float xpos = PaddingLeft + (tickSpacing/2);
            float ypos = PaddingTop;
            Rect r = new Rect();
            // The bounds of a sample string containing both tall and descending characters give
            // the label height; this height is reserved below the ticks.
            paintText.GetTextBounds("fg,3!", 0, 5, r);

            // Long ticks fill the content height minus the label height and 1 px; short ticks are
            // half that length.
            float tickLengthLong = (height - this.PaddingTop - this.PaddingBottom - r.Height() - 1);
            float tickLengthShort = tickLengthLong / 2;

            double value = valueStart;
            // The two flags are complementary. Steps of 0.1 or more label whole numbers with N0,
            // and smaller steps label tenths with N1.
            bool noZeroStep = valueStep >= 0.1f;
            bool zeroStep = valueStep < 0.1f;

            while (value <= valueEnd)
            {
                double valueMinor = value - Math.Floor(value);
                double value1 = value * 10;
                double value1Minor = value1 - Math.Floor(value1);

                // The 0.05 and 0.98 tolerances absorb drift from adding the step again and again.
                // For example, a sum of 2.9999 has a fraction above 0.98 and still counts as a
                // whole number.
                if (noZeroStep && ((valueMinor < 0.05) || (valueMinor > 0.98)))
                {
                    canvas.DrawLine(xpos, ypos, xpos, ypos + tickLengthLong, paintLines);
                    canvas.DrawText((value).ToString("N0"), xpos, height - PaddingBottom, paintText);
                }
                else if (zeroStep && ((value1Minor < 0.05) || (value1Minor > 0.98)))
                {
                    canvas.DrawLine(xpos, ypos, xpos, ypos + tickLengthLong, paintLines);
                    canvas.DrawText((value).ToString("N1"), xpos, height - PaddingBottom, paintText);
                }
                else
                {
                    canvas.DrawLine(xpos, ypos, xpos, ypos + tickLengthShort, paintLines);
                }

                value += valueStep;
                xpos += tickSpacing;
            }
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            this.width = w;
            // The stored height sets the tick lengths and the label baseline in OnDraw.
            this.height = h;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Try for a width based on our minimum
            var w = ResolveSizeAndState((int)Math.Ceiling(widthNeeded) + PaddingLeft + PaddingRight, widthMeasureSpec, 1);

            Rect r = new Rect();
            paintText.GetTextBounds("fg,3!", 0, 5, r);

            // The height is 2.7 label heights plus padding; for example, a 40 px label height
            // gives 108 px.
            var h = ResolveSizeAndState((int)Math.Round(r.Height() * 2.7f) + PaddingTop + PaddingBottom, heightMeasureSpec, 0);

            SetMeasuredDimension(w, h);
        }
    }
}
