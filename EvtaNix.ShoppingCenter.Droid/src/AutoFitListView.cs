/*
 * A ListView that measures its height as if it had unlimited room, so it grows to show all its
 * rows instead of scrolling them.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using System;
using Exception = Java.Lang.Exception;

namespace EvtaNix.ShoppingCenter.Droid
{
    public class AutoFitListView : ListView
    {

        public AutoFitListView(Context context) : base(context)
        {
            Initialize();
        }

        public AutoFitListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public AutoFitListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        void Initialize()
        {

        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            try
            {
                // The height spec is AT_MOST with a huge size; shifting MaxValue right by 2 keeps
                // it clear of the two top bits that a measure spec uses for the mode.
                base.OnMeasure(widthMeasureSpec, Android.Views.View.MeasureSpec.MakeMeasureSpec(Int32.MaxValue >> 2, Android.Views.MeasureSpecMode.AtMost));
            }
            catch
            {

            }

        }
    }
}
