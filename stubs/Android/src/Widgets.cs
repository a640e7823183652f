// Stands in for the Android platform: widgets, list adapters, RecyclerView, ViewPager2 and FragmentStateAdapter.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RV = AndroidX.RecyclerView.Widget.RecyclerView;

namespace Android.Text
{
  public partial class TextChangedEventArgs : EventArgs
  {
    public TextChangedEventArgs(string text, int start, int beforeCount, int afterCount) { Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount; }
    public string Text { get; }
    public int Start { get; }
    public int BeforeCount { get; }
    public int AfterCount { get; }
  }
}

namespace Android.Widget
{
  public enum Orientation { Horizontal = 0, Vertical = 1 }

  public partial class TextView : View
  {
    string text = "";
    public TextView(Context context) : base(context) { }
    public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    public TextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

    public event EventHandler<Text.TextChangedEventArgs> TextChanged;

    /// <summary>Setting it fires TextChanged, as typing does.</summary>
    public string Text
    {
      get => text;
      set
      {
        var old = text;
        text = value ?? "";
        TextChanged?.Invoke(this, new Text.TextChangedEventArgs(text, 0, old.Length, text.Length));
      }
    }

    public float TextSize { get; set; } = 14;
    public Color TextColor { get; private set; } = Color.Black;
    public PaintFlags PaintFlags { get; set; }
    public void SetTextColor(Color color) => TextColor = color;
  }

  public partial class Button : TextView
  {
    public Button(Context context) : base(context) { }
    public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
  }

  public partial class EditText : TextView
  {
    public EditText(Context context) : base(context) { }
    public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
  }

  public partial class CompoundButton : Button
  {
    bool isChecked;
    public CompoundButton(Context context) : base(context) { }
    public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

    public event EventHandler<CheckedChangeEventArgs> CheckedChange;

    public bool Checked
    {
      get => isChecked;
      set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
    }

    /// <summary>
    /// PerformClick below toggles the box only while it is Enabled. Android's
    /// CompoundButton.performClick toggles it even when it is disabled, then runs the click
    /// handlers.
    /// </summary>
    public void Toggle() => Checked = !Checked;

    /// <summary>A tap toggles the box, then runs the click handlers.</summary>
    public override bool PerformClick() { if (Enabled) Toggle(); return base.PerformClick(); }

    public partial class CheckedChangeEventArgs : EventArgs
    {
      public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
      public bool IsChecked { get; }
    }
  }

  public partial class CheckBox : CompoundButton
  {
    public CheckBox(Context context) : base(context) { }
    public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
  }

  public partial class ImageView : View
  {
    public ImageView(Context context) : base(context) { }
    public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    public ImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    public ImageView(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

    public Drawable Drawable { get; private set; }
    public void SetImageDrawable(Drawable drawable) { Drawable = drawable; Invalidate(); }
    public void SetImageBitmap(Bitmap bm) => SetImageDrawable(bm == null ? null : new BitmapDrawable(Resources, bm));
    public void SetImageResource(int resId) => SetImageDrawable(new Drawable { ResourceId = resId });
  }

  public partial class ProgressBar : View
  {
    public ProgressBar(Context context) : base(context) { }
    public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    public int Progress { get; set; }
  }

  public partial class LinearLayout : ViewGroup
  {
    public LinearLayout(Context context) : base(context) { }
    public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    public LinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    public Orientation Orientation { get; set; }
    public float WeightSum { get; set; } = -1;

    public new partial class LayoutParams : MarginLayoutParams
    {
      public LayoutParams(int width, int height) : base(width, height) { }
      public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
      public float Weight { get; set; }
    }
  }

  public partial class FrameLayout : ViewGroup
  {
    public FrameLayout(Context context) : base(context) { }
    public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    public FrameLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
  }

  /// <summary>Scrolls one child; it can scroll while the child is taller than itself.</summary>
  public partial class ScrollView : FrameLayout
  {
    public ScrollView(Context context) : base(context) { }
    public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    public ScrollView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    protected override int ComputeVerticalScrollRange() => ChildCount > 0 ? GetChildAt(0).Height : Height;
  }

  public abstract partial class BaseAdapter : Java.Lang.Object
  {
    internal event Action Changed;
    public abstract int Count { get; }
    /// <summary>
    /// GetItem and GetItemId have defaults here: null and the position itself. Android's
    /// BaseAdapter leaves both for each subclass to implement.
    /// </summary>
    public virtual Java.Lang.Object GetItem(int position) => null;
    public virtual long GetItemId(int position) => position;
    public abstract View GetView(int position, View convertView, ViewGroup parent);
    public void NotifyDataSetChanged() => Changed?.Invoke();
  }

  public partial class ArrayAdapter : BaseAdapter
  {
    readonly int resource;
    public ArrayAdapter(Context context, int resource) { Context = context; this.resource = resource; }
    public Context Context { get; }
    /// <summary>
    /// This stub holds no items, so Count is always 0, and a ListView fed only by it shows no rows.
    /// Android's ArrayAdapter counts the objects it was given, and its GetView also puts each
    /// item's text into the row, which this one does not.
    /// </summary>
    public override int Count => 0;
    public override View GetView(int position, View convertView, ViewGroup parent) => convertView ?? LayoutInflater.From(Context).Inflate(resource, parent, false);
  }

  public partial class AdapterView : ViewGroup
  {
    public AdapterView(Context context) : base(context) { }
    public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    public AdapterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    public event EventHandler<ItemClickEventArgs> ItemClick;

    public bool PerformItemClick(View view, int position, long id)
    {
      ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
      return ItemClick != null;
    }

    public partial class ItemClickEventArgs : EventArgs
    {
      public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
      public AdapterView Parent { get; }
      public View View { get; }
      public int Position { get; }
      public long Id { get; }
    }
  }

  /// <summary>Shows a row for every adapter position; rows are reused position by position when the data changes.</summary>
  public partial class ListView : AdapterView
  {
    BaseAdapter adapter;
    public ListView(Context context) : base(context) { }
    public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    public ListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

    public BaseAdapter Adapter
    {
      get => adapter;
      set
      {
        if (adapter != null) adapter.Changed -= Fill;
        adapter = value;
        RemoveAllViews();
        if (adapter != null) adapter.Changed += Fill;
        Fill();
      }
    }

    /// <summary>
    /// Every position gets a row at once, and old rows are offered back by index only. Android's
    /// ListView creates rows just for the visible positions and recycles them by view type as it
    /// scrolls.
    /// </summary>
    void Fill()
    {
      var old = Enumerable.Range(0, ChildCount).Select(GetChildAt).ToList();
      RemoveAllViews();
      for (int i = 0; adapter != null && i < adapter.Count; i++)
      {
        var row = adapter.GetView(i, i < old.Count ? old[i] : null, this);
        if (row != null && row.Parent == null) AddView(row);
      }
    }
  }
}

namespace AndroidX.Core.Widget
{
  public partial class NestedScrollView : Android.Widget.FrameLayout
  {
    public NestedScrollView(Context context) : base(context) { }
    public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    public NestedScrollView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    protected override int ComputeVerticalScrollRange() => ChildCount > 0 ? GetChildAt(0).Height : Height;
  }
}

namespace AndroidX.AppCompat.Widget
{
  public partial class AppCompatTextView : Android.Widget.TextView
  {
    public AppCompatTextView(Context context) : base(context) { }
    public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
  }
}

namespace AndroidX.RecyclerView.Widget
{
  public partial class RecyclerView : ViewGroup
  {
    public RecyclerView(Context context) : base(context) { }

    public abstract partial class Adapter : Java.Lang.Object
    {
      internal event Action Changed;
      public abstract int ItemCount { get; }
      public virtual int GetItemViewType(int position) => 0;
      public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
      public abstract void OnBindViewHolder(ViewHolder holder, int position);
      public void NotifyDataSetChanged() => Changed?.Invoke();
      /// <summary>
      /// This reports a change of the whole data set, so a ViewPager2 handles it as it does
      /// NotifyDataSetChanged. Android rebinds only the item at that position.
      /// </summary>
      public void NotifyItemChanged(int position) => Changed?.Invoke();

      internal ViewHolder CreateAndBind(ViewGroup parent, int position)
      {
        var holder = OnCreateViewHolder(parent, GetItemViewType(position));
        holder.Position = position;
        OnBindViewHolder(holder, position);
        return holder;
      }
    }

    public abstract partial class ViewHolder : Java.Lang.Object
    {
      protected ViewHolder(View itemView) { ItemView = itemView; }
      public View ItemView { get; }
      internal int Position = -1;
      public int BindingAdapterPosition => Position;
      public int AdapterPosition => Position;
    }
  }
}

namespace AndroidX.ViewPager2.Widget
{
  /// <summary>Shows the page at CurrentItem; setting it reports the move to the page-change callbacks.</summary>
  public partial class ViewPager2 : ViewGroup
  {
    RV.Adapter adapter;
    readonly Dictionary<int, RV.ViewHolder> pages = new Dictionary<int, RV.ViewHolder>();
    readonly List<OnPageChangeCallback> callbacks = new List<OnPageChangeCallback>();
    int current;

    public ViewPager2(Context context) : base(context) { }
    public ViewPager2(Context context, IAttributeSet attrs) : base(context, attrs) { }

    public RV.Adapter Adapter
    {
      get => adapter;
      set
      {
        if (adapter != null) adapter.Changed -= DataChanged;
        (adapter as global::AndroidX.ViewPager2.Adapter.FragmentStateAdapter)?.RemoveAll();
        adapter = value;
        pages.Clear();
        current = 0;
        if (adapter != null) adapter.Changed += DataChanged;
        Show();
        if (adapter != null && adapter.ItemCount > 0) Report(0);
      }
    }

    public int CurrentItem { get => current; set => SetCurrentItem(value, true); }

    /// <summary>
    /// smoothScroll is ignored: the page switches at once, and the callbacks hear only offset 0 and
    /// the idle state. Android animates a smooth move and reports the settling state and the
    /// intermediate offsets.
    /// </summary>
    public void SetCurrentItem(int item, bool smoothScroll)
    {
      if (adapter == null || adapter.ItemCount == 0) return;
      item = Math.Clamp(item, 0, adapter.ItemCount - 1);
      if (item == current && ChildCount > 0) return;
      current = item;
      Show();
      Report(item);
    }

    public void RegisterOnPageChangeCallback(OnPageChangeCallback callback) => callbacks.Add(callback);
    public void UnregisterOnPageChangeCallback(OnPageChangeCallback callback) => callbacks.Remove(callback);

    void Report(int item)
    {
      foreach (var c in callbacks.ToList()) c.OnPageScrolled(item, 0, 0);
      foreach (var c in callbacks.ToList()) c.OnPageSelected(item);
      foreach (var c in callbacks.ToList()) c.OnPageScrollStateChanged(0);
    }

    void DataChanged()
    {
      if (!(adapter is global::AndroidX.ViewPager2.Adapter.FragmentStateAdapter)) pages.Clear();
      Show();
    }

    void Show()
    {
      RemoveAllViews();
      if (adapter == null || adapter.ItemCount == 0) return;
      current = Math.Clamp(current, 0, adapter.ItemCount - 1);
      if (!pages.TryGetValue(current, out var holder)) pages[current] = holder = adapter.CreateAndBind(this, current);
      if (holder.ItemView.Parent is ViewGroup p) p.RemoveView(holder.ItemView);
      AddView(holder.ItemView);
    }

    public abstract partial class OnPageChangeCallback : Java.Lang.Object
    {
      public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
      public virtual void OnPageSelected(int position) { }
      public virtual void OnPageScrollStateChanged(int state) { }
    }
  }
}

namespace AndroidX.ViewPager2.Adapter
{
  /// <summary>Creates each page's fragment once, when the page is first shown, and hosts it in the activity.</summary>
  public abstract partial class FragmentStateAdapter : RV.Adapter
  {
    readonly Fragment.App.FragmentActivity host;
    readonly Dictionary<int, Fragment.App.Fragment> fragments = new Dictionary<int, Fragment.App.Fragment>();

    protected FragmentStateAdapter(Fragment.App.FragmentActivity fragmentActivity) { host = fragmentActivity; }

    public abstract Fragment.App.Fragment CreateFragment(int position);

    public override RV.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
      => new PageHolder(new Android.Widget.FrameLayout(parent.Context) { LayoutParameters = new ViewGroup.LayoutParams(-1, -1) });

    public override void OnBindViewHolder(RV.ViewHolder holder, int position)
    {
      // Once created, fragments stay attached until the adapter is replaced. Android's
      // FragmentStateAdapter removes the fragments of pages that leave the screen and keeps only
      // their saved state.
      if (fragments.ContainsKey(position)) return;
      var f = fragments[position] = CreateFragment(position);
      if (f != null) host.SupportFragmentManager.Attach(f, 0, (ViewGroup)holder.ItemView, "f" + position);
    }

    internal void RemoveAll()
    {
      foreach (var f in fragments.Values.Where(f => f != null)) host.SupportFragmentManager.Detach(f);
      fragments.Clear();
    }

    sealed class PageHolder : RV.ViewHolder { public PageHolder(View v) : base(v) { } }
  }
}
