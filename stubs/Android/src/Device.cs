// Stands in for the Android platform: the phone itself (UI thread, activity stack, dialogs, screen layout and walk).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace AndroidStub
{
  /// <summary>The single UI thread: a queue that posted work and await continuations go to.</summary>
  public sealed partial class UiThread : SynchronizationContext
  {
    readonly ConcurrentQueue<(SendOrPostCallback cb, object state)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
    readonly AutoResetEvent signal = new AutoResetEvent(false);
    public Thread Thread { get; internal set; }
    public bool IsCurrent => Thread == System.Threading.Thread.CurrentThread;

    public override void Post(SendOrPostCallback d, object state) { queue.Enqueue((d, state)); signal.Set(); }

    public override void Send(SendOrPostCallback d, object state)
    {
      if (IsCurrent) { d(state); return; }
      using var done = new ManualResetEventSlim();
      Post(s => { try { d(s); } finally { done.Set(); } }, state);
      done.Wait();
    }

    public override SynchronizationContext CreateCopy() => this;

    /// <summary>HTTP requests in flight: the phone is not idle while one is waiting for its answer.</summary>
    static int network;
    static readonly System.Diagnostics.ActivityListener networkListener = new System.Diagnostics.ActivityListener
    {
      ShouldListenTo = source => source.Name == "System.Net.Http",
      Sample = (ref System.Diagnostics.ActivityCreationOptions<System.Diagnostics.ActivityContext> _) => System.Diagnostics.ActivitySamplingResult.AllData,
      ActivityStarted = _ => Interlocked.Increment(ref network),
      ActivityStopped = _ => Interlocked.Decrement(ref network),
    };
    static UiThread() => System.Diagnostics.ActivitySource.AddActivityListener(networkListener);

    /// <summary>Runs posted work on the calling thread until nothing new arrives for <paramref name="quiet"/> and no request is in flight.</summary>
    public void Pump(TimeSpan quiet)
    {
      var oldContext = SynchronizationContext.Current;
      var oldThread = Thread;
      Thread = System.Threading.Thread.CurrentThread;
      SynchronizationContext.SetSynchronizationContext(this);
      try
      {
        while (true)
        {
          while (queue.TryDequeue(out var w)) w.cb(w.state);
          if (!signal.WaitOne(quiet) && queue.IsEmpty && Volatile.Read(ref network) == 0) break;
        }
      }
      finally
      {
        Thread = oldThread;
        SynchronizationContext.SetSynchronizationContext(oldContext);
      }
    }
  }

  public static partial class Device
  {
    public static readonly UiThread Ui = new UiThread();
    static readonly List<Activity> stack = new List<Activity>();
    static readonly List<Dialog> dialogs = new List<Dialog>();

    public static Application App { get; private set; }
    public static IReadOnlyList<Activity> Activities => stack.ToList();
    public static Activity TopActivity => stack.LastOrDefault();
    public static IReadOnlyList<Dialog> Dialogs => dialogs.ToList();
    public static Dialog TopDialog => dialogs.LastOrDefault();

    /// <summary>Folder for preferences and files; ANDROID_STUB_HOME or a temp folder.</summary>
    public static string Home { get; set; } = Environment.GetEnvironmentVariable("ANDROID_STUB_HOME")
      ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "android-stub");

    /// <summary>The network interfaces that are up, by type; the real machine's unless replaced.</summary>
    public static Func<IEnumerable<NetworkInterfaceType>> NetworkInterfaces { get; set; } = () =>
      NetworkInterface.GetAllNetworkInterfaces()
        .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
        .Select(n => n.NetworkInterfaceType).ToList();

    /// <summary>Makes the calling thread the UI thread, creates the app and posts the launcher start.</summary>
    public static void Start(Application app, Type launcherActivity)
    {
      Ui.Thread = Thread.CurrentThread;
      SynchronizationContext.SetSynchronizationContext(Ui);
      App = app;
      app.OnCreate();
      App.StartActivity(new Intent(app, launcherActivity));
    }

    public static void Post(Action action) => Ui.Post(_ => action(), null);
    public static void Pump(TimeSpan quiet) => Ui.Pump(quiet);

    internal static void StartActivity(Intent intent, Activity caller, int requestCode) => Post(() =>
    {
      var type = intent.ComponentType ?? throw new ActivityNotFoundException("No activity for the intent.");
      var prev = TopActivity;
      var activity = (Activity)Activator.CreateInstance(type);
      activity.Intent = intent;
      activity.Caller = caller;
      activity.RequestCode = requestCode;
      prev?.DispatchPause();
      var cleared = intent.Flags.HasFlag(ActivityFlags.ClearTask) ? stack.ToList() : new List<Activity>();
      stack.Add(activity);
      activity.DispatchCreate();
      prev?.DispatchStop();
      foreach (var old in cleared) Destroy(old);
    });

    internal static void Finish(Activity activity) => Post(() =>
    {
      if (!stack.Contains(activity)) return;
      bool wasTop = activity == TopActivity;
      Destroy(activity);
      if (activity.Caller != null && activity.RequestCode >= 0)
        activity.Caller.DeliverResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
      if (wasTop) TopActivity?.DispatchRestart();
    });

    static void Destroy(Activity a)
    {
      a.DispatchPause();
      a.DispatchStop();
      stack.Remove(a);
      foreach (var d in dialogs.Where(d => d.OwnerActivity == a).ToList()) d.Dismiss();
      a.DispatchDestroy();
    }

    internal static void Shown(Dialog d) { if (!dialogs.Contains(d)) dialogs.Add(d); }
    internal static void Hidden(Dialog d) => dialogs.Remove(d);

    /// <summary>The back key: cancels a cancelable dialog on top, else goes to the top activity.</summary>
    public static void Back()
    {
      var d = TopDialog;
      if (d != null) { if (d.Cancelable) d.Cancel(); return; }
      TopActivity?.OnBackPressed();
    }

    /// <summary>"ok": clicks the positive button of the alert on top; a plain dialog is cancelled only when cancelable.</summary>
    public static bool DismissTopDialog()
    {
      var d = TopDialog;
      if (d is AlertDialog alert) { alert.ClickPositive(); return true; }
      if (d != null && d.Cancelable) { d.Cancel(); return true; }
      return false;
    }

    /// <summary>The root view now on screen: the top dialog's, else the top activity's.</summary>
    public static View Screen => (View)TopDialog?.Content ?? TopActivity?.Content;

    /// <summary>The phone screen's width in pixels.</summary>
    public const int ScreenWidth = 1080;

    /// <summary>Measures and lays out the screen at the phone's width, as Android does before drawing.</summary>
    public static void LayOut()
    {
      var root = Screen;
      if (root == null) return;
      root.Measure(View.MeasureSpec.MakeMeasureSpec(ScreenWidth, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
      root.Layout(0, 0, root.MeasuredWidth, root.MeasuredHeight);
    }

    /// <summary>What the view draws itself (background, OnDraw, DispatchDraw), its children left out.</summary>
    public static List<string> Drawing(View view)
    {
      var canvas = new Android.Graphics.Canvas { ChildrenLeftOut = true };
      view.Draw(canvas);
      return canvas.Operations;
    }

    /// <summary>Visible views under <paramref name="root"/> depth-first, with their depth.</summary>
    public static IEnumerable<(View view, int depth)> Walk(View root, int depth = 0)
    {
      if (root == null || root.Visibility != ViewStates.Visible) yield break;
      yield return (root, depth);
      if (root is ViewGroup g)
        for (int i = 0; i < g.ChildCount; i++)
          foreach (var x in Walk(g.GetChildAt(i), depth + 1)) yield return x;
    }

    /// <summary>One screen line: id name, type, text and checked state where the view has them.</summary>
    public static string Describe(View v)
    {
      var s = (ResourceTable.Name("Id", v.Id) ?? "-") + " " + v.GetType().Name;
      if (v is TextView t && !string.IsNullOrEmpty(t.Text)) s += " \"" + t.Text + "\"";
      if (v is CompoundButton c) s += c.Checked ? " [x]" : " [ ]";
      return s;
    }

    /// <summary>The visible view on screen with the given Resource.Id name.</summary>
    public static View Find(string idName)
    {
      int? id = ResourceTable.Id("Id", idName);
      return id == null ? null : Walk(Screen).Select(x => x.view).FirstOrDefault(v => v.Id == id);
    }
  }
}
