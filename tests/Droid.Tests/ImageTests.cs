/*
 * Tests TImageView loading images from a TestServer, with a callback that records the name of each
 * event in order. Device.Pump runs the queued UI work, which is where the callbacks fire and the
 * drawable is set. Covers reloading from the cache, reloading after the cache is cleared, failed
 * loads, results that arrive after DisposeEx, and a reload with no URL.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics.Drawables;
using AndroidStub;
using EvtaNix.Libs.Droid;
using Xunit;

namespace Droid.Tests
{
    public class ImageTests : IDisposable
    {
        readonly TestServer server = new TestServer();
        readonly Calls calls = new Calls();
        readonly TImageView view = new TImageView(new Application());

        sealed class Calls : List<string>, IImageLoadingCallback
        {
            public void OnImageLoadStarted() => Add("started");
            public void OnImageLoadSuccess() => Add("success");
            public void OnImageLoadError() => Add("error");
        }

        public void Dispose() => server.Dispose();

        static void Pump() => Device.Pump(TimeSpan.FromMilliseconds(100));

        /// <summary>
        /// Pumps until the given number of events is recorded or 10 s pass; it does not fail on
        /// timeout itself, so the assertion that follows reports the failure.
        /// </summary>
        void PumpUntil(int callCount)
        {
            var until = DateTime.UtcNow.AddSeconds(10);
            while (calls.Count < callCount && DateTime.UtcNow < until) Pump();
        }

        [Fact]
        public async Task LoadsAUrlIntoTheView_AndReloadRepeatsIt()
        {
            // Png writes only the header bytes; the test expects a 4 × 3 bitmap, so the size is
            // taken from those bytes.
            server.Files["/a.png"] = TestServer.Png(4, 3);
            await view.LoadImageFromUrlAsync(server.Root + "a.png", calls);
            PumpUntil(2);
            var bitmap = ((BitmapDrawable)view.Drawable).Bitmap;
            Assert.Equal((4, 3), (bitmap.Width, bitmap.Height));

            // Clear drops the drawable, but the view keeps its URL for ReloadBitmap to reuse.
            view.Clear();
            view.ReloadBitmap();
            PumpUntil(4);
            Assert.Equal(new[] { "started", "success", "started", "success" }, calls);
            Assert.NotNull(view.Drawable);
            // Still one hit: the reload was served from the image cache and not from the server.
            Assert.Equal(1, server.Hits["/a.png"]);

            // Once the cache is cleared, the next reload has to go to the server again, which
            // makes the second hit.
            await TImageView.ClearImageServiceChache();
            view.ReloadBitmap();
            PumpUntil(6);
            Assert.Equal("success", calls[5]);
            Assert.Equal(2, server.Hits["/a.png"]);
        }

        [Theory]
        [InlineData("missing.png")]
        [InlineData("text.png")]
        public async Task AFailedLoad_CallsBackError(string name)
        {
            // text.png exists but is not an image and missing.png gets a 404; both cases are
            // expected to give started, then error, and no drawable.
            server.Files["/text.png"] = new byte[] { 1, 2, 3, 4 };
            await view.LoadImageFromUrlAsync(server.Root + name, calls);
            PumpUntil(2);
            Assert.Equal(new[] { "started", "error" }, calls);
            Assert.Null(view.Drawable);
        }

        [Fact]
        public void AfterDisposeEx_LateResultsAreDropped()
        {
            server.Files["/late.png"] = TestServer.Png(1, 1);
            // Not awaited: DisposeEx runs while the load is still in flight, then Wait and Pump
            // let any late result arrive; only "started" may be recorded.
            var load = view.LoadImageFromUrlAsync(server.Root + "late.png", calls);
            view.DisposeEx();
            load.Wait();
            Pump();
            Assert.Equal(new[] { "started" }, calls);
        }

        [Fact]
        public void ReloadWithoutAUrl_DoesNothing()
        {
            view.ReloadBitmap();
            Pump();
            // No hits at all shows that no request was made.
            Assert.Empty(server.Hits);
        }
    }
}
