/*
 * Draws a horizontal row of filled circles, one for each page and centred in the view, with the
 * circle at the current index painted darker than the rest. Setting either property asks for a
 * redraw, and OnDraw lays the dots out from the screen density.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// A row of dots under a pager, one for each page; the dot of the current page is filled.
    /// </summary>
    public class SimpleViewPagerIndicator : View
    {
        private int pages;
        private int pageIndex;
        private Paint dotPaint;
        private Paint currentPaint;

        public SimpleViewPagerIndicator(Context context) : base(context)
        {
            Initialize();
        }

        public SimpleViewPagerIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        /// <summary>
        /// Both constructors call this, so the two paints exist before the first OnDraw: opaque
        /// light grey for the other dots and opaque dark grey for the current one.
        /// </summary>
        void Initialize()
        {
            dotPaint = new Paint(PaintFlags.AntiAlias);
            dotPaint.Color = Color.Argb(255, 200, 200, 200);
            dotPaint.SetStyle(Paint.Style.Fill);
            currentPaint = new Paint(PaintFlags.AntiAlias);
            currentPaint.Color = Color.Argb(255, 64, 64, 64);
            currentPaint.SetStyle(Paint.Style.Fill);
        }

        public int Pages
        {
            get => pages;
            set
            {
                pages = value;
                // Keeps the index inside the new count, so lowering the count below the current
                // page sends it back to the first dot.
                if (pageIndex >= pages)
                    pageIndex = 0;
                Invalidate();
            }
        }

        public int PageIndex
        {
            get => pageIndex;
            set
            {
                // An index outside 0 to Pages-1 leaves every dot drawn in the light paint.
                pageIndex = value;
                Invalidate();
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            float density = Resources.DisplayMetrics.Density;
            // Sizes are in dp. With density 2 and 3 pages, radius is 8 px and step is 32 px, so
            // the dots sit at Width/2-32, Width/2 and Width/2+32. With 0 pages nothing is drawn.
            float radius = 4 * density;
            float step = 16 * density;
            // The dots are centred as a group in the view.
            float x = Width / 2f - (pages - 1) * step / 2f;
            float y = Height / 2f;
            for (int i = 0; i < pages; i++)
                canvas.DrawCircle(x + i * step, y, radius, i == pageIndex ? currentPaint : dotPaint);
        }
    }
}
