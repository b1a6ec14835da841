/*
 * Draws a two-figure red/green signal as an Android view: a red figure on the left and a green
 * figure on the right, inside a filled, rounded, stroked frame, with at most one figure lit.
 * Callers change state with SetRed and SetGreen, which only update a few fields and post a redraw;
 * OnDraw then picks bright or dark paints from those fields. The shapes are rebuilt from fixed
 * relative Bézier data whenever the view size changes, and are scaled into two squares laid out by
 * OnSizeChanged. OnStop releases the frame path and every paint, so OnStart must run again before
 * the next draw. A timer handler toggles the flash phase that OnDraw reads for the green figure.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Bravodex.Classes;

namespace Bravodex.Views
{
    /// <summary>
    /// SetRed, SetGreen and the flash handler write the state fields, and OnDraw reads them on the
    /// UI thread; each writer requests a redraw with PostInvalidate, which Android accepts from any
    /// thread.
    /// </summary>
    public class RedGreenManView : View  
    {
        /// <summary>
        /// Kept because PrepPaints resolves the frame colour resource through it, both from
        /// Initialize and again from OnStart after OnStop has released the paints.
        /// </summary>
        Context _context;
        /// <summary>
        /// Each figure has a fill paint for its lit ("On") state, one for its unlit ("Off") state,
        /// and a stroke paint that outlines every path of that figure; no stroke width is set on
        /// the outline paints, so they use the Paint default.
        /// </summary>
        Paint _paintGreenOn, _paintGreenOff, _paintGreenBorder;
        Paint _paintRedOn, _paintRedOff, _paintRedBorder;
        /// <summary>
        /// _paintBorder strokes the rounded frame, and _paintBackground fills the same frame path
        /// underneath it.
        /// </summary>
        Paint _paintBorder, _paintBackground;

        /// <summary>
        /// Content size in pixels with padding removed; both stay 0 until the first OnSizeChanged,
        /// and a layout pass at 0 collapses every shape to a point because all scale factors become
        /// 0.
        /// </summary>
        int _width, _height;
        /// <summary>
        /// Each list holds the separate shapes of one figure in view coordinates. An empty list
        /// tells OnDraw there is nothing to draw for that figure, which is the case before the
        /// first layout, after OnStop, or when path building throws before any shape is added.
        /// </summary>
        List<Path> _pathsRedMan;
        List<Path> _pathsGreenMan;
        /// <summary>
        /// Null until the first layout and again after OnStop; OnDraw skips both the background and
        /// the frame while it is null.
        /// </summary>
        Path _pathBorder;
        /// <summary>
        /// 0 means the red figure is lit and 1 means the green figure is lit; no other value is
        /// written by this class.
        /// </summary>
        int _colour;
        /// <summary>
        /// True only while green was set with flashing; it gates whether the flash handler posts a
        /// redraw.
        /// </summary>
        bool _flash;
        /// <summary>
        /// Current flash phase; OnDraw lights the green figure only while this is true, so a
        /// non-flashing green relies on SetGreen having set it to true.
        /// </summary>
        bool _flashState;

        /// <summary>
        /// Each figure uses three shades: bright for its lit fill, dark for its unlit fill, and
        /// medium for the outline of its shapes.
        /// </summary>
        private Android.Graphics.Color ColorRedBright = new Android.Graphics.Color(0xfe, 0x33, 0x00);
        private Android.Graphics.Color ColorRedMedium = new Android.Graphics.Color(0xad, 0x23, 0x00);
        private Android.Graphics.Color ColorRedDark = new Android.Graphics.Color(0x4d, 0x0f, 0x00);
        private Android.Graphics.Color ColorGreenBright = new Android.Graphics.Color(0x18, 0xe3, 0x00);
            private Android.Graphics.Color ColorGreenMedium = new Android.Graphics.Color(0x0e, 0x81, 0x00);
        private Android.Graphics.Color ColorGreenDark = new Android.Graphics.Color(0x08, 0x4a, 0x00);

        /// <summary>
        /// Starts at 1 pixel for the first PrepPaints call; each layout pass then replaces it with
        /// 5% of the content height and copies it into _paintBorder.
        /// </summary>
        float borderWidth = 1.0f;


        #region "Public API"

        /// <summary>
        /// Returns without redrawing when red is already lit, so repeated calls cost nothing.
        /// Switching to red also clears flashing, so the flash handler stops posting redraws.
        /// Because _colour starts at 0, the first call on a new view does nothing.
        /// </summary>
        public void SetRed()
        {
            if (_colour != 0)
            {
                _colour = 0;
                _flash = false;
                PostInvalidate();
            }
        }

        /// <summary>
        /// Unlike SetRed, this has no early return: every call resets the flash phase and posts a
        /// redraw, even when the view is already green. With flashing false, the next frame shows
        /// the green figure lit; with flashing true, the flash handler then alternates it.
        /// </summary>
        public void SetGreen(bool flashing = false)
        {
            // Starts the flash phase in the "on" state, so the first frame after the call shows
            // the green figure bright.
            _flashState = true;

            _colour = 1;
            _flash = flashing;

            PostInvalidate();
        }
        #endregion

        #region "constructors"
        /// <summary>
        /// Both constructors take an attribute set, which is the form Android's layout inflater
        /// calls for a view declared in XML. Each stores the context before Initialize because
        /// PrepPaints reads it to resolve a colour resource.
        /// </summary>
        public RedGreenManView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
            Initialize();
        }

        public RedGreenManView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            _context = context;
            Initialize();
        }

        /// <summary>
        /// Puts the view in the red, non-flashing state with no geometry; the paths stay empty
        /// until a size is known, so OnDraw draws nothing before the first layout.
        /// </summary>
        void Initialize()
        {
            _width = 0;
            _height = 0;

            _colour = 0;

            _flash = false;
            _flashState = true;

            PrepPaints();

            _pathsRedMan = new List<Path>();
            _pathsGreenMan = new List<Path>();
            _pathBorder = null;
        }

        /// <summary>
        /// Rebuilds the paints and geometry released by OnStop, reusing the last stored content
        /// size rather than waiting for a new layout pass. It must run before the view is drawn
        /// again after OnStop, because OnDraw uses the paints without null checks.
        /// </summary>
        public void OnStart()
        {
            PrepPaints();
            OnSizeChanged();
        }

        /// <summary>
        /// Flips the flash phase on every tick, whether or not flashing is on, but asks for a
        /// redraw only while flashing. PostInvalidate fits here because a System.Timers timer can
        /// raise Elapsed on a thread-pool thread rather than the UI thread. Over two ticks while
        /// flashing green, the figure goes from bright to dark and back.
        /// </summary>
        private void FlashTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _flashState = !_flashState;
            if (_flash)
            {
                PostInvalidate();
            }
        }

        /// <summary>
        /// Creates all eight paints; it runs from Initialize and again from OnStart, because OnStop
        /// disposes each paint and sets it to null.
        /// </summary>
        void PrepPaints()
        {
            _paintGreenOn = new Paint(PaintFlags.AntiAlias);
            _paintGreenOn.Color = ColorGreenBright;
            _paintGreenOn.SetStyle(Paint.Style.Fill);

            _paintGreenOff = new Paint(PaintFlags.AntiAlias);
            _paintGreenOff.Color = ColorGreenDark;
            _paintGreenOff.SetStyle(Paint.Style.Fill);

            _paintGreenBorder = new Paint(PaintFlags.AntiAlias);
            _paintGreenBorder.Color = ColorGreenMedium;
            _paintGreenBorder.SetStyle(Paint.Style.Stroke);

            _paintRedOn = new Paint(PaintFlags.AntiAlias);
            _paintRedOn.Color = ColorRedBright;
            _paintRedOn.SetStyle(Paint.Style.Fill);

            _paintRedOff = new Paint(PaintFlags.AntiAlias);
            _paintRedOff.Color = ColorRedDark;
            _paintRedOff.SetStyle(Paint.Style.Fill);

            _paintRedBorder = new Paint(PaintFlags.AntiAlias);
            _paintRedBorder.Color = ColorRedMedium;
            _paintRedBorder.SetStyle(Paint.Style.Stroke);

            _paintBorder = new Paint(PaintFlags.AntiAlias);
            // Resolves the colour through ContextCompat using the stored context, which returns a
            // packed ARGB int that the Color constructor unpacks.
            _paintBorder.Color = new Color(Android.Support.V4.Content.ContextCompat.GetColor(_context, Resource.Color.textmedium));
            _paintBorder.SetStyle(Paint.Style.Stroke);
            // This width only holds until the first layout pass, which overwrites it with 5% of
            // the height; OnDraw never strokes the frame before then because the frame path is
            // still null.
            _paintBorder.StrokeWidth = borderWidth;

            _paintBackground = new Paint(PaintFlags.AntiAlias);
            _paintBackground.Color = Color.DarkGray;
            _paintBackground.SetStyle(Paint.Style.Fill);
        }
        #endregion

        #region "Layout"
        /// <summary>
        /// Android passes the full view size here. Padding is subtracted so all later layout math
        /// works on the content box, and the padding offsets are added back when positions are
        /// computed. For example, w=320 and h=120 with 10px padding on every side give _width 300
        /// and _height 100.
        /// </summary>
        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            _width = w - PaddingLeft - PaddingRight;
            _height = h - PaddingTop - PaddingBottom;

            // Rebuilds all geometry for the new size; OnStart calls the same overload to rebuild
            // from the stored size.
            OnSizeChanged();
        }

        /// <summary>
        /// Lays out two square icon cells of side radiusContainer, centred on the vertical lines at
        /// one third and two thirds of the content width, and builds the frame. With a 300×100
        /// content box and zero padding: borderWidth is 5, idealHeightIcon is 80 and widthForIcons
        /// is 120, so the side is 80. Then top is 10, columnWidth is 100, left1 is 60 and left2 is
        /// 160, which puts red at 60..140 and green at 160..240, with frame corners of radius 16.
        /// </summary>
        void OnSizeChanged()
        {
            borderWidth = _height  * 0.05f;

            int numberOfIcons = 2;
            float idealHeightIcon = _height * 0.8f;
            float widthForIcons = ((_width * 0.8f) / numberOfIcons);
            // The cell side is 80% of the height, unless 80% of the width shared between two icons
            // is smaller; this keeps both squares inside wide and narrow views alike.
            float radiusContainer = (float)Math.Min(idealHeightIcon, widthForIcons);

            // Centres the square vertically in the content box, then shifts it down by the top
            // padding.
            float top = ((_height - radiusContainer) / 2f) + PaddingTop;
            // Integer division truncates here: a content width of 301 still gives 100, so the
            // centres can sit slightly left of the exact thirds.
            int columnWidth = _width / (numberOfIcons + 1);
            float left1 = columnWidth - (radiusContainer / 2f) + PaddingLeft;
            float left2 = (2 * columnWidth) - (radiusContainer / 2f) + PaddingLeft;

            // Green goes in the right cell and red in the left. Each builder gets its own new
            // RectF, which matters because _redManPaths changes the rectangle it receives.
            _pathsGreenMan = _greenManPaths(new RectF((float)left2, (float)top, (float)(left2 + radiusContainer), (float)(top + radiusContainer)));
            _pathsRedMan = _redManPaths(new RectF((float)left1, (float)top, (float)(left1 + radiusContainer), (float)(top + radiusContainer)));

            _pathBorder = new Path();
            // The frame is inset by a full border width on each side. Because a stroke is centred
            // on its path, the stroke's outer edge sits half a border width inside the content
            // box. The corner radius is a fifth of the icon side.
            _pathBorder.AddRoundRect(PaddingLeft + borderWidth, PaddingTop + borderWidth, PaddingLeft + _width - borderWidth, PaddingTop + _height - borderWidth, (float)radiusContainer / 5, (float)radiusContainer / 5, Path.Direction.Ccw);

            // Keeps the stroke width in step with the inset used for the frame path above.
            _paintBorder.StrokeWidth = borderWidth;
        }

        /// <summary>
        /// Precondition: a layout pass or OnStart has run since the last OnStop, because this
        /// dereferences the frame path and every paint without checks. Afterwards the lists are
        /// empty and the frame path and paints are null, so only OnStart makes the view drawable
        /// again.
        /// </summary>
        public void OnStop()
        {
            _pathsGreenMan.Clear();
            _pathsRedMan.Clear();

            _pathBorder.Dispose();
            _pathBorder = null;

            _paintGreenOn.Dispose();
            _paintGreenOn = null;
            _paintGreenOff.Dispose();
            _paintGreenOff = null;
            _paintGreenBorder.Dispose();
            _paintGreenBorder = null;

            _paintRedOn.Dispose();
            _paintRedOn = null;
            _paintRedOff.Dispose();
            _paintRedOff = null;
            _paintRedBorder.Dispose();
            _paintRedBorder = null;

            _paintBorder.Dispose();
            _paintBorder = null;

            _paintBackground.Dispose();
            _paintBackground = null;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion

        #region "Drawing"
        /// <summary>
        /// Drawing order matters: the background fill goes first, then the frame stroke, then each
        /// figure's fills and outlines, so later strokes sit on top of earlier fills.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (_pathBorder != null)
            {
                // Fill and stroke share one path, so the background reaches exactly to the middle
                // of the frame stroke.
                canvas.DrawPath(_pathBorder, _paintBackground);
                canvas.DrawPath(_pathBorder, _paintBorder);
            }

            if (_pathsRedMan.Count > 0)
            {
                // Red is bright in state 0 and dark otherwise; it has no flash logic.
                Paint paintIcon = _paintRedOff;
                if (_colour == 0)
                {
                    paintIcon = _paintRedOn;
                }

                foreach (Path p in _pathsRedMan)
                {
                    canvas.DrawPath(p, paintIcon);
                    // Each shape is filled and then outlined before the next shape, so where
                    // shapes overlap, a later shape's fill can cover an earlier outline.
                    canvas.DrawPath(p, _paintRedBorder);
                }
            }

            // Green starts dark and is lit only in state 1 during the on phase, so while flashing,
            // neither figure is lit during the off phase.
            if (_pathsGreenMan.Count > 0)
            {
                Paint paintIcon = _paintGreenOff;
                if (_colour == 1)
                {
                    // if we are green, only light the green man when we're in an "on" flash state
                    // otherwise use the "off" colour
                    if (_flashState)
                    {
                        paintIcon = _paintGreenOn;
                    }
                }

                foreach (Path p in _pathsGreenMan)
                {
                    canvas.DrawPath(p, paintIcon);
                    canvas.DrawPath(p, _paintGreenBorder);
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds the green figure as three paths: two closed outlines made of chained cubic Bézier
        /// segments, and a circle. The data lives on a 72-unit design square, scaled by the
        /// container's shorter side over 72 and offset by its top-left corner. On any exception the
        /// error is reported, and the paths finished so far are returned, possibly none.
        /// </summary>
        private static List<Path> _greenManPaths(RectF container)
        {
            List<Path> list = new List<Path>();

            try
            {
                // Scale basis: with an 80-pixel cell, one design unit is 80/72 ≈ 1.111 pixels.
                float iconContainerMinSize = (float)Math.Min(container.Width(), container.Height());

                Path path = new Path();

                // Every three entries form one segment: first control point, second control point,
                // end point, all given relative to the end of the previous segment. The count must
                // stay a multiple of three, or reading pts[i + 2] throws and the catch block cuts
                // the figure short.
                List<PointF> pts = new List<PointF>();

                pts.Add(new PointF(-3.80859f, -0.824081f));
                pts.Add(new PointF(-7.61699f, -1.64812f));
                pts.Add(new PointF(-9.76626f, -2.071313f));
                pts.Add(new PointF(-2.14928f, -0.423193f));
                pts.Add(new PointF(-2.63924f, -0.445465f));
                pts.Add(new PointF(-4.90091f, 0.90261f));
                pts.Add(new PointF(-2.26167f, 1.348075f));
                pts.Add(new PointF(-6.291213f, 4.064119f));
                pts.Add(new PointF(-10.322529f, 6.781359f));
                pts.Add(new PointF(-0.222724f, 0.400905f));
                pts.Add(new PointF(-0.445274f, 0.801495f));
                pts.Add(new PointF(-0.578998f, 1.20257f));
                pts.Add(new PointF(-0.133723f, 0.401074f));
                pts.Add(new PointF(-0.178233f, 0.801664f));
                pts.Add(new PointF(-0.144825f, 1.21391f));
                pts.Add(new PointF(0.03341f, 0.412247f));
                pts.Add(new PointF(0.14469f, 0.835117f));
                pts.Add(new PointF(0.423237f, 1.213929f));
                pts.Add(new PointF(0.278547f, 0.378811f));
                pts.Add(new PointF(0.723805f, 0.712754f));
                pts.Add(new PointF(1.135864f, 0.96889f));
                pts.Add(new PointF(0.412058f, 0.256136f));
                pts.Add(new PointF(0.790725f, 0.434333f));
                pts.Add(new PointF(1.225039f, 0.523396f));
                pts.Add(new PointF(0.434315f, 0.08906f));
                pts.Add(new PointF(0.924455f, 0.08906f));
                pts.Add(new PointF(2.861266f, -1.057453f));
                pts.Add(new PointF(1.936812f, -1.146515f));
                pts.Add(new PointF(5.323746f, -3.441611f));
                pts.Add(new PointF(8.709166f, -5.735675f));
                // In triples like this one, the first entry is (0, 0) and the second equals the
                // third, so the control points sit on the segment's own ends and the curve draws
                // as a straight line.
                pts.Add(new PointF(0f, 0f));
                pts.Add(new PointF(6.34765f, 1.469982f));
                pts.Add(new PointF(6.34765f, 1.469982f));
                pts.Add(new PointF(-3.05133f, 4.588127f));
                pts.Add(new PointF(-6.10245f, 9.175948f));
                pts.Add(new PointF(-7.78406f, 11.815251f));
                pts.Add(new PointF(-1.68161f, 2.639302f));
                pts.Add(new PointF(-1.99341f, 3.329705f));
                pts.Add(new PointF(-2.17166f, 3.998046f));
                pts.Add(new PointF(-0.17825f, 0.668341f));
                pts.Add(new PointF(-0.22278f, 1.313942f));
                pts.Add(new PointF(-0.14481f, 2.01574f));
                pts.Add(new PointF(0.078f, 0.701798f));
                pts.Add(new PointF(0.27832f, 1.458733f));
                pts.Add(new PointF(0.65705f, 2.082518f));
                pts.Add(new PointF(0.37873f, 0.623786f));
                pts.Add(new PointF(0.93541f, 1.113662f));
                pts.Add(new PointF(1.9154f, 1.837514f));
                pts.Add(new PointF(0.97998f, 0.723852f));
                pts.Add(new PointF(2.38319f, 1.6816f));
                pts.Add(new PointF(4.47675f, 3.095868f));
                pts.Add(new PointF(2.09356f, 1.41426f));
                pts.Add(new PointF(4.87767f, 3.28518f));
                pts.Add(new PointF(7.66173f, 5.15607f));
                pts.Add(new PointF(0f, 0f));
                pts.Add(new PointF(-6.68174f, 15.10073f));
                pts.Add(new PointF(-6.68174f, 15.10073f));
                pts.Add(new PointF(-0.0446f, 0.48999f));
                pts.Add(new PointF(-0.0891f, 0.9797f));
                pts.Add(new PointF(-0.0557f, 1.49216f));
                pts.Add(new PointF(0.0334f, 0.51247f));
                pts.Add(new PointF(0.1447f, 1.04669f));
                pts.Add(new PointF(0.41208f, 1.50346f));
                pts.Add(new PointF(0.26738f, 0.45677f));
                pts.Add(new PointF(0.6904f, 0.83526f));
                pts.Add(new PointF(1.14704f, 1.11368f));
                pts.Add(new PointF(0.45664f, 0.27842f));
                pts.Add(new PointF(0.94666f, 0.4566f));
                pts.Add(new PointF(1.44776f, 0.5568f));
                pts.Add(new PointF(0.50111f, 0.1002f));
                pts.Add(new PointF(1.01353f, 0.12247f));
                pts.Add(new PointF(1.50344f, 0.0556f));
                pts.Add(new PointF(0.48991f, -0.0668f));
                pts.Add(new PointF(0.95786f, -0.22282f));
                pts.Add(new PointF(1.35861f, -0.52344f));
                pts.Add(new PointF(0.40074f, -0.30062f));
                pts.Add(new PointF(0.73505f, -0.74637f));
                pts.Add(new PointF(2.25977f, -4.02954f));
                pts.Add(new PointF(1.52473f, -3.28317f));
                pts.Add(new PointF(4.24377f, -9.41216f));
                pts.Add(new PointF(5.63575f, -12.7196f));
                pts.Add(new PointF(1.39197f, -3.30743f));
                pts.Add(new PointF(1.45879f, -3.79745f));
                pts.Add(new PointF(1.39318f, -4.32831f));
                pts.Add(new PointF(-0.0656f, -0.53085f));
                pts.Add(new PointF(-0.26857f, -1.11716f));
                pts.Add(new PointF(-0.51351f, -1.5625f));
                pts.Add(new PointF(-0.24493f, -0.44534f));
                pts.Add(new PointF(-0.53455f, -0.75723f));
                pts.Add(new PointF(-2.32739f, -2.03784f));
                pts.Add(new PointF(-1.79285f, -1.280605f));
                pts.Add(new PointF(-5.08934f, -3.530237f));
                pts.Add(new PointF(-8.38566f, -5.779756f));
                pts.Add(new PointF(0f, 0f));
                pts.Add(new PointF(6.88219f, -11.292136f));
                pts.Add(new PointF(6.88219f, -11.292136f));
                pts.Add(new PointF(0.95771f, 2.049066f));
                pts.Add(new PointF(1.91537f, 4.098015f));
                pts.Add(new PointF(2.52788f, 5.334173f));
                pts.Add(new PointF(0.6125f, 1.236158f));
                pts.Add(new PointF(0.87976f, 1.659311f));
                pts.Add(new PointF(1.21397f, 1.948927f));
                pts.Add(new PointF(0.33422f, 0.289617f));
                pts.Add(new PointF(0.73506f, 0.445499f));
                pts.Add(new PointF(3.03956f, 0.779482f));
                pts.Add(new PointF(2.3045f, 0.333984f));
                pts.Add(new PointF(6.51547f, 0.84643f));
                pts.Add(new PointF(8.72049f, 1.069089f));
                pts.Add(new PointF(2.20501f, 0.222659f));
                pts.Add(new PointF(2.40547f, 0.155839f));
                pts.Add(new PointF(2.71695f, 0.01121f));
                pts.Add(new PointF(0.31148f, -0.144626f));
                pts.Add(new PointF(0.73533f, -0.367704f));
                pts.Add(new PointF(1.10264f, -0.746207f));
                pts.Add(new PointF(0.36731f, -0.378503f));
                pts.Add(new PointF(0.67936f, -0.913444f));
                pts.Add(new PointF(0.80177f, -1.492306f));
                pts.Add(new PointF(0.12242f, -0.578862f));
                pts.Add(new PointF(0.0556f, -1.202856f));
                pts.Add(new PointF(-0.11144f, -1.737235f));
                pts.Add(new PointF(-0.16701f, -0.534379f));
                pts.Add(new PointF(-0.43438f, -0.979995f));
                pts.Add(new PointF(-0.76836f, -1.313998f));
                pts.Add(new PointF(-0.33398f, -0.334004f));
                pts.Add(new PointF(-0.73495f, -0.556765f));
                pts.Add(new PointF(-1.31405f, -0.701559f));
                pts.Add(new PointF(-0.5791f, -0.144793f));
                pts.Add(new PointF(-1.33619f, -0.211595f));
                pts.Add(new PointF(-2.98476f, -0.412095f));
                pts.Add(new PointF(-1.64857f, -0.2005f));
                pts.Add(new PointF(-4.18706f, -0.534511f));
                pts.Add(new PointF(-6.72612f, -0.868598f));
                pts.Add(new PointF(-1.55907f, -3.251779f));
                pts.Add(new PointF(-3.11819f, -6.503668f));
                pts.Add(new PointF(-4.03135f, -8.296558f));
                pts.Add(new PointF(-0.91315f, -1.79289f));
                pts.Add(new PointF(-1.18043f, -2.126988f));
                pts.Add(new PointF(-2.38299f, -2.973238f));
                pts.Add(new PointF(-1.20257f, -0.84625f));
                pts.Add(new PointF(-3.34099f, -2.205043f));
                pts.Add(new PointF(-5.47915f, -3.563664f));
                pts.Add(new PointF(0f, 0f));
                pts.Add(new PointF(0f, 2.3e-05f));
                pts.Add(new PointF(0f, 2.3e-05f));

                // The start point is in design units too: for an 80-pixel cell at (160, 10),
                // (43.216, 14.638) scales to about (48.02, 16.26), which becomes (208.02, 26.26)
                // in view coordinates.
                PointF start = new PointF(43.216f * iconContainerMinSize / 72f, 14.638f * iconContainerMinSize / 72f);

                start.X += container.Left;
                start.Y += container.Top;

                // A fresh copy, so reusing start for the second outline later does not move this
                // path's pen position.
                PointF lastPoint = new PointF(start.X, start.Y);

                path.MoveTo(start.X, start.Y);

                PointF controlPoint1 = new PointF(lastPoint.X, lastPoint.Y);
                PointF controlPoint2 = new PointF(lastPoint.X, lastPoint.Y);
                PointF nextPoint = new PointF(lastPoint.X, lastPoint.Y);

                // 144 entries give 48 segments, each ending where the next one begins.
                for (int i = 0; i < pts.Count; i += 3)
                {
                    // All three points of a segment are offsets from the same lastPoint. For the
                    // first segment traced from the start above, control point 1 is about (208.02
                    // − 4.23, 26.26 − 0.92) ≈ (203.79, 25.34).
                    controlPoint1.X = lastPoint.X + (pts[i].X * iconContainerMinSize / 72f);
                    controlPoint1.Y = lastPoint.Y + (pts[i].Y * iconContainerMinSize / 72f);
                    controlPoint2.X = lastPoint.X + (pts[i + 1].X * iconContainerMinSize / 72f);
                    controlPoint2.Y = lastPoint.Y + (pts[i + 1].Y * iconContainerMinSize / 72f);
                    // The control points must be computed before nextPoint is written. After the
                    // first segment, lastPoint and nextPoint refer to the same PointF object, so
                    // writing nextPoint.X also changes lastPoint.X. The Y update still reads the
                    // old lastPoint.Y, because only X has changed at that point.
                    nextPoint.X = lastPoint.X + (pts[i + 2].X * iconContainerMinSize / 72f);
                    nextPoint.Y = lastPoint.Y + (pts[i + 2].Y * iconContainerMinSize / 72f);

                    path.CubicTo(controlPoint1.X, controlPoint1.Y, controlPoint2.X, controlPoint2.Y, nextPoint.X, nextPoint.Y);

                    // Makes lastPoint share nextPoint's object instead of copying it; the write
                    // order inside the loop keeps the arithmetic correct despite this.
                    lastPoint = nextPoint;
                }

                // Closes back to the start point, so the last segment's end does not need to land
                // exactly on it.
                path.Close();

                list.Add(path);

                // The second outline reuses the point list and the start PointF; the first path
                // has already been added to the list and keeps its own geometry.
                path = new Path();
                pts.Clear();

                pts.Add(new PointF(-0.574733f, 0.818799f));
                pts.Add(new PointF(-1.724622f, 2.456997f));
                pts.Add(new PointF(-2.874299f, 4.094897f));
                pts.Add(new PointF(0f, 0f));
                pts.Add(new PointF(-13.607142f, 0.0472f));
                pts.Add(new PointF(-13.607142f, 0.0472f));
                pts.Add(new PointF(-0.535466f, 0.063f));
                pts.Add(new PointF(-1.070641f, 0.12596f));
                pts.Add(new PointF(-1.51959f, 0.30705f));
                pts.Add(new PointF(-0.448949f, 0.1811f));
                pts.Add(new PointF(-0.81098f, 0.48016f));
                pts.Add(new PointF(-1.204914f, 0.94498f));
                pts.Add(new PointF(-0.393935f, 0.46481f));
                pts.Add(new PointF(-0.81882f, 1.09427f));
                pts.Add(new PointF(-1.023658f, 1.70077f));
                pts.Add(new PointF(-0.204837f, 0.60651f));
                pts.Add(new PointF(-0.189095f, 1.18894f));
                pts.Add(new PointF(-0.08671f, 1.73244f));
                pts.Add(new PointF(0.102387f, 0.54351f));
                pts.Add(new PointF(0.291292f, 1.04726f));
                pts.Add(new PointF(0.559112f, 1.44898f));
                pts.Add(new PointF(0.26782f, 0.40172f));
                pts.Add(new PointF(0.6142f, 0.70087f));
                pts.Add(new PointF(0.976465f, 0.93712f));
                pts.Add(new PointF(0.362264f, 0.23624f));
                pts.Add(new PointF(0.740264f, 0.4095f));
                pts.Add(new PointF(1.047396f, 0.50398f));
                pts.Add(new PointF(0.307131f, 0.0945f));
                pts.Add(new PointF(0.543434f, 0.11025f));
                pts.Add(new PointF(3.43837f, 0.11812f));
                pts.Add(new PointF(2.894937f, 0.008f));
                pts.Add(new PointF(8.460122f, 0.008f));
                pts.Add(new PointF(11.436695f, -0.0315f));
                pts.Add(new PointF(2.976573f, -0.0394f));
                pts.Add(new PointF(3.37032f, -0.11816f));
                pts.Add(new PointF(3.728462f, -0.31893f));
                pts.Add(new PointF(0.35814f, -0.20078f));
                pts.Add(new PointF(0.697f, -0.53963f));
                pts.Add(new PointF(1.53113f, -1.6728f));
                pts.Add(new PointF(0.83414f, -1.13318f));
                pts.Add(new PointF(2.17388f, -3.07186f));
                pts.Add(new PointF(2.85889f, -4.10342f));
                pts.Add(new PointF(0.68502f, -1.03156f));
                pts.Add(new PointF(0.71652f, -1.15757f));
                pts.Add(new PointF(0.68511f, -1.25966f));
                pts.Add(new PointF(-0.0314f, -0.1021f));
                pts.Add(new PointF(-0.12613f, -0.18104f));
                pts.Add(new PointF(-0.51992f, -0.4252f));
                pts.Add(new PointF(-0.39379f, -0.24415f));
                pts.Add(new PointF(-1.08656f, -0.65351f));
                pts.Add(new PointF(-1.92136f, -1.3623f));
                pts.Add(new PointF(-0.8348f, -0.70879f));
                pts.Add(new PointF(-1.81112f, -1.71661f));
                pts.Add(new PointF(-2.32298f, -2.346673f));
                pts.Add(new PointF(-0.51186f, -0.630062f));
                pts.Add(new PointF(-0.559104f, -0.882046f));
                pts.Add(new PointF(-0.582709f, -1.007934f));
                pts.Add(new PointF(-0.0236f, -0.125888f));
                pts.Add(new PointF(-0.02362f, -0.125898f));
                pts.Add(new PointF(-0.59835f, 0.6929f));

                // The second outline starts at (25.687, 41.843) design units, scaled and offset
                // the same way as the first.
                start.X = 25.687f * iconContainerMinSize / 72f;
                start.Y = 41.843f * iconContainerMinSize / 72f;

                start.X += container.Left;
                start.Y += container.Top;

                lastPoint = new PointF(start.X, start.Y);

                path.MoveTo(start.X, start.Y);

                controlPoint1 = new PointF(lastPoint.X, lastPoint.Y);
                controlPoint2 = new PointF(lastPoint.X, lastPoint.Y);
                nextPoint = new PointF(lastPoint.X, lastPoint.Y);

                // Same loop as above, with the same write-order requirement; 60 entries give 20
                // segments.
                for (int i = 0; i < pts.Count; i += 3)
                {
                    controlPoint1.X = lastPoint.X + (pts[i].X * iconContainerMinSize / 72f);
                    controlPoint1.Y = lastPoint.Y + (pts[i].Y * iconContainerMinSize / 72f);

                    controlPoint2.X = lastPoint.X + (pts[i + 1].X * iconContainerMinSize / 72f);
                    controlPoint2.Y = lastPoint.Y + (pts[i + 1].Y * iconContainerMinSize / 72f);

                    nextPoint.X = lastPoint.X + (pts[i + 2].X * iconContainerMinSize / 72f);
                    nextPoint.Y = lastPoint.Y + (pts[i + 2].Y * iconContainerMinSize / 72f);

                    path.CubicTo(controlPoint1.X, controlPoint1.Y, controlPoint2.X, controlPoint2.Y, nextPoint.X, nextPoint.Y);

                    lastPoint = nextPoint;
                }
                path.Close();

                list.Add(path);

                path = new Path();

                // The third shape is a circle of radius 6.415 units centred at (53.035, 8.675),
                // placed with the same scale and offset.
                start.X = 53.035f * iconContainerMinSize / 72f;
                start.Y = 8.675f * iconContainerMinSize / 72f;

                start.X += container.Left;
                start.Y += container.Top;

                path.AddCircle(start.X, start.Y, 6.415f * iconContainerMinSize / 72f, Path.Direction.Ccw);

                list.Add(path);
            }
            catch (Exception ex)
            {
                // Reports the failure with the class and method names, then falls through to
                // return whatever paths were already added; OnDraw draws a partial list as it is.
                BravodexAnalytics.HandleException("RedGreenManView", "_greenManPaths", ex);
            }

            return list;
        }

        /// <summary>
        /// Builds the red figure as one closed Bézier outline plus a circle, like _greenManPaths,
        /// but on a 79.484-unit design square. Here the scale factor already includes that
        /// division, so the loop multiplies offsets directly.
        /// </summary>
        private static List<Path> _redManPaths(RectF container)
        {
            List<Path> list = new List<Path>();

            // Moving Left by a tenth of the width shifts the drawing left and also widens the
            // rectangle, since Right stays put; this changes the caller's RectF. For an 80-pixel
            // cell at x=60, Left becomes 52 and Width() becomes 88.
            container.Left -= container.Width() * 0.1f;

            try
            {

                Path path = new Path();
                // Pixels per design unit: for that 88×80 rectangle this is min(88, 80)/79.484 ≈
                // 1.0065, so the height sets the scale.
                float iconContainerMinSize = (float)Math.Min(container.Width() / 79.484f, container.Height() / 79.484f);


                List<PointF> pts = new List<PointF>();

                // Same triple layout as the green data: 141 entries give 47 segments. Triples that
                // start with (0, 0) again draw straight runs, and those with a near-zero X draw
                // near-vertical segments.
                pts.Add(new PointF(-1.447577f, 0.01113f));
                pts.Add(new PointF(-4.343263f, 0.03341f));
                pts.Add(new PointF(-7.238683f, 0.05568f));
                pts.Add(new PointF(-0.601357f, 0.06682f));
                pts.Add(new PointF(-1.202421f, 0.133603f));
                pts.Add(new PointF(-1.848501f, 0.501146f));
                pts.Add(new PointF(-0.646079f, 0.367543f));
                pts.Add(new PointF(-1.336192f, 1.035394f));
                pts.Add(new PointF(-1.7929f, 1.692528f));
                pts.Add(new PointF(-0.456707f, 0.657134f));
                pts.Add(new PointF(-0.679345f, 1.302784f));
                pts.Add(new PointF(-0.779625f, 1.960017f));
                pts.Add(new PointF(-0.100279f, 0.657234f));
                pts.Add(new PointF(-0.07802f, 1.325079f));
                pts.Add(new PointF(-0.07802f, 5.29096f));
                pts.Add(new PointF(0f, 3.965881f));
                pts.Add(new PointF(-0.02227f, 11.223928f));
                pts.Add(new PointF(-1.2e-05f, 15.032553f));
                pts.Add(new PointF(0.02225f, 3.808625f));
                pts.Add(new PointF(0.08907f, 4.164972f));
                pts.Add(new PointF(0.24509f, 4.432414f));
                pts.Add(new PointF(0.156022f, 0.267443f));
                pts.Add(new PointF(0.400876f, 0.445519f));
                pts.Add(new PointF(0.746126f, 0.590286f));
                pts.Add(new PointF(0.34525f, 0.144766f));
                pts.Add(new PointF(0.790785f, 0.25615f));
                pts.Add(new PointF(1.291837f, 0.311808f));
                pts.Add(new PointF(0.501053f, 0.05566f));
                pts.Add(new PointF(1.058099f, 0.05566f));
                pts.Add(new PointF(1.559144f, -0.08914f));
                pts.Add(new PointF(0.501046f, -0.144803f));
                pts.Add(new PointF(0.946707f, -0.434483f));
                pts.Add(new PointF(1.180412f, -0.879761f));
                pts.Add(new PointF(0.233704f, -0.445278f));
                pts.Add(new PointF(0.255993f, -1.047049f));
                pts.Add(new PointF(0.278256f, -4.330874f));
                pts.Add(new PointF(0.02226f, -3.283824f));
                pts.Add(new PointF(0.04455f, -9.255299f));
                pts.Add(new PointF(0.06682f, -15.224318f));
                pts.Add(new PointF(0f, 0f));
                pts.Add(new PointF(0.400904f, 0f));
                pts.Add(new PointF(0.400904f, 0f));
                pts.Add(new PointF(0f, 0f));
                pts.Add(new PointF(0f, 46.438076f));
                pts.Add(new PointF(0f, 46.438076f));
                pts.Add(new PointF(0.02227f, 0.37863f));
                pts.Add(new PointF(0.04453f, 0.75702f));
                pts.Add(new PointF(0.155945f, 1.10243f));
                pts.Add(new PointF(0.111414f, 0.34542f));
                pts.Add(new PointF(0.311735f, 0.65703f));
                pts.Add(new PointF(0.59023f, 0.93551f));
                pts.Add(new PointF(0.278495f, 0.27849f));
                pts.Add(new PointF(0.634776f, 0.52343f));
                pts.Add(new PointF(1.258432f, 0.66819f));
                pts.Add(new PointF(0.623655f, 0.14475f));
                pts.Add(new PointF(1.514693f, 0.18931f));
                pts.Add(new PointF(2.205104f, 0.13359f));
                pts.Add(new PointF(0.690412f, -0.0557f));
                pts.Add(new PointF(1.180544f, -0.21166f));
                pts.Add(new PointF(1.603563f, -0.51229f));
                pts.Add(new PointF(0.42302f, -0.30063f));
                pts.Add(new PointF(0.779612f, -0.74637f));
                pts.Add(new PointF(0.979945f, -1.22506f));
                pts.Add(new PointF(0.200332f, -0.47869f));
                pts.Add(new PointF(0.244906f, -0.99129f));
                pts.Add(new PointF(0.256035f, -5.49908f));
                pts.Add(new PointF(0.01113f, -4.5078f));
                pts.Add(new PointF(-0.01116f, -13.02035f));
                pts.Add(new PointF(-0.03343f, -21.528427f));
                pts.Add(new PointF(0f, 0f));
                pts.Add(new PointF(1.135896f, 0f));
                pts.Add(new PointF(1.135896f, 0f));
                pts.Add(new PointF(0f, 0f));
                pts.Add(new PointF(0.06682f, 26.593319f));
                pts.Add(new PointF(0.06682f, 26.593319f));
                pts.Add(new PointF(0.155907f, 0.35636f));
                pts.Add(new PointF(0.311758f, 0.71259f));
                pts.Add(new PointF(0.534567f, 1.02452f));
                pts.Add(new PointF(0.222809f, 0.31193f));
                pts.Add(new PointF(0.512247f, 0.57911f));
                pts.Add(new PointF(0.696002f, 0.75173f));
                pts.Add(new PointF(0.183755f, 0.17261f));
                pts.Add(new PointF(0.283959f, 0.27281f));
                pts.Add(new PointF(0.929992f, 0.31736f));
                pts.Add(new PointF(0.646033f, 0.0445f));
                pts.Add(new PointF(1.848747f, 0.0445f));
                pts.Add(new PointF(2.644967f, -0.0725f));
                pts.Add(new PointF(0.79622f, -0.117f));
                pts.Add(new PointF(1.186076f, -0.35091f));
                pts.Add(new PointF(1.497813f, -0.69619f));
                pts.Add(new PointF(0.311738f, -0.34528f));
                pts.Add(new PointF(0.545607f, -0.80188f));
                pts.Add(new PointF(0.640182f, -8.90332f));
                pts.Add(new PointF(0.09458f, -8.10143f));
                pts.Add(new PointF(0.05003f, -23.848082f));
                pts.Add(new PointF(0.0055f, -39.59471f));
                pts.Add(new PointF(0f, 0f));
                pts.Add(new PointF(0.467719f, 0f));
                pts.Add(new PointF(0.467719f, 0f));
                pts.Add(new PointF(0f, 0f));
                pts.Add(new PointF(0.06682f, 18.775684f));
                pts.Add(new PointF(0.06682f, 18.775684f));
                pts.Add(new PointF(0f, 0.155908f));
                pts.Add(new PointF(0f, 0.31155f));
                pts.Add(new PointF(0.111531f, 0.556932f));
                pts.Add(new PointF(0.11153f, 0.245383f));
                pts.Add(new PointF(0.333878f, 0.578904f));
                pts.Add(new PointF(0.634697f, 0.801694f));
                pts.Add(new PointF(0.300818f, 0.22279f));
                pts.Add(new PointF(0.679381f, 0.334132f));
                pts.Add(new PointF(1.247207f, 0.378652f));
                pts.Add(new PointF(0.567826f, 0.04452f));
                pts.Add(new PointF(1.325435f, 0.02224f));
                pts.Add(new PointF(1.893328f, -0.122588f));
                pts.Add(new PointF(0.567894f, -0.144825f));
                pts.Add(new PointF(0.946663f, -0.412191f));
                pts.Add(new PointF(1.169229f, -0.812923f));
                pts.Add(new PointF(0.222565f, -0.400732f));
                pts.Add(new PointF(0.289436f, -0.935697f));
                pts.Add(new PointF(0.311695f, -5.065137f));
                pts.Add(new PointF(0.02226f, -4.129439f));
                pts.Add(new PointF(-2.6e-05f, -11.862156f));
                pts.Add(new PointF(-0.05573f, -15.949114f));
                pts.Add(new PointF(-0.0557f, -4.086959f));
                pts.Add(new PointF(-0.144793f, -4.532425f));
                pts.Add(new PointF(-0.392484f, -5.086237f));
                pts.Add(new PointF(-0.247691f, -0.553812f));
                pts.Add(new PointF(-0.654349f, -1.21672f));
                pts.Add(new PointF(-1.199943f, -1.706649f));
                pts.Add(new PointF(-0.545594f, -0.48993f));
                pts.Add(new PointF(-1.230473f, -0.807312f));
                pts.Add(new PointF(-2.029458f, -0.96603f));
                pts.Add(new PointF(-0.798986f, -0.158718f));
                pts.Add(new PointF(-1.712087f, -0.158718f));
                pts.Add(new PointF(-3.394011f, -0.147579f));
                pts.Add(new PointF(-1.681925f, 0.01114f));
                pts.Add(new PointF(-4.131186f, 0.0334f));
                pts.Add(new PointF(-5.356304f, 0.04454f));
                pts.Add(new PointF(-1.225119f, 0.01114f));
                pts.Add(new PointF(-1.225124f, 0.01113f));
                pts.Add(new PointF(-2.672701f, 0.02227f));
                // With scale ≈ 1.0065, Left 52 and top 10, the start (38.264, 17.238) maps to
                // about (90.51, 27.35).
                PointF start = new PointF(38.264f * iconContainerMinSize, 17.238f * iconContainerMinSize);

                start.X += container.Left;
                start.Y += container.Top;

                PointF lastPoint = new PointF(start.X, start.Y);

                path.MoveTo(start.X, start.Y);

                PointF controlPoint1 = new PointF(lastPoint.X, lastPoint.Y);
                PointF controlPoint2 = new PointF(lastPoint.X, lastPoint.Y);
                PointF nextPoint = new PointF(lastPoint.X, lastPoint.Y);

                // Same segment loop. Because lastPoint and nextPoint become one object after the
                // first pass, the control points must still be computed before nextPoint is
                // written.
                for (int i = 0; i < pts.Count; i += 3)
                {
                    controlPoint1.X = lastPoint.X + (pts[i].X * iconContainerMinSize);
                    controlPoint1.Y = lastPoint.Y + (pts[i].Y * iconContainerMinSize);
                    controlPoint2.X = lastPoint.X + (pts[i + 1].X * iconContainerMinSize);
                    controlPoint2.Y = lastPoint.Y + (pts[i + 1].Y * iconContainerMinSize);
                    nextPoint.X = lastPoint.X + (pts[i + 2].X * iconContainerMinSize);
                    nextPoint.Y = lastPoint.Y + (pts[i + 2].Y * iconContainerMinSize);

                    path.CubicTo(controlPoint1.X, controlPoint1.Y, controlPoint2.X, controlPoint2.Y, nextPoint.X, nextPoint.Y);

                    lastPoint = nextPoint;
                }

                path.Close();

                list.Add(path);

                path = new Path();
                // The circle is centred at (40.001, 9.581) with radius 6.781 design units, using
                // the shifted Left, so it moves left with the outline.
                start.X = 40.001f * iconContainerMinSize;
                start.Y = 9.581f * iconContainerMinSize;

                start.X += container.Left;
                start.Y += container.Top;

                path.AddCircle(start.X, start.Y, 6.781f * iconContainerMinSize, Path.Direction.Ccw);

                list.Add(path);
            }
            catch (Exception ex)
            {
                // Same failure handling as the green builder: report the error and return the
                // partial list.
                BravodexAnalytics.HandleException("RedGreenManView", "_redManPaths", ex);
            }

            return list;
        }
    }
}
