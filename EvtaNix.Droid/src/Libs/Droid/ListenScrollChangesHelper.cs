/*
 * Delivers scroll-change and scroll-stop callbacks for Android views through one compat listener
 * interface, with the path chosen by platform level. On API 23 and above, each view gets its own
 * OnScrollChangeListenerAdapter. Below that, one shared ObserverOnScrollChangedListener is hooked
 * on each view's ViewTreeObserver and compares every registered view's offset with the last one
 * stored in its Item. The weak map of registered views is the state both paths share, and
 * LayoutChangeListener keeps the shared listener attached when a view's observer changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Util;
using static Android.Views.View;
using static Android.Views.ViewTreeObserver;

namespace EvtaNix.Libs.Droid
{
    public class ListenScrollChangesHelper
    {
        #region Private fields

        /// <summary>
        /// One instance serves every view on the pre-API-23 path, so it may be detached from an
        /// observer only when no other registered view still uses that observer.
        /// </summary>
        private ObserverOnScrollChangedListener mObserverOnScrollChangedListener;
        private LayoutChangeListener mLayoutChangeListener;

        /**
         * View [ViewItem] object, {Observer, ScrollPosition, OnScrollChangeListener}
         */
        private WeakHashMap mViewToListenerMap = new WeakHashMap();

        #endregion

        #region Constructor

        public ListenScrollChangesHelper()
        {
            // Both inner listeners keep a reference back to this helper so their callbacks can
            // read the shared view map.
            mObserverOnScrollChangedListener = new ObserverOnScrollChangedListener(this);
            mLayoutChangeListener = new LayoutChangeListener(this);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Detaches every registered view first, so no callback reaches the inner listeners once
        /// they have lost their owner.
        /// </summary>
        public void DisposeEx()
        {
            Clear();

            mObserverOnScrollChangedListener?.DisposeEx();
            mObserverOnScrollChangedListener = null;

            mLayoutChangeListener?.DisposeEx();
            mLayoutChangeListener = null;
        }

        public void AddViewToListen(View view, IOnScrollChangeListenerCompat listener)
        {
            if (view == null || listener == null)
                return;

            try
            {
                // View.SetOnScrollChangeListener exists only from API 23, so older devices fall
                // back to the tree observer.
                if (UseNativeScrollChangeListener())
                {
                    view.SetOnScrollChangeListener(new OnScrollChangeListenerAdapter(listener));
                    // The adapter needs no stored state, so the view is recorded with a null value
                    // only so that RemoveViewToListen and Clear can find it.
                    mViewToListenerMap.Put(view, null);
                }
                else
                { 
                    // Hooks are attached only for a view new to the map; removing before adding
                    // keeps each listener registered once even if it was added earlier.
                    if (!mViewToListenerMap.ContainsKey(view))
                    {
                        view.ViewTreeObserver.RemoveOnScrollChangedListener(mObserverOnScrollChangedListener);
                        view.ViewTreeObserver.AddOnScrollChangedListener(mObserverOnScrollChangedListener);
                        view.RemoveOnLayoutChangeListener(mLayoutChangeListener);
                        view.AddOnLayoutChangeListener(mLayoutChangeListener);
                    }

                    // The current offset becomes the baseline for the first comparison, so adding
                    // a registered view again resets its baseline and replaces its listener.
                    Item item = new Item(new Point(view.ScrollX, view.ScrollY), listener, view.ViewTreeObserver);
                    mViewToListenerMap.Put(view, item);
                }
            }
            catch { }
        }

        public void RemoveViewToListen(View view)
        {
            // An empty map means nothing is registered, so the listener clean-up is skipped as
            // well.
            if (view == null || mViewToListenerMap.Size() == 0)
                return;

            try
            {
                view.RemoveOnLayoutChangeListener(mLayoutChangeListener);

                if (UseNativeScrollChangeListener())
                {
                    view.SetOnScrollChangeListener(null);
                }
                else if (!HaveAnotherViewWithSameObserver(view))
                {
                    // The observer listener is shared, so it stays on an observer that another
                    // registered view still scrolls through.
                    view.ViewTreeObserver.RemoveOnScrollChangedListener(mObserverOnScrollChangedListener);
                }

                mViewToListenerMap.Remove(view);
            }
            catch { }
        }

        public void Clear()
        {
            // Keys are copied to a list first because RemoveViewToListen removes entries from the
            // map while the loop runs.
            foreach (View view in mViewToListenerMap.KeySet().Cast<View>().ToList())
                RemoveViewToListen(view);
        }

        #endregion

        #region Private methods

        private bool HaveAnotherViewWithSameObserver(View view)
        {
            JavaDictionary<View, Item> hashMap =
                    new JavaDictionary<View, Item>(mViewToListenerMap.Handle, JniHandleOwnership.DoNotRegister);
            foreach (KeyValuePair<View, Item> entry in hashMap)
            {
                // Two views in the same window report one ViewTreeObserver, so removing the first
                // keeps the listener alive for the second.
                if (entry.Key != view && entry.Key.ViewTreeObserver == view.ViewTreeObserver)
                    return true;
            }
            return false;
        }

        private static void SafeAddOnScrollChangeListener(ViewTreeObserver observer, IOnScrollChangedListener listener)
        {
            // Adding to or removing from an observer that is no longer alive throws, so a dead
            // observer is skipped.
            if (observer.IsAlive)
                observer.AddOnScrollChangedListener(listener);
        }

        private static void SafeRemoveOnScrollChangeListener(ViewTreeObserver observer, IOnScrollChangedListener listener)
        {
            if (observer.IsAlive)
                observer.RemoveOnScrollChangedListener(listener);
        }

        private static bool UseNativeScrollChangeListener()
        {
            return Build.VERSION.SdkInt >= BuildVersionCodes.M;
        }

        #endregion

        #region Private classes

        /// <summary>
        /// Per-view state for the pre-API-23 path: last seen offset, the caller's listener and the
        /// observer that holds the shared listener.
        /// </summary>
        public class Item : Java.Lang.Object
        {
            /// <summary>
            /// The Point's X and Y are changed in place after each event, so the private setter
            /// does not freeze the stored offset.
            /// </summary>
            public Point ScrollPosition
            {
                get; private set;
            }

            public ViewTreeObserver Observer
            {
                get; set;
            }

            public IOnScrollChangeListenerCompat Listener
            {
                get; private set;
            }

            public Item(Point scrollPosition, IOnScrollChangeListenerCompat listener, ViewTreeObserver observer)
            {
                ScrollPosition = scrollPosition;
                Listener = listener;
                Observer = observer;
            }
        }

        public class ObserverOnScrollChangedListener : Java.Lang.Object, IOnScrollChangedListener
        {
            ListenScrollChangesHelper owner;

            public ObserverOnScrollChangedListener(ListenScrollChangesHelper owner)
            {
                this.owner = owner;
            }

            public void DisposeEx()
            {
                owner = null;
            }

            /// <summary>
            /// The observer reports only that something in its tree scrolled, not which view, so
            /// every registered view is checked against its stored offset.
            /// </summary>
            public void OnScrollChanged()
            {
                JavaDictionary<View, Item> hashMap =
                    new JavaDictionary<View, Item>(owner.mViewToListenerMap.Handle, JniHandleOwnership.DoNotRegister);
                foreach (KeyValuePair<View, Item> entry in hashMap)
                {
                    View view = entry.Key;
                    Item item = entry.Value;

                    int x = view.ScrollX;
                    int y = view.ScrollY;
                    int lastX = item.ScrollPosition.X;
                    // A step of at most 2 pixels on both axes counts as a stop: from (0,100) to
                    // (0,101) reports OnScrollStop, while (0,110) reports OnScrollChange(view, 0,
                    // 110, 0, 100).
                    int lastY = item.ScrollPosition.Y;

                    //Detect when a scroll has ended then execute OnScrollStop()
                    if (
                        Math.Abs(x - lastX) <= 2 && 
                        Math.Abs(y - lastY) <= 2
                    )
                        item.Listener.OnScrollStop(view);
                    else
                    {
                        item.Listener.OnScrollChange(view, x, y, lastX, lastY);
                        // A nested scroll view that reaches its bottom while moving down, or its
                        // top while moving up, is also reported as stopped right after the change.
                        if (view is VerticalNestedScrollView scrollView) //Workaround Nested ScrollView OnScrollStop
                            if ((lastY <= y && !scrollView.CanScrollVertically(1)) || (lastY >= y && !scrollView.CanScrollVertically(-1)))
                                item.Listener.OnScrollStop(view);
                    }

                    // The offset is stored after every event, stops included, so the next
                    // comparison is relative to this one.
                    item.ScrollPosition.X = x;
                    item.ScrollPosition.Y = y;
                }
            }
        }

        public class LayoutChangeListener : Java.Lang.Object, View.IOnLayoutChangeListener
        {
            ListenScrollChangesHelper owner;

            public LayoutChangeListener(ListenScrollChangesHelper owner)
            {
                this.owner = owner;
            }

            public void DisposeEx()
            {
                owner = null;
            }

            public void OnLayoutChange(View view, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                // Views registered on the native path map to null and are ignored here.
                if (!(owner.mViewToListenerMap.Get(view) is Item item))
                    return;

                // A view's tree observer can change after layout, for example when it is attached
                // to another window. The shared listener is moved so scroll events keep arriving
                // from the current tree; the new tree may already hold it, handed over from the
                // old one, so it is removed there first and stays registered once.
                if (item.Observer != view.ViewTreeObserver)
                {
                    SafeRemoveOnScrollChangeListener(item.Observer, owner.mObserverOnScrollChangedListener);
                    item.Observer = view.ViewTreeObserver;
                    SafeRemoveOnScrollChangeListener(item.Observer, owner.mObserverOnScrollChangedListener);
                    SafeAddOnScrollChangeListener(item.Observer, owner.mObserverOnScrollChangedListener);
                }
            }
        }

        /// <summary>
        /// Used from API 23 on; the platform passes both old and new offsets, so no per-view state
        /// is kept.
        /// </summary>
        public class OnScrollChangeListenerAdapter : Java.Lang.Object, View.IOnScrollChangeListener
        {
            IOnScrollChangeListenerCompat mOnScrollChangeListener;

            public OnScrollChangeListenerAdapter(IOnScrollChangeListenerCompat onScrollChangeListener)
            {
                mOnScrollChangeListener = onScrollChangeListener;
            }

            /// <summary>
            /// A stop is a step of up to 5 pixels on both axes, wider than the observer path's 2;
            /// from (0,200) to (0,204) reports OnScrollStop.
            /// </summary>
            public void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
            {
                //Detect when a scroll has ended then execute OnScrollStop()
                if (Math.Abs(scrollX - oldScrollX) <= 5 && Math.Abs(scrollY - oldScrollY) <= 5)
                    mOnScrollChangeListener.OnScrollStop(v);
                else
                {
                    mOnScrollChangeListener.OnScrollChange(v, scrollX, scrollY, oldScrollX, oldScrollY);
                    // The same edge rule as the observer path: hitting the bottom while moving
                    // down or the top while moving up reports a stop.
                    if (v is VerticalNestedScrollView scrollView) //Workaround Nested ScrollView OnScrollStop
                        if ((oldScrollY <= scrollY && !scrollView.CanScrollVertically(1)) || (oldScrollY >= scrollY && !scrollView.CanScrollVertically(-1)))
                            mOnScrollChangeListener.OnScrollStop(v);
                }
            }
        }

        #endregion
    }
}
