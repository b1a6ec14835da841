using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Bravodex.Views
{
    /// <summary>
    /// RelativeLayout with a rounded frame drawn around its children. The frame colour can be
    /// animated to flash, like the result rows.
    /// </summary>
    public class FramedRelativeLayout : RelativeLayout, ValueAnimator.IAnimatorUpdateListener
    {
        Context _context;
        Paint paintFrame;
        RectF rectFrame = new RectF();
        int radius;
        int strokeWidth;

        public FramedRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
            OnStart();
        }

        public FramedRelativeLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            _context = context;
            OnStart();
        }

        /// <summary>
        /// Builds the frame paint; OnDraw and the flashes need it.
        /// </summary>
        public void OnStart()
        {
            // Radius 14 dp and stroke 2 dp are turned into pixels for this screen's density, so
            // the frame keeps its size on every screen.
            radius = Classes.UtilityClass.ConvertDpToPixels(14f, _context.Resources.DisplayMetrics.Density);
            strokeWidth = Classes.UtilityClass.ConvertDpToPixels(2f, _context.Resources.DisplayMetrics.Density);
            paintFrame = new Paint(PaintFlags.AntiAlias);
            paintFrame.SetStyle(Paint.Style.Stroke);
            paintFrame.StrokeWidth = strokeWidth;
            paintFrame.Color = new Color(_context.GetColor(Resource.Color.colorRoundRects));
        }

        /// <summary>
        /// Releases the paint; until OnStart builds a new one, OnDraw draws no frame.
        /// </summary>
        public void OnStop()
        {
            paintFrame.Dispose();
            paintFrame = null;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // Before the first layout the size is zero, so nothing is drawn.
            if (paintFrame != null && Width > 0 && Height > 0)
            {
                // A stroke is drawn centred on the rectangle's edge, so this inset keeps all of it
                // inside the view.
                rectFrame = new RectF(strokeWidth, strokeWidth, Width - strokeWidth, Height - strokeWidth);
                canvas.DrawRoundRect(rectFrame, radius, radius, paintFrame);
            }
        }

        /// <summary>
        /// Fades the frame from its normal colour to the bright gauge colour over 500 ms;
        /// FlashPhase2 fades it back.
        /// </summary>
        public ObjectAnimator FlashPhase1()
        {
            // The animator changes the Paint's colour, not the view's, and is returned unstarted,
            // so the caller decides when it plays.
            var anim = ObjectAnimator.OfObject(paintFrame, "color", new ArgbEvaluator(),
                new Java.Lang.Integer[] { new Java.Lang.Integer(Android.Support.V4.Content.ContextCompat.GetColor(_context, Resource.Color.colorRoundRects)),
                new Java.Lang.Integer(Android.Support.V4.Content.ContextCompat.GetColor(_context, Resource.Color.colorGaugeBright)) });
            anim.SetDuration(500);
            anim.AddUpdateListener(this);
            return anim;
        }

        public ObjectAnimator FlashPhase2()
        {
            var anim = ObjectAnimator.OfObject(paintFrame, "color", new ArgbEvaluator(),
                new Java.Lang.Integer[] { new Java.Lang.Integer(Android.Support.V4.Content.ContextCompat.GetColor(_context, Resource.Color.colorGaugeBright)),
                new Java.Lang.Integer(Android.Support.V4.Content.ContextCompat.GetColor(_context, Resource.Color.colorRoundRects)) });
            anim.SetDuration(500);
            anim.AddUpdateListener(this);
            return anim;
        }

        public void OnAnimationUpdate(ValueAnimator animation)
        {
            // A new Paint colour does not redraw the view by itself, so each animation step asks
            // for a fresh OnDraw.
            Invalidate();
        }
    }
}
