// Stands in for the Android platform: members the app's start, home and gadget pages call that the rest of the stand-in lacks.
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AndroidStub;

namespace Android.Content
{
  [Flags]
  public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000, ClearTask = 0x00008000 }

  public abstract partial class Context
  {
    /// <summary>The app's package: the namespace of its Application class, in lower case.</summary>
    public virtual string PackageName => (Device.App?.GetType().Namespace ?? "app").ToLowerInvariant();
  }

  public partial class Intent
  {
    public ActivityFlags Flags { get; private set; }
    public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
    public bool GetBooleanExtra(string name, bool defaultValue) => Extras?.GetBoolean(name, defaultValue) ?? defaultValue;
  }
}

namespace Android.OS
{
  public static partial class Build
  {
    public static string Manufacturer = "AndroidStub";
    public static string Model = Environment.MachineName;

    public static partial class VERSION
    {
      public static string Release = "13";
    }
  }
}

namespace Android.Util
{
  /// <summary>The system log: lines go to standard error.</summary>
  public static partial class Log
  {
    public static int Error(string tag, string msg) { Console.Error.WriteLine("E/" + tag + ": " + msg); return 0; }
  }
}

namespace Android.Graphics
{
  public partial class Canvas
  {
    public void DrawText(string text, float x, float y, Paint paint)
      => Operations.Add(string.Create(System.Globalization.CultureInfo.InvariantCulture, $"text({x:0.#},{y:0.#}) \"{text}\""));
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
