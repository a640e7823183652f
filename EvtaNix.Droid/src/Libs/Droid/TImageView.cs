/*
 * An Android ImageView that loads pictures with FFImageLoading, either from a URL or from the
 * application bundle, and reports start, success and error to an optional callback. Each load
 * stores its callback and sets the loading flag. Success or error clears the flag and posts the
 * callback to the main looper. StopLoadingImage uses the flag to decide whether to cancel work for
 * this view. Once DisposeEx has run, the Disposed flag makes later success or error handlers
 * return early, so a disposed view gets no callbacks and keeps its loading state.
 */
namespace EvtaNix.Libs.Droid;

using System;
using System.Threading.Tasks;
using EvtaNix.Libs.Extensions;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Widget;
using FFImageLoading;
using Java.Lang;
using Cache = FFImageLoading.Cache;
using Object = Java.Lang.Object;

public class TImageView : ImageView
{
    #region Declarations

    /// <summary>
    /// Set only by DisposeEx and checked first in every Success and Error handler.
    /// </summary>
    private bool Disposed = false;
    /// <summary>
    /// True from the start of a load until Success, Error or StopLoadingImage clears it.
    /// </summary>
    private bool loading;
    /// <summary>
    /// Only URL loads update this, so after an asset load ReloadBitmap still fetches the last URL.
    /// </summary>
    private string url;

    /// <summary>
    /// Replaced by every load call; ReloadBitmap passes the current one back in.
    /// </summary>
    private IImageLoadingCallback ImageCallback { get; set; }

    #endregion

    public TImageView(Context context) : base(context)
    {
        Initialize();
    }

    public TImageView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        Initialize();
    }

    public TImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
    {
        Initialize();
    }

    public TImageView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
        Initialize();
    }

    private void Initialize()
    {
    }

    /// <summary>
    /// Clears the disk cache that LoadImageFromUrlAsync fills.
    /// </summary>
    static public async Task ClearImageServiceChache()
    {
        await ImageService.Instance.InvalidateDiskCacheAsync();
    }

    public override void Draw(Canvas canvas)
    {
        if (Drawable is BitmapDrawable drawable)
        {
            Bitmap bitmap = drawable.Bitmap;
            // A null or recycled bitmap is not drawn, because Android's Canvas throws when drawing
            // a recycled bitmap.
            if (bitmap != null && !bitmap.IsRecycled)
            {
                try
                {
                    base.Draw(canvas);
                }
                catch { }
            }
        }
        else
        {
            try
            {
                base.Draw(canvas);
            }
            catch { }
        }
    }

    public virtual void DisposeEx()
    {
        // Cancels first so a running load is stopped before the callback is dropped and the view
        // is marked disposed.
        try
        {
            this.StopLoadingImage();
        }
        catch { }
        this.ImageCallback = null;
        Disposed = true;
    }

    public void Clear()
    {
        // Does nothing when no drawable is set.
        if (this.Drawable != null)
        {
            this.SetImageDrawable(null);
            this.Invalidate();
        }
    }

    public async Task LoadImageFromUrlAsync(string url, IImageLoadingCallback imageCallback = null)
    {
        this.url = url;
        ImageCallback = imageCallback;
        try
        {
            // Called on the caller's thread before the load begins.
            ImageCallback?.OnImageLoadStarted();
            loading = true;
            // Cached on disk with a one-day lifetime.
            await ImageService.Instance.LoadUrl(url, TimeSpan.FromDays(1))
                .WithCache(Cache.CacheType.Disk)
                .Success(() =>
                {
                    if (Disposed) return;
                    loading = false;
                    // Posted to the main looper so the callback runs on the UI thread, whatever
                    // thread runs Success.
                    new Handler(Looper.MainLooper).Post(new Runnable(() => { ImageCallback?.OnImageLoadSuccess(); }));
                })
                .Error((exception) =>
                {
                    if (Disposed) return;
                    loading = false;
                    new Handler(Looper.MainLooper).Post(new Runnable(() => { ImageCallback?.OnImageLoadError(); }));
                })
                .IntoAsync(this);
        }
        catch (System.Exception e)
        {
            System.Console.Write(e.Message);
            // Errors thrown while starting the load are reported directly on the caller's thread,
            // without posting.
            ImageCallback?.OnImageLoadError();
        }
    }

    public async Task LoadImageFromAssetlAsync(string filePath, IImageLoadingCallback imageCallback = null)
    {
        ImageCallback = imageCallback;
        try
        {
            ImageCallback?.OnImageLoadStarted();
            loading = true;
            await ImageService.Instance.LoadFileFromApplicationBundle(filePath)
                .Success(() =>
                {
                    if (Disposed) return;
                    loading = false;
                    new Handler(Looper.MainLooper).Post(new Runnable(() => { ImageCallback?.OnImageLoadSuccess(); }));
                })
                .Error((exception) =>
                {
                    if (Disposed) return;
                    loading = false;
                    new Handler(Looper.MainLooper).Post(new Runnable(() => { ImageCallback?.OnImageLoadError(); }));
                })
                .IntoAsync(this);
        }
        catch (System.Exception e)
        {
            System.Console.Write(e.Message);
            ImageCallback?.OnImageLoadError();
        }
    }

    public void ReloadBitmap()
    {
        // Without an earlier URL load there is nothing to reload.
        if (string.IsNullOrEmpty(url)) return;
        this.LoadImageFromUrlAsync(url, ImageCallback).RunAndContinue();
    }

    public void StopLoadingImage()
    {
        // When no load is marked as running, CancelWorkForView is not called.
        if (loading)
        {
            ImageService.Instance.CancelWorkForView(this);
            loading = false;
        }
    }
}
