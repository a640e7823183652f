// Stands in for the Android platform: MediaPlayer and AudioAttributes, keeping state with no sound device.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Android.Media
{
  public enum AudioContentType { Unknown = 0, Speech = 1, Music = 2, Movie = 3, Sonification = 4 }

  public partial class AudioAttributes : Java.Lang.Object
  {
    AudioAttributes(AudioContentType contentType) { ContentType = contentType; }
    public AudioContentType ContentType { get; }

    public partial class Builder : Java.Lang.Object
    {
      AudioContentType type;
      public Builder SetContentType(AudioContentType contentType) { type = contentType; return this; }
      public AudioAttributes Build() => new AudioAttributes(type);
    }
  }

  /// <summary>
  /// The player's state machine (Idle, Initialized, Prepared, Started, Stopped, End); Prepare reads the
  /// whole source (file, file part or URL) into memory. Playing lasts until stopped, as there is no sound device.
  /// </summary>
  public partial class MediaPlayer : Java.Lang.Object
  {
    public enum PlayerState { Idle, Initialized, Prepared, Started, Stopped, End }
    static readonly HttpClient http = new HttpClient();
    Func<byte[]> source;
    bool looping;

    public PlayerState State { get; private set; }
    public string DataSource { get; private set; }
    public byte[] Data { get; private set; }
    public AudioAttributes AudioAttributes { get; private set; }
    public bool IsPlaying => State == PlayerState.Started;
    public bool Looping { get => looping; set { Alive(); looping = value; } }

    void Alive() { if (State == PlayerState.End) throw new Java.Lang.IllegalStateException("MediaPlayer was released."); }
    void Require(string call, params PlayerState[] states)
    {
      Alive();
      if (Array.IndexOf(states, State) < 0) throw new Java.Lang.IllegalStateException(call + " called in state " + State);
    }

    public void Reset() { Alive(); State = PlayerState.Idle; source = null; Data = null; DataSource = null; looping = false; AudioAttributes = null; }

    public void SetAudioAttributes(AudioAttributes attributes) { Require("setAudioAttributes", PlayerState.Idle, PlayerState.Initialized); AudioAttributes = attributes; }

    public void SetDataSource(string path)
    {
      Require("setDataSource", PlayerState.Idle);
      DataSource = path;
      source = Uri.TryCreate(path, UriKind.Absolute, out var uri) && (uri.Scheme == "http" || uri.Scheme == "https")
        ? () => Task.Run(() => http.GetByteArrayAsync(uri)).GetAwaiter().GetResult()
        : () => File.ReadAllBytes(path);
      State = PlayerState.Initialized;
    }

    /// <summary>
    /// The file is reopened from fd.Path when Prepare runs, unlike Android, which reads from the
    /// already open descriptor.
    /// </summary>
    public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length)
    {
      Require("setDataSource", PlayerState.Idle);
      DataSource = fd.Path;
      source = () =>
      {
        using var f = File.OpenRead(fd.Path);
        f.Seek(offset, SeekOrigin.Begin);
        var buffer = new byte[length];
        int read = 0, n;
        while (read < length && (n = f.Read(buffer, read, (int)length - read)) > 0) read += n;
        if (read < length) throw new Java.IO.IOException("Short read of " + fd.Path);
        return buffer;
      };
      State = PlayerState.Initialized;
    }

    /// <summary>Blocks until the whole source is read; a source that can't be read throws Java.IO.IOException.</summary>
    public void Prepare()
    {
      Require("prepare", PlayerState.Initialized, PlayerState.Stopped);
      try { Data = source(); }
      catch (Exception e) when (!(e is Java.Lang.Exception)) { throw new Java.IO.IOException("Prepare failed: " + e.Message); }
      State = PlayerState.Prepared;
    }

    /// <summary>
    /// Only Prepared and Started are accepted because there is no Paused or PlaybackCompleted state
    /// here, unlike Android, where start also resumes from those states.
    /// </summary>
    public void Start() { Require("start", PlayerState.Prepared, PlayerState.Started); State = PlayerState.Started; }
    public void Stop() { Require("stop", PlayerState.Prepared, PlayerState.Started, PlayerState.Stopped); State = PlayerState.Stopped; }
    public void Release() { State = PlayerState.End; Data = null; }
  }
}
