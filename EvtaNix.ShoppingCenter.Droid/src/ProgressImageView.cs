/*
 * Extends TImageView so it draws a grey ring in its centre while an image loads. LoadImageAsync
 * stores the placeholder and sets it directly for a null or empty URL. Otherwise it hands the URL
 * to LoadImageFromUrlAsync and passes itself as the callback argument. The three callback methods
 * switch IsLoading and invalidate the view, so Draw adds or removes the ring. The load-error
 * callback puts the stored placeholder back.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Util;
using EvtaNix.Libs.Droid;
using EvtaNix.Libs.Extensions;

namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// A TImageView that draws a spinning arc while its image loads and shows the placeholder when
    /// there is no image or the load fails.
    /// </summary>
    public class ProgressImageView : TImageView, IImageLoadingCallback
    {
        private Paint spinnerPaint;
        /// <summary>
        /// Kept from the last LoadImageAsync call, because OnImageLoadError has no other way to
        /// know it.
        /// </summary>
        private int placeholderResId;

        private bool IsLoading { get; set; }

        public ProgressImageView(Context context) : base(context)
        {
            Initialize();
        }

        public ProgressImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public ProgressImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        void Initialize()
        {
            spinnerPaint = new Paint(PaintFlags.AntiAlias);
            spinnerPaint.Color = Color.Argb(255, 128, 128, 128);
            spinnerPaint.SetStyle(Paint.Style.Stroke);
            // Three density-independent pixels; on a density of 2 the stroke is 6 pixels wide.
            spinnerPaint.StrokeWidth = 3 * Resources.DisplayMetrics.Density;
        }

        public void LoadImage(string url, int placeholderResId)
        {
            // Starts the load without awaiting, for callers such as adapters that bind
            // synchronously.
            LoadImageAsync(url, placeholderResId).RunAndContinue();
        }

        public async Task LoadImageAsync(string url, int placeholderResId)
        {
            this.placeholderResId = placeholderResId;
            // No URL means no load and no callbacks, so IsLoading stays as it was and the
            // placeholder shows at once.
            if (string.IsNullOrEmpty(url))
            {
                SetImageResource(placeholderResId);
                return;
            }

            await LoadImageFromUrlAsync(url, this);
        }

        public void OnImageLoadStarted()
        {
            IsLoading = true;
            // Invalidate forces Draw to run again, so the ring appears or disappears at once.
            Invalidate();
        }

        public void OnImageLoadSuccess()
        {
            IsLoading = false;
            Invalidate();
        }

        public void OnImageLoadError()
        {
            IsLoading = false;
            SetImageResource(placeholderResId);
            Invalidate();
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            if (IsLoading)
            {
                // The spinner: a ring in the middle of the view.
                canvas.DrawCircle(Width / 2f, Height / 2f, 12 * Resources.DisplayMetrics.Density, spinnerPaint);
            }
        }
    }
}
