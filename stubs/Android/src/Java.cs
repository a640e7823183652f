// Stands in for the Android platform: the Java bridge (Java.Lang, Java.Util, Java.IO, Android.Runtime).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Java.Lang
{
  public partial class Object : IDisposable
  {
    static readonly ConcurrentDictionary<IntPtr, WeakReference<Object>> handles = new ConcurrentDictionary<IntPtr, WeakReference<Object>>();
    static long nextHandle;
    IntPtr handle;
    bool disposed;

    public Object() { }
    /// <summary>
    /// Both arguments are ignored, so the object later gets a fresh counter handle, unlike
    /// Xamarin.Android, where this constructor adopts the given Java reference as its Handle.
    /// </summary>
    public Object(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }

    /// <summary>Zero once disposed.</summary>
    public IntPtr Handle
    {
      get
      {
        if (disposed) return IntPtr.Zero;
        if (handle == IntPtr.Zero)
        {
          handle = new IntPtr(Interlocked.Increment(ref nextHandle));
          handles[handle] = new WeakReference<Object>(this);
        }
        return handle;
      }
    }

    public static T GetObject<T>(IntPtr handle) where T : Object
      => handles.TryGetValue(handle, out var w) && w.TryGetTarget(out var o) ? o as T : null;

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (handle != IntPtr.Zero) handles.TryRemove(handle, out _);
      handle = IntPtr.Zero;
      disposed = true;
    }
  }

  public partial class Runnable : Object
  {
    readonly Action action;
    public Runnable(Action handler) { action = handler; }
    public void Run() => action?.Invoke();
  }

  public partial class Exception : System.Exception
  {
    public Exception() { }
    public Exception(string message) : base(message) { }
  }

  public partial class RuntimeException : Exception
  {
    public RuntimeException(string message) : base(message) { }
  }

  public partial class IllegalStateException : RuntimeException
  {
    public IllegalStateException(string message) : base(message) { }
  }
}

namespace Java.IO
{
  public partial class IOException : Java.Lang.Exception
  {
    public IOException(string message) : base(message) { }
  }

  /// <summary>An open file, by its path on this machine.</summary>
  public partial class FileDescriptor : Java.Lang.Object
  {
    public string Path { get; }
    public FileDescriptor(string path) { Path = path; }
  }

  public partial class File : Java.Lang.Object
  {
    public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
    public string AbsolutePath { get; }
    public string Path => AbsolutePath;
  }
}

namespace Java.Util
{
  /// <summary>A map whose keys are held weakly and compared by identity.</summary>
  public partial class WeakHashMap : Java.Lang.Object
  {
    readonly List<KeyValuePair<WeakReference<object>, object>> entries = new List<KeyValuePair<WeakReference<object>, object>>();

    int IndexOf(object key)
    {
      entries.RemoveAll(e => !e.Key.TryGetTarget(out _));
      // Keys are matched by reference only, unlike Java's WeakHashMap, which matches keys with
      // equals and hashCode, so two equal but distinct keys are separate entries here.
      return entries.FindIndex(e => e.Key.TryGetTarget(out var k) && ReferenceEquals(k, key));
    }

    public Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value)
    {
      lock (entries)
      {
        int i = IndexOf(key);
        var old = i >= 0 ? entries[i].Value as Java.Lang.Object : null;
        var entry = new KeyValuePair<WeakReference<object>, object>(new WeakReference<object>(key), value);
        if (i >= 0) entries[i] = entry; else entries.Add(entry);
        return old;
      }
    }

    public Java.Lang.Object Get(Java.Lang.Object key) { lock (entries) { int i = IndexOf(key); return i >= 0 ? entries[i].Value as Java.Lang.Object : null; } }
    public bool ContainsKey(Java.Lang.Object key) { lock (entries) return IndexOf(key) >= 0; }
    public int Size() { lock (entries) { IndexOf(null); return entries.Count; } }

    public Java.Lang.Object Remove(Java.Lang.Object key)
    {
      lock (entries)
      {
        int i = IndexOf(key);
        if (i < 0) return null;
        var old = entries[i].Value as Java.Lang.Object;
        entries.RemoveAt(i);
        return old;
      }
    }

    public ICollection KeySet() => Entries().Select(e => e.Key).ToList();

    internal List<KeyValuePair<object, object>> Entries()
    {
      lock (entries)
      {
        var list = new List<KeyValuePair<object, object>>();
        foreach (var e in entries)
          if (e.Key.TryGetTarget(out var k)) list.Add(new KeyValuePair<object, object>(k, e.Value));
        return list;
      }
    }
  }
}

namespace Android.Runtime
{
  public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2, DoNotRegister = 16 }

  /// <summary>A typed view over the Java map that a handle names (no copy).</summary>
  public partial class JavaDictionary<K, V> : Java.Lang.Object, IEnumerable<KeyValuePair<K, V>>
  {
    readonly Java.Util.WeakHashMap map;

    public JavaDictionary(IntPtr handle, JniHandleOwnership transfer)
    {
      map = Java.Lang.Object.GetObject<Java.Util.WeakHashMap>(handle)
        ?? throw new ArgumentException("No Java map has this handle.", nameof(handle));
    }

    public int Count => map.Size();

    public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
    {
      foreach (var e in map.Entries())
        yield return new KeyValuePair<K, V>((K)e.Key, e.Value == null ? default(V) : (V)e.Value);
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }
}
