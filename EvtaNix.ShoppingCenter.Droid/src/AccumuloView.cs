/*
 * Draws a horizontal progress bar of reward thresholds, with a "pt" label under each step, filled
 * up to CurPoints. SetAwardSteps stores the thresholds after a leading 0 and rebuilds the labels
 * as weighted LinearLayout children. OnMeasure turns the measured width and the thresholds into
 * two paths, and DispatchDraw paints them over the children. The paths are rebuilt only while
 * measuring, so a new CurPoints shows after the next layout pass, not after Invalidate alone.
 * DisposeEx releases the native paths and paints.
 */
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using EvtaNix.Libs.Droid;
using System;
using System.Collections.Generic;
using EvtaNix.UI;
using Android.Provider;
using AndroidX.Core.App;
using Android.Util;
using Android.Graphics.Drawables;
using Exception = Java.Lang.Exception;

namespace EvtaNix.ShoppingCenter.Droid
{
	public class AccumuloView : LinearLayout
	{
        /// <summary>
        /// Rebuilt in each OnMeasure; it is the filled part up to CurPoints and is drawn over
        /// backgroundPath.
        /// </summary>
        Path foregroundPath;
        Path backgroundPath;
        Android.Graphics.Paint bgPaint;
        Android.Graphics.Paint fgPaint;
        RectF rectF;
        TextView[] labels;

        /// <summary>
        /// Step thresholds, always starting with 0 for the left end of the bar; the rest come from
        /// SetAwardSteps in the order given.
        /// </summary>
        List<int> Values = new List<int>();
        public int CurPoints { get; set; }

        List<TextView> textViewList = new List<TextView>();

        /// <summary>
        /// Bar thickness in pixels. Initialize replaces the 24 with 8 dp, and both the bar height
        /// and the label top margins derive from it.
        /// </summary>
        float progressH = 24;

        public AccumuloView(Context context) : base(context)
        {
            Initialize();
        }

        public AccumuloView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(attrs);
        }

        public AccumuloView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(attrs);
        }

        void Initialize(IAttributeSet attrs = null)
        {
            rectF = new RectF();

            // The white bar background; the foreground paint is made in OnMeasure instead, taking
            // the theme's primary color each time.
            bgPaint = new Paint(PaintFlags.AntiAlias);
            bgPaint.Color = Color.White;
            bgPaint.SetStyle(Paint.Style.Fill);

            float density = Resources.DisplayMetrics.Density;
            progressH = 8 * density;

            // Keeps a single 0 step until SetAwardSteps is called.
            Values.Add(0);
        }

        public void DisposeEx()
        {
            foregroundPath?.Dispose();
            backgroundPath?.Dispose();
            bgPaint?.Dispose();
            fgPaint?.Dispose();

            foregroundPath = null;
            backgroundPath = null;
            bgPaint = null;
            fgPaint = null;
        }

        public void SetAwardSteps(int[] points)
        {
            // Example: points {100, 200} give Values 0, 100, 200.
            Values.Clear();
            Values.Add(0);

            foreach (int item in points)
                Values.Add(item);

            UpdateView();
        }

        void UpdateView()
        {
            //remove old labels
            foreach (TextView item in textViewList)
            {
                RemoveView(item);
                item.Dispose();
            }
            textViewList.Clear();

            float density = Resources.DisplayMetrics.Density;
            // Every label but the last has weight 1, so the n-1 gaps between n values share the
            // width equally and the weight-0 last label sits at the right end.
            WeightSum = Values.Count - 1;

            for (int i = 0; i < Values.Count; i++)
            {
                TextView textView = new TextView(Context);
                textView.Text = Values[i].ToString() + "pt";
                textView.TextSize = 12;
                textView.SetTextColor(Color.White);

                Android.Widget.LinearLayout.LayoutParams layoutParams = null;
                if (i < Values.Count - 1)
                {
                    layoutParams = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.WrapContent, Android.Widget.LinearLayout.LayoutParams.WrapContent, 1);

                    // Only labels before the second to last get a 10 dp right margin; with values
                    // 0, 100, 200 just the 0pt label has one.
                    if (i < Values.Count - 2)
                    {
                        layoutParams.RightMargin = System.Convert.ToInt32(10 * density);
                    }
                }
                else
                {
                    layoutParams = new Android.Widget.LinearLayout.LayoutParams(Android.Widget.LinearLayout.LayoutParams.WrapContent, Android.Widget.LinearLayout.LayoutParams.WrapContent, 0);
                }
                // Places every label 5 dp below the bar, which DispatchDraw paints at the top of
                // the view.
                layoutParams.TopMargin = System.Convert.ToInt32(progressH + (5 * density));
                textView.LayoutParameters = layoutParams;

                AddView(textView);
                textViewList.Add(textView);
            }

            Invalidate();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            int w = Android.Views.View.MeasureSpec.GetSize(widthMeasureSpec);
            // The bar spans the full measured width and is progressH tall from the top.
            rectF.Set(0, 0, w, progressH);

            fgPaint?.Dispose();
            fgPaint = new Paint(PaintFlags.AntiAlias);
            fgPaint.SetStyle(Paint.Style.Fill);
            fgPaint.Color = ThemeManager.SharedInstance.PrimaryColor.ToColor();

            // Round caps have a radius of half the bar height, and the connecting band is half as
            // tall, centered vertically. Example: width 300 px, bar 24 px and values 0, 100, 200
            // give radius 12, band from 6 to 18, stepWidth 138 and circle centers at 12, 150 and
            // 288.
            var radius = rectF.Height() / 2.0f;
            var bandHeight = rectF.Height() / 2.0f;
            var bandTop = rectF.Top + (rectF.Height() / 2.0f) - bandHeight / 2.0f;
            var stepWidth = (rectF.Width() - radius * 2.0f) / (Values.Count - 1);

            if (backgroundPath != null)
                backgroundPath.Dispose();
            backgroundPath = new Path();
            backgroundPath.AddRect(rectF.Left + radius, bandTop, rectF.Right - radius, bandTop + bandHeight, Path.Direction.Cw);
            for (int i = 0; i < Values.Count; i++)
            {
                backgroundPath.AddCircle(rectF.Left + stepWidth * i + (radius), rectF.CenterY(), radius, Path.Direction.Cw);
            }

            if (foregroundPath != null)
                foregroundPath.Dispose();
            foregroundPath = new Path();
            for (int i = 0; i < Values.Count; i++)
            {

                // Each reached threshold adds its circle and the full band segment from the
                // previous circle; reaching a threshold exactly ends the fill there.
                if (CurPoints >= Values[i])
                {
                    foregroundPath.AddCircle(rectF.Left + stepWidth * i + (radius), rectF.CenterY(), radius, Path.Direction.Cw);
                    if (i > 0)
                    {
                        foregroundPath.AddRect(rectF.Left + stepWidth * (i - 1) + (radius), bandTop, rectF.Left + (radius) + stepWidth * i, bandTop + bandHeight, Path.Direction.Cw);
                    }

                    if (CurPoints == Values[i])
                        break;
                }
                else if (i > 0)
                {
                    // Fraction of the current segment reached. Example: thresholds 100 and 200
                    // with 150 points fill half of stepWidth. The divisor is never zero here,
                    // because Values[i-1] <= CurPoints < Values[i].
                    float partialWidth = ((CurPoints - Values[i - 1]) * stepWidth) / (Values[i] - Values[i - 1]);
                    foregroundPath.AddRect(rectF.Left + stepWidth * (i - 1) + (radius), bandTop, rectF.Left + (radius) + stepWidth * (i - 1) + partialWidth, bandTop + bandHeight, Path.Direction.Cw);

                    break;
                }
            }
        }

        protected override void DispatchDraw(Canvas canvas)
        {
            base.DispatchDraw(canvas);

            // Drawn after the children, so the bar lies on top; it needs the paths and fgPaint
            // that OnMeasure creates.
            canvas.DrawPath(backgroundPath, bgPaint);
            canvas.DrawPath(foregroundPath, fgPaint);
        }
    }
}
