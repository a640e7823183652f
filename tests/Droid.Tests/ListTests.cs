/*
 * Tests AdapterBase through Rows, which makes a holder for each new row view and registers every
 * view it hands out, and tests OnClickEventListener. Checks row counts, that ReloadData picks up
 * items added to the same list, that releasing bitmaps, reloading bitmaps and disposing each reach
 * every holder exactly once, and that removing a view disposes its holder and clears its Tag.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using EvtaNix.Libs.Droid;
using EvtaNix.UI;
using Xunit;

namespace Droid.Tests
{
    public class ListTests
    {
        sealed class Item : ITableItem { public bool IsFooter => false; public void DisposeEx() { } }

        /// <summary>
        /// Counts each call so the tests can check that every holder got it exactly once; it
        /// derives from Java.Lang.Object so it can be stored as a view Tag.
        /// </summary>
        sealed class Holder : Java.Lang.Object, AdapterBase.IViewHolder
        {
            public int Disposed, Released, Reloaded;
            public void DisposeEx() => Disposed++;
            public void ReleaseBitmaps() => Released++;
            public void ReloadBitmaps() => Reloaded++;
        }

        sealed class Rows : AdapterBase
        {
            public readonly List<Holder> Holders = new List<Holder>();
            public Rows(Context c, List<ITableItem> items) : base(c, 0, items) { }
            public Rows(Context c) : base(c, 0) { }
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var view = convertView;
                // A holder is made only when no view is handed back for reuse, so Holders.Count
                // equals the number of views created; the Tag ties the view to its holder.
                if (view == null) { var h = new Holder(); Holders.Add(h); view = new TextView(Context) { Tag = h }; }
                // Registering the view is what lets ReleaseBitmaps, ReloadBitmaps, DisposeEx and
                // RemoveView reach its holder.
                AddView(view);
                return view;
            }
            /// <summary>
            /// Exposes the base class's RemoveView to the test.
            /// </summary>
            public void Drop(View v) => RemoveView(v);
        }

        sealed class Listener : IOnTableItemClickListener
        {
            public readonly List<ITableItem> Clicked = new List<ITableItem>();
            public void OnItemClick(ITableItem item) => Clicked.Add(item);
        }

        [Fact]
        public void AdapterBase_CountsRows_Reloads_AndDisposesEachHolderOnce()
        {
            var items = new List<ITableItem> { new Item(), new Item() };
            var rows = new Rows(new Application(), items);
            var list = new ListView(new Application()) { Adapter = rows };
            Assert.Equal(2, rows.Count);
            Assert.Equal(2, list.ChildCount);

            items.Add(new Item());
            // items is the same list given to the constructor; after ReloadData there are 3
            // holders and not 5, so the two existing views were handed back for reuse and only the
            // new row made a holder.
            rows.ReloadData();
            Assert.Equal(3, list.ChildCount);
            Assert.Equal(3, rows.Holders.Count);

            rows.ReleaseBitmaps();
            rows.ReloadBitmaps();
            rows.DisposeEx();
            Assert.True(rows.Disposed);
            // (1, 1, 1) for every holder: each of the three calls reached each holder once.
            Assert.All(rows.Holders, h => Assert.Equal((1, 1, 1), (h.Disposed, h.Released, h.Reloaded)));
        }

        [Fact]
        public void AdapterBase_WithoutItems_IsEmpty_AndRemovingARowDisposesItsHolder()
        {
            var rows = new Rows(new Application());
            Assert.Equal(0, rows.Count);

            // Works on an empty adapter with a null parent, which is enough to create and register
            // one holder.
            var view = rows.GetView(0, null, null);
            rows.Drop(view);
            Assert.Null(view.Tag);
            Assert.Equal(1, rows.Holders[0].Disposed);
            rows.DisposeEx();
            // Still 1: a holder already disposed by RemoveView is not disposed again by DisposeEx.
            Assert.Equal(1, rows.Holders[0].Disposed);
        }

        [Fact]
        public void OnClickEventListener_HandsTheItemToItsListener_UntilDisposed()
        {
            var item = new Item();
            var listener = new Listener();
            var click = new OnClickEventListener(item, listener);
            var view = new Button(new Application());
            view.SetOnClickListener(click);

            view.PerformClick();
            click.DisposeEx();
            // This click comes after DisposeEx, so it must not reach the listener; only the first
            // click is recorded.
            view.PerformClick();

            Assert.Equal(new ITableItem[] { item }, listener.Clicked);
        }
    }
}
