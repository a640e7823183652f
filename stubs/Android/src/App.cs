// Stands in for the Android platform: Application, Activity, Dialog, Fragment and their lifecycles; LocalBroadcastManager; CurrentActivity.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidStub;

namespace Android.App
{
  public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

  [AttributeUsage(AttributeTargets.Class)]
  public partial class ActivityAttribute : Attribute
  {
    public string Label { get; set; }
    public string Theme { get; set; }
    public bool MainLauncher { get; set; }
    public bool NoHistory { get; set; }
    public string Icon { get; set; }
    public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
  }

  [AttributeUsage(AttributeTargets.Class)]
  public partial class ApplicationAttribute : Attribute
  {
    public string Label { get; set; }
    public string Icon { get; set; }
    public string Theme { get; set; }
  }

  public partial class Application : Context
  {
    public Application() { }
    /// <summary>
    /// The JNI handle and ownership are ignored here; in Xamarin.Android this constructor wraps an
    /// existing Java object.
    /// </summary>
    public Application(IntPtr javaReference, Runtime.JniHandleOwnership transfer) { }
    public static Context Context => Device.App;
    public override Context ApplicationContext => this;
    public virtual void OnCreate() { }
  }

  /// <summary>A window's content area; the stand-in keeps only its size and decor.</summary>
  public partial class Window : Java.Lang.Object
  {
    internal Window(ViewGroup decor) { DecorView = decor; }
    public View DecorView { get; }
    public int Width { get; private set; } = ViewGroup.LayoutParams.MatchParent;
    public int Height { get; private set; } = ViewGroup.LayoutParams.MatchParent;
    public void SetLayout(int width, int height) { Width = width; Height = height; }
  }

  public partial class Activity : Context
  {
    FrameLayout content;
    Window window;
    internal int State;
    internal Activity Caller;
    internal int RequestCode = -1;
    internal Result ResultCode = Result.Canceled;
    internal Intent ResultData;

    public Intent Intent { get; set; }
    public Application Application => Device.App;
    public string Title { get; set; }
    public bool IsFinishing { get; private set; }
    public bool IsDestroyed => State < 0;
    public View CurrentFocus { get; internal set; }
    public LayoutInflater LayoutInflater => LayoutInflater.From(this);
    /// <summary>The root of what the activity shows.</summary>
    public FrameLayout Content => content ??= new FrameLayout(this) { IsWindowRoot = true };
    public Window Window => window ??= new Window(Content);
    /// <summary>Last OverridePendingTransition pair (enter, exit).</summary>
    public (int enter, int exit) PendingTransition { get; private set; }

    protected virtual void OnCreate(Bundle savedInstanceState) { }
    protected virtual void OnStart() { }
    protected virtual void OnRestart() { }
    protected virtual void OnResume() { }
    protected virtual void OnPause() { }
    protected virtual void OnStop() { }
    protected virtual void OnDestroy() { }
    protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
    public virtual void OnBackPressed() => Finish();

    internal virtual void MoveFragments() { }
    void To(int state) { State = state; MoveFragments(); }
    /// <summary>
    /// Create, start and resume run back to back with a null savedInstanceState, so saved state is
    /// never restored, unlike Android, which passes the saved Bundle when it recreates an activity.
    /// </summary>
    internal void DispatchCreate() { OnCreate(null); To(1); OnStart(); To(2); OnResume(); To(3); }
    internal void DispatchPause() { if (State == 3) { OnPause(); To(2); } }
    internal void DispatchStop() { if (State == 2) { OnStop(); To(1); } }
    internal void DispatchRestart() { if (State == 1) { OnRestart(); OnStart(); To(2); OnResume(); To(3); } }
    internal void DispatchDestroy() { DispatchPause(); DispatchStop(); if (State >= 0) { OnDestroy(); To(-1); } }
    internal void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

    public void SetContentView(int layoutResID) { Content.RemoveAllViews(); LayoutInflater.Inflate(layoutResID, Content, true); }
    public void SetContentView(View view) { Content.RemoveAllViews(); Content.AddView(view); }
    public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);

    public override void StartActivity(Intent intent) => Device.StartActivity(intent, this, -1);
    public void StartActivityForResult(Intent intent, int requestCode) => Device.StartActivity(intent, this, requestCode);
    public void SetResult(Result resultCode) => SetResult(resultCode, null);
    public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
    public virtual void Finish() { IsFinishing = true; Device.Finish(this); }
    public void OverridePendingTransition(int enterAnim, int exitAnim) => PendingTransition = (enterAnim, exitAnim);

    public void RunOnUiThread(Action action) { if (Device.Ui.IsCurrent) action(); else Device.Post(action); }
  }

  public partial class Dialog : Java.Lang.Object, IDialogInterface
  {
    FrameLayout content;
    bool created;
    IDialogInterfaceOnDismissListener dismissListener;

    public Dialog(Context context) { Context = context; }
    /// <summary>
    /// The theme id is ignored in this stub, while Android applies that theme to the dialog's
    /// window.
    /// </summary>
    public Dialog(Context context, int themeResId) : this(context) { }

    public Context Context { get; }
    public Activity OwnerActivity => Context as Activity;
    public bool IsShowing { get; private set; }
    public bool Cancelable { get; private set; } = true;
    public FrameLayout Content => content ??= new FrameLayout(Context) { IsWindowRoot = true };
    public Window Window { get; private set; }

    public event EventHandler DismissEvent;
    public event EventHandler CancelEvent;

    protected virtual void OnCreate(Bundle savedInstanceState) { }
    protected virtual void OnStart() { }
    protected virtual void OnStop() { }

    public void SetContentView(int layoutResID) { Content.RemoveAllViews(); LayoutInflater.From(Context).Inflate(layoutResID, Content, true); }
    public void SetContentView(View view) { Content.RemoveAllViews(); Content.AddView(view); }
    public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);
    public void SetCancelable(bool flag) => Cancelable = flag;
    public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => dismissListener = listener;

    public virtual void Show()
    {
      if (IsShowing) return;
      Window ??= new Window(Content);
      if (!created) { created = true; OnCreate(null); }
      IsShowing = true;
      Device.Shown(this);
      OnStart();
    }

    public virtual void Dismiss()
    {
      if (!IsShowing) return;
      IsShowing = false;
      Device.Hidden(this);
      OnStop();
      DismissEvent?.Invoke(this, EventArgs.Empty);
      dismissListener?.OnDismiss(this);
    }

    public virtual void Cancel()
    {
      CancelEvent?.Invoke(this, EventArgs.Empty);
      Dismiss();
    }
  }

  /// <summary>Shows title, message and buttons as views; "ok" on the phone clicks the positive button.</summary>
  public partial class AlertDialog : Dialog
  {
    (string text, EventHandler<DialogClickEventArgs> handler) positive;
    TextView title, message;

    protected AlertDialog(Context context) : base(context)
    {
      var box = new LinearLayout(context) { Orientation = Orientation.Vertical };
      box.AddView(title = new TextView(context));
      box.AddView(message = new TextView(context));
      SetContentView(box);
    }

    public void SetTitle(string text) => title.Text = text;
    public void SetMessage(string text) => message.Text = text;

    void AddButton(string text, DialogButtonType which, EventHandler<DialogClickEventArgs> handler)
    {
      if (text == null) return;
      var b = new Button(Context) { Text = text };
      b.Click += (s, e) => Click(which, handler);
      ((LinearLayout)Content.GetChildAt(0)).AddView(b);
    }

    void Click(DialogButtonType which, EventHandler<DialogClickEventArgs> handler)
    {
      handler?.Invoke(this, new DialogClickEventArgs(which));
      Dismiss();
    }

    internal void ClickPositive() => Click(DialogButtonType.Positive, positive.handler);

    public partial class Builder : Java.Lang.Object
    {
      readonly Context context;
      string title, message;
      bool cancelable = true;
      (string, EventHandler<DialogClickEventArgs>) positive;

      public Builder(Context context) { this.context = context; }
      public Builder SetTitle(string title) { this.title = title; return this; }
      public Builder SetTitle(int titleId) => SetTitle(context.GetString(titleId));
      public Builder SetMessage(string message) { this.message = message; return this; }
      public Builder SetMessage(int messageId) => SetMessage(context.GetString(messageId));
      public Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
      public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { positive = (text, handler); return this; }

      public AlertDialog Create()
      {
        var d = new AlertDialog(context) { positive = positive };
        d.SetTitle(title);
        d.SetMessage(message);
        d.AddButton(positive.Item1, DialogButtonType.Positive, positive.Item2);
        d.SetCancelable(cancelable);
        return d;
      }

      public AlertDialog Show() { var d = Create(); d.Show(); return d; }
    }
  }
}

namespace AndroidX.Fragment.App
{
  public partial class Fragment : Java.Lang.Object
  {
    internal int State;
    public Bundle Arguments { get; set; }
    public FragmentActivity Activity { get; internal set; }
    public Context Context => Activity;
    public View View { get; internal set; }
    public int Id { get; internal set; }
    public string Tag { get; internal set; }
    public bool IsAdded => Activity != null && State > 0;
    public Android.Content.Res.Resources Resources => Context.Resources;
    public string GetString(int resId) => Context.GetString(resId);

    public virtual void OnCreate(Bundle savedInstanceState) { }
    public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
    public virtual void OnStart() { }
    public virtual void OnResume() { }
    public virtual void OnPause() { }
    public virtual void OnStop() { }
    public virtual void OnDestroyView() { }
    public virtual void OnDestroy() { }
  }

  public partial class FragmentActivity : Android.App.Activity
  {
    FragmentManager manager;
    public FragmentManager SupportFragmentManager => manager ??= new FragmentManager(this);
    internal override void MoveFragments() => manager?.MoveAll();
  }

  public partial class FragmentManager : Java.Lang.Object
  {
    readonly FragmentActivity host;
    readonly List<(Fragment fragment, ViewGroup container)> added = new List<(Fragment, ViewGroup)>();
    internal FragmentManager(FragmentActivity host) { this.host = host; }

    public IList<Fragment> Fragments => added.Select(a => a.fragment).ToList();
    public Fragment FindFragmentById(int id) => added.Select(a => a.fragment).LastOrDefault(f => f.Id == id);
    public Fragment FindFragmentByTag(string tag) => added.Select(a => a.fragment).LastOrDefault(f => f.Tag == tag);
    public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

    /// <summary>Adds the fragment into <paramref name="container"/> (or the view with containerId) and brings it to the host's state.</summary>
    internal void Attach(Fragment f, int containerId, ViewGroup container, string tag)
    {
      container ??= containerId == 0 ? null : host.FindViewById<ViewGroup>(containerId)
        ?? throw new Java.Lang.IllegalStateException("No view found for id 0x" + containerId.ToString("x") + " for fragment " + f);
      f.Activity = host;
      f.Id = containerId;
      f.Tag = tag;
      added.Add((f, container));
      Move(f, container, Math.Max(1, host.State));
    }

    internal void Detach(Fragment f)
    {
      int i = added.FindIndex(a => a.fragment == f);
      if (i < 0) return;
      var container = added[i].container;
      added.RemoveAt(i);
      Move(f, container, 0);
    }

    internal void MoveAll() { foreach (var a in added.ToList()) Move(a.fragment, a.container, host.State); }

    void Move(Fragment f, ViewGroup container, int target)
    {
      if (f.State < 1 && target >= 1)
      {
        f.OnCreate(null);
        f.View = f.OnCreateView(host.LayoutInflater, container, null);
        if (f.View != null) { container?.AddView(f.View); f.OnViewCreated(f.View, null); }
        f.State = 1;
      }
      if (f.State < 2 && target >= 2) { f.OnStart(); f.State = 2; }
      if (f.State < 3 && target >= 3) { f.OnResume(); f.State = 3; }
      if (f.State == 3 && target < 3) { f.OnPause(); f.State = 2; }
      if (f.State == 2 && target < 2) { f.OnStop(); f.State = 1; }
      if (f.State == 1 && target < 1)
      {
        f.OnDestroyView();
        if (f.View != null) container?.RemoveView(f.View);
        f.View = null;
        f.OnDestroy();
        f.State = 0;
        f.Activity = null;
      }
    }
  }

  public partial class FragmentTransaction : Java.Lang.Object
  {
    readonly FragmentManager manager;
    readonly List<Action> ops = new List<Action>();
    internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

    public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
    public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { ops.Add(() => manager.Attach(fragment, containerViewId, null, tag)); return this; }
    public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
    public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
    {
      ops.Add(() =>
      {
        foreach (var f in manager.Fragments.Where(f => f.Id == containerViewId)) manager.Detach(f);
        manager.Attach(fragment, containerViewId, null, tag);
      });
      return this;
    }
    public FragmentTransaction Remove(Fragment fragment) { ops.Add(() => manager.Detach(fragment)); return this; }

    /// <summary>Runs on the UI queue, as on a phone.</summary>
    public int Commit() { Device.Post(CommitNow); return 0; }
    /// <summary>
    /// The operations run in order and are then cleared, so committing the same transaction twice
    /// runs them only once; Android throws IllegalStateException on a second commit of one
    /// transaction.
    /// </summary>
    public void CommitNow() { foreach (var op in ops) op(); ops.Clear(); }
  }
}

namespace AndroidX.AppCompat.App
{
  public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity { }
}

namespace AndroidX.LocalBroadcastManager.Content
{
  /// <summary>Delivers an app's broadcasts to the receivers registered for their action, on the UI queue.</summary>
  public partial class LocalBroadcastManager : Java.Lang.Object
  {
    static readonly Dictionary<Context, LocalBroadcastManager> instances = new Dictionary<Context, LocalBroadcastManager>();
    readonly Context context;
    readonly List<(BroadcastReceiver receiver, IntentFilter filter)> receivers = new List<(BroadcastReceiver, IntentFilter)>();
    LocalBroadcastManager(Context context) { this.context = context; }

    public static LocalBroadcastManager GetInstance(Context context)
    {
      var app = context.ApplicationContext;
      lock (instances) return instances.TryGetValue(app, out var m) ? m : instances[app] = new LocalBroadcastManager(app);
    }

    public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { lock (receivers) receivers.Add((receiver, filter)); }
    public void UnregisterReceiver(BroadcastReceiver receiver) { lock (receivers) receivers.RemoveAll(r => r.receiver == receiver); }

    /// <summary>
    /// Receivers are matched on the action alone, while Android's LocalBroadcastManager also
    /// matches the intent's data type, scheme and categories against the filter.
    /// </summary>
    List<BroadcastReceiver> Matching(Intent intent) { lock (receivers) return receivers.Where(r => r.filter.HasAction(intent.Action)).Select(r => r.receiver).ToList(); }

    public bool SendBroadcast(Intent intent)
    {
      var targets = Matching(intent);
      if (targets.Count > 0) Device.Post(() => targets.ForEach(r => r.OnReceive(context, intent)));
      return targets.Count > 0;
    }
  }
}

namespace Plugin.CurrentActivity
{
  public partial interface ICurrentActivity
  {
    Android.App.Activity Activity { get; set; }
    Context AppContext { get; }
    void Init(Android.App.Application application, Bundle bundle = null);
  }

  public static partial class CrossCurrentActivity
  {
    public static ICurrentActivity Current { get; } = new Current();
  }

  sealed class Current : ICurrentActivity
  {
    Android.App.Activity set;
    /// <summary>
    /// The getter returns the stub's top activity whenever there is one, so a value set here only
    /// shows when no activity is on top; the real plugin returns the activity it tracks through
    /// lifecycle callbacks.
    /// </summary>
    public Android.App.Activity Activity { get => Device.TopActivity ?? set; set => set = value; }
    public Context AppContext => Device.App;
    /// <summary>
    /// Init does nothing here, while the real plugin registers activity lifecycle callbacks on the
    /// application.
    /// </summary>
    public void Init(Android.App.Application application, Bundle bundle = null) { }
  }
}
