/*
 * Tests ListenScrollChangesHelper on ScrollView and VerticalNestedScrollView, both at the default
 * API level and at LollipopMr1, where the helper goes through the ViewTreeObserver. Also tests how
 * ResizeAnimation interpolates sizes and two conversion extensions. Events records each change as
 * "change old->new" and each stop as "stop". Dispose resets the static SDK level that some tests
 * lower.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using EvtaNix.Libs.Droid;
using EvtaNix.Utils;
using Xunit;

namespace Droid.Tests
{
    public class ScrollAndAnimationTests : IDisposable
    {
        readonly Application ctx = new Application();
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test gets its own helper.
        /// </summary>
        readonly ListenScrollChangesHelper helper = new ListenScrollChangesHelper();

        sealed class Events : List<string>, IOnScrollChangeListenerCompat
        {
            /// <summary>
            /// Only the vertical position is recorded, since every test scrolls vertically.
            /// </summary>
            public void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY) => Add($"change {oldScrollY}->{scrollY}");
            public void OnScrollStop(View v) => Add("stop");
        }

        public void Dispose() => Build.VERSION.SdkInt = BuildVersionCodes.Tiramisu;

        [Fact]
        public void ScrollHelper_ReportsChangeAndStop_UntilTheViewIsRemoved()
        {
            var view = new ScrollView(ctx);
            var events = new Events();
            helper.AddViewToListen(view, events);

            view.ScrollTo(0, 100);
            // The small second move is expected to report a stop rather than a second change;
            // after RemoveViewToListen the move to 300 reports nothing.
            view.ScrollTo(0, 103);
            helper.RemoveViewToListen(view);
            view.ScrollTo(0, 300);

            Assert.Equal(new[] { "change 0->100", "stop" }, events);
        }

        [Fact]
        public void ScrollHelper_NestedScrollViewStopsAtEitherEnd()
        {
            var view = new VerticalNestedScrollView(ctx);
            var content = new LinearLayout(ctx);
            view.AddView(content);
            // A viewport 100 high over content 300 high gives a scroll range of 0 to 200.
            view.Layout(0, 0, 100, 100);
            content.Layout(0, 0, 100, 300);
            var events = new Events();
            helper.AddViewToListen(view, events);

            view.ScrollTo(0, 200);
            view.ScrollTo(0, 100);
            view.ScrollTo(0, 0);

            // Trace: 200 is the bottom end, so a change and then a stop; 100 lies inside the
            // range, so only a change; 0 is the top end, so a change and a stop.
            Assert.Equal(new[] { "change 0->200", "stop", "change 200->100", "change 100->0", "stop" }, events);
        }

        [Fact]
        public void ScrollHelper_BeforeApi23_WatchesTheTreeObserver()
        {
            // LollipopMr1 is API 22, below 23, which the test name ties to the tree observer path.
            Build.VERSION.SdkInt = BuildVersionCodes.LollipopMr1;
            var root = new LinearLayout(ctx);
            var a = new ScrollView(ctx);
            var b = new ScrollView(ctx);
            root.AddView(a);
            root.AddView(b);
            Events ea = new Events(), eb = new Events();
            helper.AddViewToListen(a, ea);
            helper.AddViewToListen(b, eb);

            a.ScrollTo(0, 50);
            helper.RemoveViewToListen(a);
            a.ScrollTo(0, 80);
            // b's own scroll comes after Clear, so it records no change; the test still expects
            // two stops for b, recorded while only a was scrolled in the shared tree.
            helper.Clear();
            b.ScrollTo(0, 90);

            Assert.Equal(new[] { "change 0->50" }, ea);
            Assert.Equal(new[] { "stop", "stop" }, eb);
        }

        [Fact]
        public void ScrollHelper_BeforeApi23_FollowsAViewIntoANewTree_UntilDisposed()
        {
            Build.VERSION.SdkInt = BuildVersionCodes.LollipopMr1;
            var view = new ScrollView(ctx);
            var events = new Events();
            helper.AddViewToListen(view, events);
            // Kept so the test can check that this observer is dead once the view moves into a new
            // parent.
            var old = view.ViewTreeObserver;

            new FrameLayout(ctx).AddView(view);
            view.Layout(0, 0, 10, 10);
            // The change still arrives after the move, so the helper has followed the view to the
            // new tree's observer.
            view.ScrollTo(0, 40);

            Assert.False(old.IsAlive);
            Assert.Equal(new[] { "change 0->40" }, events);

            // Once disposed, the helper has let go of the view: no callback reaches it.
            helper.DisposeEx();
            view.Layout(0, 0, 20, 20);
            view.ScrollTo(0, 90);
            Assert.Equal(new[] { "change 0->40" }, events);
        }

        [Fact]
        public void ResizeAnimation_SizesTheViewAtAGivenTime()
        {
            var view = new View(ctx) { LayoutParameters = new ViewGroup.LayoutParams(10, 40) };
            var animation = new ResizeAnimation(view) { Duration = 1000 };
            animation.SetParams(100, 300, 50, 150);

            // Time 0 starts the animation; at 500 of 1000 ms it is halfway: width 100 + (300 −
            // 100) × 0.5 = 200, height 50 + (150 − 50) × 0.5 = 100.
            animation.GetTransformation(0, new Transformation());
            animation.GetTransformation(500, new Transformation());
            Assert.Equal((200, 100), (view.LayoutParameters.Width, view.LayoutParameters.Height));
            // Each resize step is expected to request a new layout.
            Assert.True(view.IsLayoutRequested);

            // The two-argument form changes only the width: at 1000 ms the width reaches 300 while
            // the height stays at 100.
            animation.SetParams(100, 300);
            animation.GetTransformation(1000, new Transformation());
            Assert.Equal((300, 100), (view.LayoutParameters.Width, view.LayoutParameters.Height));
        }

        [Fact]
        public void Extensions_ToColor_KeepsEveryChannel()
        {
            // The eight hex digits are read as alpha first, so 80 11 22 33 gives A 0x80, R 0x11, G
            // 0x22 and B 0x33.
            var c = RGBColor.FromHex("80112233").ToColor();
            Assert.Equal((0x80, 0x11, 0x22, 0x33), (c.A, c.R, c.G, c.B));
        }

        [Fact]
        public void Extensions_JavaHolderRoundTrip_ConsumesTheHolder()
        {
            // The holder has a live handle until ToNetObject reads it, after which the handle is
            // zero, so a holder can be read only once.
            var holder = "x".ToJavaObject();
            Assert.NotEqual(IntPtr.Zero, holder.Handle);
            Assert.Equal("x", holder.ToNetObject<string>());
            Assert.Equal(IntPtr.Zero, holder.Handle);

            Assert.Equal(0, 0.ToJavaObject().ToNetObject<int>());
            // Null converts to null in both directions, while a plain Java.Lang.Object that does
            // not hold a value throws InvalidOperationException.
            Assert.Null(((string)null).ToJavaObject());
            Assert.Null(((Java.Lang.Object)null).ToNetObject<string>());
            Assert.Throws<InvalidOperationException>(() => new Java.Lang.Object().ToNetObject<string>());
        }
    }
}
