// Stands in for the Android platform: View, ViewGroup, ViewTreeObserver, LayoutInflater, animations, input method, WebView.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using AndroidStub;

namespace Android.Views
{
  public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
  public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }

  public partial interface IViewParent { }

  public partial class InflateException : Java.Lang.RuntimeException
  {
    public InflateException(string message) : base(message) { }
  }

  public partial class View : Java.Lang.Object
  {
    public const int NoId = -1;
    ViewTreeObserver observer;
    IOnClickListener clickListener;
    IOnScrollChangeListener scrollListener;
    readonly List<IOnLayoutChangeListener> layoutListeners = new List<IOnLayoutChangeListener>();

    public View(Context context) { Context = context; }
    /// <summary>
    /// The attribute set is ignored here. Android's View reads attributes such as background,
    /// padding and visibility from it in its constructor.
    /// </summary>
    public View(Context context, IAttributeSet attrs) : this(context) { }
    public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
    public View(IntPtr javaReference, Runtime.JniHandleOwnership transfer) { Context = Android.App.Application.Context; }

    public Context Context { get; }
    public Content.Res.Resources Resources => Context.Resources;
    public int Id { get; set; } = NoId;
    public Java.Lang.Object Tag { get; set; }
    public ViewStates Visibility { get; set; }
    public bool Enabled { get; set; } = true;
    public float Alpha { get; set; } = 1;
    public bool ClipToOutline { get; set; }
    public IViewParent Parent { get; internal set; }
    public ViewGroup.LayoutParams LayoutParameters { get; set; }
    public int ScrollX { get; private set; }
    public int ScrollY { get; private set; }
    public int Left { get; private set; }
    public int Top { get; private set; }
    public int Right { get; private set; }
    public int Bottom { get; private set; }
    public int Width => Right - Left;
    public int Height => Bottom - Top;
    public int MeasuredWidth { get; private set; }
    public int MeasuredHeight { get; private set; }
    public bool IsLayoutRequested { get; private set; }
    public int InvalidateCount { get; private set; }
    /// <summary>Non-null while the view is in an activity or dialog window.</summary>
    public IBinder WindowToken => Root is ViewGroup g && g.IsWindowRoot ? g.Token : null;

    public event EventHandler Click;
    public event EventHandler<ScrollChangeEventArgs> ScrollChange;

    View Root { get { View v = this; while (v.Parent is View p) v = p; return v; } }

    /// <summary>The observer of the tree the view is in; a view's own observer dies when it joins another tree.</summary>
    public ViewTreeObserver ViewTreeObserver
    {
      get
      {
        var root = Root;
        return root.observer ??= new ViewTreeObserver();
      }
    }

    internal void JoinTree(View newRoot)
    {
      if (observer == null) return;
      newRoot.ViewTreeObserver.Merge(observer);
      observer = null;
    }

    public T FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;

    internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

    public void SetOnClickListener(IOnClickListener l) => clickListener = l;
    public void SetOnScrollChangeListener(IOnScrollChangeListener l) => scrollListener = l;
    public void AddOnLayoutChangeListener(IOnLayoutChangeListener l) => layoutListeners.Add(l);
    public void RemoveOnLayoutChangeListener(IOnLayoutChangeListener l) => layoutListeners.Remove(l);

    /// <summary>Taps the view: its click listener and Click handlers run.</summary>
    public virtual bool PerformClick()
    {
      // Android's performClick does not check the enabled state, so a disabled view's listener
      // still runs there. Here a disabled view returns false and nothing runs.
      if (!Enabled) return false;
      bool handled = clickListener != null || Click != null;
      clickListener?.OnClick(this);
      Click?.Invoke(this, EventArgs.Empty);
      return handled;
    }

    public bool RequestFocus()
    {
      // This always moves focus and returns true. On Android, a view that is not focusable or not
      // visible refuses focus and the call returns false.
      if (Context is Android.App.Activity a) a.CurrentFocus = this;
      Views.InputMethods.InputMethodManager.Instance.IsAcceptingText = this is Android.Widget.EditText;
      return true;
    }

    public void ScrollTo(int x, int y)
    {
      int oldX = ScrollX, oldY = ScrollY;
      if (oldX == x && oldY == y) return;
      ScrollX = x;
      ScrollY = y;
      OnScrollChanged(x, y, oldX, oldY);
    }

    protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt)
    {
      scrollListener?.OnScrollChange(this, l, t, oldl, oldt);
      ScrollChange?.Invoke(this, new ScrollChangeEventArgs(this, l, t, oldl, oldt));
      ViewTreeObserver.DispatchOnScrollChanged();
    }

    /// <summary>Whether the content can move further down (direction &gt; 0) or up (&lt; 0).</summary>
    public virtual bool CanScrollVertically(int direction)
    {
      // Android returns false when the range is 0 and, going down, compares against range - 1.
      // With content 1000 tall, Height 400 and ScrollY 599, the range is 600, so this gives true
      // where Android gives false.
      int range = ComputeVerticalScrollRange() - Height;
      return direction < 0 ? ScrollY > 0 : ScrollY < range;
    }

    protected virtual int ComputeVerticalScrollRange() => Height;

    public void Layout(int l, int t, int r, int b)
    {
      int ol = Left, ot = Top, or = Right, ob = Bottom;
      Left = l; Top = t; Right = r; Bottom = b;
      IsLayoutRequested = false;
      // Listeners hear every call here, even one with unchanged bounds. Android runs onLayout and
      // the listeners only when the bounds change or a layout was requested.
      OnLayout(ol != l || ot != t || or != r || ob != b, l, t, r, b);
      foreach (var x in layoutListeners.ToList()) x.OnLayoutChange(this, l, t, r, b, ol, ot, or, ob);
    }

    protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

    public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

    protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
      => SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));

    protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }

    public void RequestLayout() { IsLayoutRequested = true; (Parent as View)?.RequestLayout(); }
    public void Invalidate() => InvalidateCount++;

    Color backgroundColor = Color.Transparent;

    /// <summary>Fills the view with one colour; the screen is drawn again.</summary>
    public void SetBackgroundColor(Color color)
    {
      backgroundColor = color;
      Invalidate();
    }

    public virtual void Draw(Canvas canvas)
    {
      if (backgroundColor.A != 0) canvas.Operations.Add("background " + backgroundColor);
      OnDraw(canvas);
      DispatchDraw(canvas);
    }
    protected virtual void OnDraw(Canvas canvas) { }
    protected virtual void DispatchDraw(Canvas canvas) { }

    public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

    public static partial class MeasureSpec
    {
      const int ModeMask = unchecked((int)0xC0000000);
      public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);
      public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
      public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
    }

    public partial interface IOnClickListener { void OnClick(View v); }
    public partial interface IOnScrollChangeListener { void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY); }
    public partial interface IOnLayoutChangeListener { void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom); }

    public partial class ScrollChangeEventArgs : EventArgs
    {
      public ScrollChangeEventArgs(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
      { V = v; ScrollX = scrollX; ScrollY = scrollY; OldScrollX = oldScrollX; OldScrollY = oldScrollY; }
      public View V { get; }
      public int ScrollX { get; }
      public int ScrollY { get; }
      public int OldScrollX { get; }
      public int OldScrollY { get; }
    }
  }

  public partial class ViewGroup : View, IViewParent
  {
    readonly List<View> children = new List<View>();
    internal bool IsWindowRoot;
    IBinder token;
    internal IBinder Token => token ??= new WindowToken();

    public ViewGroup(Context context) : base(context) { }
    public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
    public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

    public int ChildCount => children.Count;
    public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

    public virtual void AddView(View child) => AddView(child, -1);
    public void AddView(View child, int index)
    {
      if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
      child.LayoutParameters ??= new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
      child.JoinTree(this);
      child.Parent = this;
      if (index < 0) children.Add(child); else children.Insert(index, child);
      RequestLayout();
    }

    public void AddView(View child, LayoutParams lp) { child.LayoutParameters = lp; AddView(child); }

    public virtual void RemoveView(View view) { if (children.Remove(view)) { view.Parent = null; RequestLayout(); } }
    public void RemoveAllViews() { foreach (var c in children.ToList()) RemoveView(c); }

    internal override View FindViewTraversal(int id)
    {
      if (Id == id) return this;
      foreach (var c in children) if (c.FindViewTraversal(id) is View v) return v;
      return null;
    }

    protected override void DispatchDraw(Canvas canvas)
    {
      if (canvas.ChildrenLeftOut) return;
      foreach (var c in children) if (c.Visibility == ViewStates.Visible) c.Draw(canvas);
    }

    /// <summary>
    /// The children one under another, each as wide as the group (unless its width is fixed) and
    /// as tall as its fixed height or its own measure; the group wraps them unless its height is exact.
    /// </summary>
    protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
    {
      // Android's ViewGroup is abstract and leaves measuring and layout to subclasses; here any
      // group without an override stacks its children. A child with layout_height match_parent
      // gets an unspecified spec of 0 and so measures 0 tall under View's own OnMeasure.
      int width = MeasureSpec.GetSize(widthMeasureSpec), height = 0;
      foreach (var c in children.Where(c => c.Visibility != ViewStates.Gone))
      {
        var lp = c.LayoutParameters;
        c.Measure(MeasureSpec.MakeMeasureSpec(lp.Width >= 0 ? lp.Width : width, MeasureSpecMode.Exactly),
          MeasureSpec.MakeMeasureSpec(Math.Max(lp.Height, 0), lp.Height >= 0 ? MeasureSpecMode.Exactly : MeasureSpecMode.Unspecified));
        height += c.MeasuredHeight;
      }
      int size = MeasureSpec.GetSize(heightMeasureSpec);
      switch (MeasureSpec.GetMode(heightMeasureSpec))
      {
        case MeasureSpecMode.Exactly: height = size; break;
        case MeasureSpecMode.AtMost: height = Math.Min(height, size); break;
      }
      SetMeasuredDimension(width, height);
    }

    protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
    {
      int y = 0;
      foreach (var c in children.Where(c => c.Visibility != ViewStates.Gone))
      {
        c.Layout(0, y, c.MeasuredWidth, y + c.MeasuredHeight);
        y += c.MeasuredHeight;
      }
    }

    public partial class LayoutParams : Java.Lang.Object
    {
      public const int MatchParent = -1;
      public const int WrapContent = -2;
      public LayoutParams(int width, int height) { Width = width; Height = height; }
      public int Width { get; set; }
      public int Height { get; set; }
    }

    public partial class MarginLayoutParams : LayoutParams
    {
      public MarginLayoutParams(int width, int height) : base(width, height) { }
      public int LeftMargin { get; set; }
      public int TopMargin { get; set; }
      public int RightMargin { get; set; }
      public int BottomMargin { get; set; }
    }
  }

  /// <summary>Tree-wide listeners; dies when its tree joins another one, handing the listeners over.</summary>
  public partial class ViewTreeObserver : Java.Lang.Object
  {
    List<IOnScrollChangedListener> scroll = new List<IOnScrollChangedListener>();
    public bool IsAlive { get; private set; } = true;

    void Check() { if (!IsAlive) throw new Java.Lang.IllegalStateException("This ViewTreeObserver is not alive, call getViewTreeObserver() again"); }
    public void AddOnScrollChangedListener(IOnScrollChangedListener listener) { Check(); scroll.Add(listener); }
    public void RemoveOnScrollChangedListener(IOnScrollChangedListener listener) { Check(); scroll.Remove(listener); }

    internal void Merge(ViewTreeObserver other)
    {
      foreach (var l in other.scroll) if (!scroll.Contains(l)) scroll.Add(l);
      other.scroll = new List<IOnScrollChangedListener>();
      other.IsAlive = false;
    }

    internal void DispatchOnScrollChanged() { foreach (var l in scroll.ToList()) l.OnScrollChanged(); }

    public partial interface IOnScrollChangedListener { void OnScrollChanged(); }
  }

  public partial class LayoutInflater : Java.Lang.Object
  {
    readonly Context context;
    LayoutInflater(Context context) { this.context = context; }
    public static LayoutInflater From(Context context) => new LayoutInflater(context);
    public Context Context => context;
    public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
    public View Inflate(int resource, ViewGroup root, bool attachToRoot) => ResourceTable.Inflate(context, resource, root, attachToRoot);
  }
}

namespace Android.Views.Animations
{
  public partial class Transformation : Java.Lang.Object
  {
    public float Alpha { get; set; } = 1;
    public void Clear() => Alpha = 1;
  }

  /// <summary>Linear time: GetTransformation(time) hands ApplyTransformation the fraction elapsed since the start.</summary>
  public partial class Animation : Java.Lang.Object
  {
    public long Duration { get; set; }
    public long StartTime { get; set; } = -1;
    public bool HasEnded { get; private set; }

    public bool GetTransformation(long currentTime, Transformation outTransformation)
    {
      if (StartTime == -1) StartTime = currentTime;
      // No interpolator is applied: the fraction goes to ApplyTransformation as is, while
      // Android's Animation passes it through AccelerateDecelerateInterpolator unless another is
      // set. For example, start 1000, duration 400 and time 1200 give 0.5.
      float t = Duration <= 0 ? 1f : Math.Clamp((currentTime - StartTime) / (float)Duration, 0f, 1f);
      outTransformation.Clear();
      ApplyTransformation(t, outTransformation);
      HasEnded = t >= 1f;
      return !HasEnded;
    }

    protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }
    public virtual bool WillChangeBounds() => false;
  }
}

namespace Android.Views.InputMethods
{
  public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

  /// <summary>The soft keyboard: shown while an EditText has focus, until hidden.</summary>
  public partial class InputMethodManager : Java.Lang.Object
  {
    internal static readonly InputMethodManager Instance = new InputMethodManager();
    public bool IsAcceptingText { get; internal set; }

    public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
    {
      if (windowToken == null || !IsAcceptingText) return false;
      IsAcceptingText = false;
      return true;
    }
  }
}

namespace Android.Webkit
{
  /// <summary>A web page: LoadUrl fetches it over HTTP off the UI thread; once loaded it draws the page's text.</summary>
  public partial class WebView : Views.View
  {
    string text;

    public WebView(Content.Context context) : base(context) { }
    public WebView(Content.Context context, Util.IAttributeSet attrs) : base(context, attrs) { }

    public string Url { get; private set; }

    public void LoadUrl(string url)
    {
      Url = url;
      Task.Run(async () =>
      {
        using var http = new HttpClient();
        return await http.GetStringAsync(url);
      }).ContinueWith(t => Device.Post(() =>
      {
        // The page as a reader sees it: tags dropped, entities decoded, blanks collapsed.
        text = t.IsFaulted ? "Web page not available" : Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(t.Result, "<[^>]*>", " ")), @"\s+", " ").Trim();
        Invalidate();
      }));
    }

    protected override void OnDraw(Graphics.Canvas canvas)
    {
      if (text != null) canvas.DrawText(text, 0, 0, null);
    }
  }
}
