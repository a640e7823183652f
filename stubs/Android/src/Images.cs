// Stands in for the Android platform: FFImageLoading's ImageService fetching image bytes over HTTP into an ImageView.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;

namespace FFImageLoading.Cache
{
  public enum CacheType { All, Memory, Disk, None }
}

namespace FFImageLoading.Views
{
  public partial class ImageViewAsync : ImageView
  {
    public ImageViewAsync(Android.Content.Context context) : base(context) { }
  }
}

namespace FFImageLoading
{
  /// <summary>Loads images (URL or app file) into views, keeping downloaded bytes in a cache for their time to live.</summary>
  public partial class ImageService
  {
    public static ImageService Instance { get; } = new ImageService();
    internal static readonly HttpClient Http = new HttpClient();
    internal readonly Dictionary<string, (byte[] bytes, DateTime until)> Stored = new Dictionary<string, (byte[], DateTime)>();
    internal readonly ConditionalWeakTable<ImageView, CancellationTokenSource> Loads = new ConditionalWeakTable<ImageView, CancellationTokenSource>();

    public Work.TaskParameter LoadUrl(string url, TimeSpan? cacheDuration = null)
      => new Work.TaskParameter(this, url, true, cacheDuration ?? TimeSpan.FromDays(30));

    /// <summary>A file shipped with the app (under the app folder).</summary>
    public Work.TaskParameter LoadFileFromApplicationBundle(string filePath)
      => new Work.TaskParameter(this, System.IO.Path.Combine(AppContext.BaseDirectory, filePath), false, TimeSpan.Zero);

    public Task InvalidateDiskCacheAsync() { lock (Stored) Stored.Clear(); return Task.CompletedTask; }

    public void CancelWorkForView(ImageView view) { if (Loads.TryGetValue(view, out var cts)) cts.Cancel(); }
  }
}

namespace FFImageLoading.Work
{
  public partial class TaskParameter
  {
    readonly ImageService service;
    readonly string path;
    readonly bool web;
    readonly TimeSpan duration;
    Cache.CacheType cacheType = FFImageLoading.Cache.CacheType.All;
    Action success;
    Action<Exception> error;

    internal TaskParameter(ImageService service, string path, bool web, TimeSpan duration) { this.service = service; this.path = path; this.web = web; this.duration = duration; }

    public TaskParameter WithCache(Cache.CacheType cacheType) { this.cacheType = cacheType; return this; }
    public TaskParameter Success(Action action) { success = action; return this; }
    public TaskParameter Error(Action<Exception> action) { error = action; return this; }

    /// <summary>Fetches and decodes the image, sets it on the view and reports Success or Error; a cancelled load reports nothing.</summary>
    public async Task IntoAsync(ImageView view)
    {
      // A new load for the view replaces the one still running; the result comes back on the caller's thread.
      if (service.Loads.TryGetValue(view, out var previous)) previous.Cancel();
      var cts = new CancellationTokenSource();
      service.Loads.AddOrUpdate(view, cts);
      Bitmap bitmap;
      try
      {
        var bytes = await Fetch(cts.Token);
        bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length) ?? throw new InvalidDataException("Not an image: " + path);
      }
      catch (OperationCanceledException) when (cts.IsCancellationRequested) { return; }
      catch (Exception e) { error?.Invoke(e); return; }
      if (cts.IsCancellationRequested) return;
      view.SetImageDrawable(new BitmapDrawable(view.Resources, bitmap));
      success?.Invoke();
    }

    async Task<byte[]> Fetch(CancellationToken token)
    {
      if (!web) return await File.ReadAllBytesAsync(path, token).ConfigureAwait(false);
      bool cached = cacheType != FFImageLoading.Cache.CacheType.None;
      lock (service.Stored)
        if (cached && service.Stored.TryGetValue(path, out var hit) && hit.until > DateTime.UtcNow) return hit.bytes;
      using var response = await ImageService.Http.GetAsync(path, token).ConfigureAwait(false);
      response.EnsureSuccessStatusCode();
      var bytes = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
      if (cached) lock (service.Stored) service.Stored[path] = (bytes, DateTime.UtcNow + duration);
      return bytes;
    }
  }
}
