/*
 * An ArrayAdapter base class whose item count comes from a list of ITableItem, and which tracks
 * the row views that subclasses register through AddView. Each tracked view's Tag may hold an
 * IViewHolder. DisposeEx, ReleaseBitmaps and ReloadBitmaps walk the tracked views and forward the
 * call to each holder, while RemoveView detaches a single view. DisposeEx must be the last call,
 * because it sets the view list to null and the other methods iterate that list.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using EvtaNix.Libs.Abstract;
using EvtaNix.UI;
using System;
using System.Collections.Generic;

namespace EvtaNix.Libs.Droid
{
  public class AdapterBase : ArrayAdapter, IAdapter
  {
    public bool Disposed { get; private set; }
    public List<ITableItem> ItemList { get; protected set; }

    /// <summary>
    /// Views registered by subclasses; the holder methods reach each IViewHolder only through this
    /// list.
    /// </summary>
    protected List<View> viewList = new List<View>();

    public AdapterBase(Context context, int layout, List<ITableItem> itemList) : base(context, layout)
    {
      ItemList = itemList;
    }

    public AdapterBase(Context context, int layout) : base(context, layout)
    {
    }

    /// <summary>
    /// Called just before a holder's DisposeEx in both DisposeEx and RemoveView; it does nothing
    /// here, so subclasses override it to detach handlers they attached.
    /// </summary>
    public virtual void RemoveEventsFromHolder(IViewHolder holderToDispose)
    {
    }

    public virtual void DisposeEx()
    {
      Disposed = true;

      // Each view is handled inside its own try, so one failing holder does not stop cleanup of
      // the rest, and its error is swallowed.
      for (int i = 0; i < viewList.Count; i++)
      {
        View view = viewList[i];
        try
        {
          IViewHolder holder = view.Tag as IViewHolder;
          if (holder != null)
          {
            RemoveEventsFromHolder(holder);
            holder.DisposeEx();
          }

          // Clearing the Tag drops the view's reference to the holder that was just disposed.
          view.Tag = null;
        }
        catch { }
      }
      viewList.Clear();
      viewList = null;
      base.Dispose();
    }

    public void ReleaseBitmaps()
    {
      for (int i = 0; i < viewList.Count; i++)
      {
        View view = viewList[i];
        try
        {
          IViewHolder holder = view.Tag as IViewHolder;
          if (holder != null)
            holder.ReleaseBitmaps();
        }
        catch { }
      }
    }

    public void ReloadBitmaps()
    {
      for (int i = 0; i < viewList.Count; i++)
      {
        View view = viewList[i];
        try
        {
          IViewHolder holder = view.Tag as IViewHolder;
          if (holder != null)
            holder.ReloadBitmaps();
        }
        catch { }
      }
    }

    protected void AddView(View view)
    {
      // The IndexOf check keeps a view from being registered twice, so its holder is later
      // disposed only once.
      if (viewList.IndexOf(view) == -1)
        viewList.Add(view);
    }

    protected void RemoveView(View view)
    {
      int index = viewList.IndexOf(view);
      // A view that was never added is ignored, and its holder is left untouched.
      if (index != -1)
      {
        try
        {
          IViewHolder holder = view.Tag as IViewHolder;
          if (holder != null)
          {
            RemoveEventsFromHolder(holder);
            holder.DisposeEx();
          }

          view.Tag = null;
        }
        catch { }

        viewList.Remove(view);
      }
    }

    public override int Count
    {
      get
      {
        // ItemList is null after the two-argument constructor, which gives a count of 0.
        if (ItemList != null)
          return ItemList.Count;
        return 0;
      }
    }

    public virtual void ReloadData()
    {
      NotifyDataSetChanged();
    }

    public interface IViewHolder
    {
      void DisposeEx();
      void ReleaseBitmaps();
      void ReloadBitmaps();
    }
  }
}
