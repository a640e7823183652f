using Android.Content;
using Android.Util;
using AndroidX.Core.Widget;

namespace EvtaNix.Libs.Droid
{
    /// <summary>
    /// A nested scroll view that scrolls vertically; ListenScrollChangesHelper reports a stop when it
    /// reaches either end.
    /// </summary>
    public class VerticalNestedScrollView : NestedScrollView
    {
        public VerticalNestedScrollView(Context context) : base(context)
        {
        }

        public VerticalNestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public VerticalNestedScrollView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }
    }
}
