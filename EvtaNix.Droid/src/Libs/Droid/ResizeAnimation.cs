/*
 * Animates a view's width, and optionally its height, by writing interpolated sizes into its
 * layout parameters on each frame and then requesting a layout. Call SetParams before the
 * animation starts.
 */
using Android.Views;
using Android.Views.Animations;
using Android.OS;
using Android.App;

namespace EvtaNix.Libs.Droid
{
	public class ResizeAnimation : Animation
	{
		private int startWidth;
		private int deltaWidth;

		private int startHeight;
		private int deltaHeight ;

		private View view;

		public ResizeAnimation (View v)
		{
            view = v;
		}


        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            // For example, start 100, end 300 and interpolatedTime 0.5 give 100 + 200 * 0.5 = 200.
            view.LayoutParameters.Width = (int)(startWidth + deltaWidth * interpolatedTime);
            // A start height of -1, the default, leaves the height alone, so SetParams(100, 300)
            // animates only the width.
            if (startHeight != -1)
            {
                view.LayoutParameters.Height = (int)(startHeight + deltaHeight * interpolatedTime);
            }
            view.RequestLayout();
        }

        public void SetParams(int startW, int endW, int startH = -1, int endH = -1)
        {
            this.startWidth = startW;
            this.deltaWidth = endW - this.startWidth;
            this.startHeight = startH;
            this.deltaHeight = endH - this.startHeight;
        }

        public override bool WillChangeBounds()
        {
            return true;
        }
	}
}
