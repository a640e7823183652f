// Stands in for the Android platform: Context, Intent, Bundle, preferences, resources, OS and network services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;
using AndroidStub;

namespace Android.Content
{
  public enum FileCreationMode { Private = 0 }

  [Flags]
  public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000, ClearTask = 0x00008000 }

  public abstract partial class Context : Java.Lang.Object
  {
    /// <summary>The app's package: the namespace of its Application class, in lower case.</summary>
    public virtual string PackageName => (Device.App?.GetType().Namespace ?? "app").ToLowerInvariant();
    public const string ConnectivityService = "connectivity";
    public const string InputMethodService = "input_method";
    public const string LayoutInflaterService = "layout_inflater";

    public virtual Context ApplicationContext => (Context)Device.App ?? this;
    public virtual Res.Resources Resources => Res.Resources.System;
    public virtual Res.AssetManager Assets => Res.AssetManager.Instance;
    public virtual Java.IO.File FilesDir { get { var d = Path.Combine(Device.Home, "files"); Directory.CreateDirectory(d); return new Java.IO.File(d); } }

    public string GetString(int resId) => Resources.GetString(resId);
    public string GetString(int resId, params object[] formatArgs) => string.Format(GetString(resId), formatArgs);

    public virtual Java.Lang.Object GetSystemService(string name)
    {
      switch (name)
      {
        case ConnectivityService: return new Net.ConnectivityManager();
        case InputMethodService: return Views.InputMethods.InputMethodManager.Instance;
        case LayoutInflaterService: return Views.LayoutInflater.From(this);
        // Only these three names are served; any other name gives null here, including services
        // that Android does provide.
        default: return null;
      }
    }

    /// <summary>Kept in a JSON file under Device.Home/shared_prefs.</summary>
    public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
      => FilePreferences.Open(Path.Combine(Device.Home, "shared_prefs", name + ".json"));

    /// <summary>
    /// The activity starts with no caller and with no check for ActivityFlags.NewTask, which
    /// Android requires when an activity is started from a context that is not an activity.
    /// </summary>
    public virtual void StartActivity(Intent intent) => Device.StartActivity(intent, null, -1);
  }

  public partial class ActivityNotFoundException : Java.Lang.RuntimeException
  {
    public ActivityNotFoundException(string message) : base(message) { }
  }

  public partial class Intent : Java.Lang.Object
  {
    public ActivityFlags Flags { get; private set; }
    public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
    public bool GetBooleanExtra(string name, bool defaultValue) => Extras?.GetBoolean(name, defaultValue) ?? defaultValue;
    public Intent() { }
    public Intent(string action) { Action = action; }
    public Intent(Context packageContext, Type type) { ComponentType = type; }

    public string Action { get; set; }
    public Type ComponentType { get; private set; }
    public OS.Bundle Extras { get; private set; }

    public Intent SetClass(Context packageContext, Type type) { ComponentType = type; return this; }
    public Intent PutExtras(OS.Bundle extras) { (Extras ??= new OS.Bundle()).PutAll(extras); return this; }
    OS.Bundle E => Extras ??= new OS.Bundle();
    public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
    public string GetStringExtra(string name) => Extras?.GetString(name);
  }

  public partial class IntentFilter : Java.Lang.Object
  {
    readonly List<string> actions = new List<string>();
    public IntentFilter() { }
    public IntentFilter(string action) { actions.Add(action); }
    public void AddAction(string action) => actions.Add(action);
    public bool HasAction(string action) => actions.Contains(action);
  }

  public abstract partial class BroadcastReceiver : Java.Lang.Object
  {
    public abstract void OnReceive(Context context, Intent intent);
  }

  public partial interface IDialogInterface
  {
    void Cancel();
    void Dismiss();
  }

  public partial interface IDialogInterfaceOnDismissListener
  {
    void OnDismiss(IDialogInterface dialog);
  }

  public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

  public partial class DialogClickEventArgs : EventArgs
  {
    public DialogClickEventArgs(DialogButtonType which) { Which = which; }
    public DialogButtonType Which { get; }
  }

  public partial interface ISharedPreferences : IDisposable
  {
    string GetString(string key, string defValue);
    int GetInt(string key, int defValue);
    long GetLong(string key, long defValue);
    bool GetBoolean(string key, bool defValue);
    ICollection<string> GetStringSet(string key, ICollection<string> defValues);
    bool Contains(string key);
    ISharedPreferencesEditor Edit();
  }

  public partial interface ISharedPreferencesEditor : IDisposable
  {
    ISharedPreferencesEditor PutString(string key, string value);
    ISharedPreferencesEditor PutInt(string key, int value);
    ISharedPreferencesEditor PutLong(string key, long value);
    ISharedPreferencesEditor PutBoolean(string key, bool value);
    ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
    ISharedPreferencesEditor Remove(string key);
    ISharedPreferencesEditor Clear();
    bool Commit();
    void Apply();
  }

  /// <summary>Preferences kept as JSON in one file; an edit is written when committed.</summary>
  internal sealed partial class FilePreferences : Java.Lang.Object, ISharedPreferences
  {
    static readonly Dictionary<string, FilePreferences> open = new Dictionary<string, FilePreferences>();
    readonly string file;
    readonly Dictionary<string, JsonElement> values;

    FilePreferences(string file)
    {
      this.file = file;
      values = File.Exists(file)
        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
        : new Dictionary<string, JsonElement>();
    }

    internal static FilePreferences Open(string file) { lock (open) return open.TryGetValue(file, out var p) ? p : open[file] = new FilePreferences(file); }

    T Read<T>(string key, T def, JsonValueKind kind, Func<JsonElement, T> get)
    {
      lock (values)
      {
        if (!values.TryGetValue(key, out var v)) return def;
        // Any JSON number passes for both GetInt and GetLong, so a value stored with PutInt reads
        // back through GetLong, where Android throws ClassCastException; here a mismatch throws
        // InvalidCastException instead.
        if (v.ValueKind != kind && !(kind == JsonValueKind.True && v.ValueKind == JsonValueKind.False))
          throw new InvalidCastException("Preference " + key + " is not of the type asked.");
        return get(v);
      }
    }

    public string GetString(string key, string defValue) => Read(key, defValue, JsonValueKind.String, v => v.GetString());
    public int GetInt(string key, int defValue) => Read(key, defValue, JsonValueKind.Number, v => v.GetInt32());
    public long GetLong(string key, long defValue) => Read(key, defValue, JsonValueKind.Number, v => v.GetInt64());
    public bool GetBoolean(string key, bool defValue) => Read(key, defValue, JsonValueKind.True, v => v.GetBoolean());
    public ICollection<string> GetStringSet(string key, ICollection<string> defValues)
      => Read(key, defValues, JsonValueKind.Array, v => (ICollection<string>)new HashSet<string>(v.EnumerateArray().Select(x => x.GetString())));
    public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
    public ISharedPreferencesEditor Edit() => new Editor(this);

    sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
    {
      readonly FilePreferences owner;
      readonly Dictionary<string, JsonElement> changes = new Dictionary<string, JsonElement>();
      readonly HashSet<string> removed = new HashSet<string>();
      bool clear;
      public Editor(FilePreferences owner) { this.owner = owner; }

      ISharedPreferencesEditor Put(string key, object value) { changes[key] = JsonSerializer.SerializeToElement(value); removed.Remove(key); return this; }
      public ISharedPreferencesEditor PutString(string key, string value) => value == null ? Remove(key) : Put(key, value);
      public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
      public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
      public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
      public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => values == null ? Remove(key) : Put(key, new HashSet<string>(values));
      public ISharedPreferencesEditor Remove(string key) { removed.Add(key); changes.Remove(key); return this; }
      public ISharedPreferencesEditor Clear() { clear = true; return this; }

      /// <summary>
      /// A failed file write throws here, while Android's commit returns false; otherwise this
      /// always returns true.
      /// </summary>
      public bool Commit()
      {
        lock (owner.values)
        {
          if (clear) owner.values.Clear();
          foreach (var k in removed) owner.values.Remove(k);
          foreach (var c in changes) owner.values[c.Key] = c.Value;
          Directory.CreateDirectory(Path.GetDirectoryName(owner.file));
          File.WriteAllText(owner.file, JsonSerializer.Serialize(owner.values));
        }
        return true;
      }

      /// <summary>
      /// Apply writes the file at once on the calling thread, while Android updates memory and
      /// writes to disk in the background.
      /// </summary>
      public void Apply() => Commit();
    }
  }
}

namespace Android.Content.PM
{
  public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
}

namespace Android.Content.Res
{
  public partial class Resources : Java.Lang.Object
  {
    internal static readonly Resources System = new Resources();
    public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics();
    public string GetString(int id) => ResourceTable.GetString(id);

    public partial class NotFoundException : Java.Lang.RuntimeException
    {
      public NotFoundException(string message) : base(message) { }
    }
  }

  /// <summary>Assets are the files under the app's Assets folder.</summary>
  public partial class AssetManager : Java.Lang.Object
  {
    internal static readonly AssetManager Instance = new AssetManager();
    public static string Folder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Assets");

    public AssetFileDescriptor OpenFd(string fileName)
    {
      var path = Path.Combine(Folder, fileName);
      if (!File.Exists(path)) throw new Java.IO.IOException(fileName);
      return new AssetFileDescriptor(new Java.IO.FileDescriptor(path), 0, new FileInfo(path).Length);
    }

  }

  public partial class AssetFileDescriptor : Java.Lang.Object
  {
    public AssetFileDescriptor(Java.IO.FileDescriptor fd, long startOffset, long length) { FileDescriptor = fd; StartOffset = startOffset; Length = length; }
    public Java.IO.FileDescriptor FileDescriptor { get; }
    public long StartOffset { get; }
    public long Length { get; }
  }
}

namespace Android.Util
{
  /// <summary>The system log: lines go to standard error.</summary>
  public static partial class Log
  {
    /// <summary>
    /// Returns 0, whereas Android's Log.e returns the number of bytes written.
    /// </summary>
    public static int Error(string tag, string msg) { Console.Error.WriteLine("E/" + tag + ": " + msg); return 0; }
  }

  public partial interface IAttributeSet
  {
    int AttributeCount { get; }
    string GetAttributeName(int index);
    string GetAttributeValue(int index);
    string GetAttributeValue(string namespaceUri, string attribute);
  }

  /// <summary>A 1080x2400 phone at density 3.</summary>
  public partial class DisplayMetrics : Java.Lang.Object
  {
    public float Density { get; set; } = 3f;
    public int DensityDpi => (int)(Density * 160);
    public int WidthPixels { get; set; } = 1080;
    public int HeightPixels { get; set; } = 2400;
  }
}

namespace Android.OS
{
  public partial class Bundle : Java.Lang.Object
  {
    readonly Dictionary<string, object> map = new Dictionary<string, object>();
    public void PutAll(Bundle other) { foreach (var p in other.map) map[p.Key] = p.Value; }
    public void PutString(string key, string value) => map[key] = value;
    public void PutInt(string key, int value) => map[key] = value;
    public void PutBoolean(string key, bool value) => map[key] = value;
    public string GetString(string key) => map.TryGetValue(key, out var v) ? v as string : null;
    public string GetString(string key, string defaultValue) => GetString(key) ?? defaultValue;
    public int GetInt(string key, int defaultValue = 0) => map.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
    public bool GetBoolean(string key, bool defaultValue = false) => map.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
  }

  /// <summary>The UI thread's message queue (AndroidStub.Device.Ui).</summary>
  public partial class Looper : Java.Lang.Object
  {
    public static Looper MainLooper { get; } = new Looper();
  }

  public partial class Handler : Java.Lang.Object
  {
    public Handler() { }
    /// <summary>
    /// The looper is ignored, so every post goes to the UI queue whatever looper was given; on
    /// Android the looper decides the thread.
    /// </summary>
    public Handler(Looper looper) { }
    public bool Post(Java.Lang.Runnable r) { Device.Post(r.Run); return true; }
    public bool Post(Action action) { Device.Post(action); return true; }
  }

  public enum BuildVersionCodes { Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33 }

  public static partial class Build
  {
    public static string Manufacturer = "AndroidStub";
    public static string Model = Environment.MachineName;

    public static partial class VERSION
    {
      public static string Release = "13";
      /// <summary>The API level the phone reports; settable so older-level paths can run.</summary>
      public static BuildVersionCodes SdkInt = BuildVersionCodes.Tiramisu;
    }
  }

  public partial interface IBinder { }
  internal sealed partial class WindowToken : Java.Lang.Object, IBinder { }
}

namespace Android.Net
{
  public enum TransportType { Cellular = 0, Wifi = 1, Bluetooth = 2, Ethernet = 3, Vpn = 4 }
  public enum ConnectivityType { Mobile = 0, Wifi = 1, Bluetooth = 7, Ethernet = 9 }

  public partial class Network : Java.Lang.Object
  {
    internal Network(TransportType transport) { Transport = transport; }
    internal TransportType Transport { get; }
  }

  public partial class NetworkCapabilities : Java.Lang.Object
  {
    readonly TransportType transport;
    internal NetworkCapabilities(TransportType transport) { this.transport = transport; }
    public bool HasTransport(TransportType transportType) => transport == transportType;
  }

  public partial class NetworkInfo : Java.Lang.Object
  {
    internal NetworkInfo(ConnectivityType type) { Type = type; }
    /// <summary>
    /// Always true in this stub, while Android reports the network's actual connection state.
    /// </summary>
    public bool IsConnected => true;
    public ConnectivityType Type { get; }
  }

  /// <summary>Reports this machine's network: the first interface that is up (Wi-Fi preferred).</summary>
  public partial class ConnectivityManager : Java.Lang.Object
  {
    static TransportType? Active()
    {
      var up = Device.NetworkInterfaces().ToList();
      if (up.Count == 0) return null;
      if (up.Contains(NetworkInterfaceType.Wireless80211)) return TransportType.Wifi;
      var t = up[0];
      return t == NetworkInterfaceType.Ppp || t == NetworkInterfaceType.Wwanpp || t == NetworkInterfaceType.Wwanpp2 ? TransportType.Cellular : TransportType.Ethernet;
    }

    public Network ActiveNetwork => Active() is TransportType t ? new Network(t) : null;
    public NetworkCapabilities GetNetworkCapabilities(Network network) => network == null ? null : new NetworkCapabilities(network.Transport);

    public NetworkInfo ActiveNetworkInfo => Active() switch
    {
      null => null,
      TransportType.Wifi => new NetworkInfo(ConnectivityType.Wifi),
      TransportType.Cellular => new NetworkInfo(ConnectivityType.Mobile),
      _ => new NetworkInfo(ConnectivityType.Ethernet),
    };
  }
}
