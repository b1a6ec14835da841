/*
 * Turns Android gesture callbacks into three events: a confirmed single tap, which passes its
 * MotionEvent on, and left or right swipes. It is meant to be registered as a GestureDetector
 * listener; the view given to the constructor is only stored.
 */
using Android.Views;
using System;

namespace Bravodex.Classes
{
    public class SwipeDetector : GestureDetector.SimpleOnGestureListener
    {
        private View parentView;
        public EventHandler<MotionEvent> OnSingleTapEvent;
        public EventHandler OnSwipeLeft;
        public EventHandler OnSwipeRight;

        public SwipeDetector(View view)
        {
            this.parentView = view;
        }
        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            OnSingleTapEvent?.Invoke(this, e);
            return true;
        }
        /// <summary>
        /// Direction comes only from the X positions of the fling's start and end. Speed and
        /// vertical travel are ignored. When either event is null or X did not change, the base
        /// handler decides.
        /// </summary>
        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if ((e1 != null) && (e2 != null))
            {
                if (e1.GetX() < e2.GetX())
                {
                    OnSwipeRight?.Invoke(this, new EventArgs());
                    return true;
                }
                if (e1.GetX() > e2.GetX())
                {
                    OnSwipeLeft?.Invoke(this, new EventArgs());
                    return true;
                }
            }
            return base.OnFling(e1, e2, velocityX, velocityY);
        }
    }
}
