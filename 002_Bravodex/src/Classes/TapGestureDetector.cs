/*
 * Reports touch-down and single-tap-up gestures through one callback supplied at construction,
 * tagging each TapEventArgs with which of the two happened. Both overrides return true even
 * without a handler, and a true result from OnDown is what lets Android's GestureDetector go on to
 * deliver the later tap callbacks.
 */
using Android.Runtime;
using Android.Views;
using System;

namespace Bravodex.Classes
{
    public enum TapEventAction
    {
        Down,
        SingleTapUp
    }

    public delegate void TapEventDelegate(TapEventArgs args);

    public class TapEventArgs : EventArgs
    {
        public TapEventAction Action;
    }

    public class TapGestureDetector : GestureDetector.SimpleOnGestureListener
    {
        TapEventDelegate _handler;

        public TapGestureDetector(TapEventDelegate handler)
        {
            _handler = handler;
        }

        public override bool OnDown(MotionEvent e)
        {
            var args = new TapEventArgs
            {
                Action = TapEventAction.Down
            };
            _handler?.Invoke(args);
            return true;
        }

        public override bool OnSingleTapUp(MotionEvent e)
        {

            var args = new TapEventArgs
            {
                Action = TapEventAction.SingleTapUp
            };
            _handler?.Invoke(args);
            return true;
        }
    }
}
