// Stands in for the Android platform: the system Resource ids and the small types of namespaces the app's files name.
using System;

namespace Android
{
  public partial class Resource
  {
    public partial class Animation
    {
      public const int FadeIn = 17432576;
      public const int FadeOut = 17432577;
    }
  }
}

namespace Android.Graphics.Fonts
{
  public partial class FontStyle : Java.Lang.Object { }
}

namespace Android.Database
{
  public partial interface ICursor : IDisposable { }
}

namespace Android.Provider
{
  public static partial class Settings { }
}

namespace AndroidX.Core.App
{
  public static partial class ActivityCompat { }
}

namespace Google.Android.Material.ProgressIndicator
{
  public partial class CircularProgressIndicator : global::Android.Widget.ProgressBar
  {
    public CircularProgressIndicator(global::Android.Content.Context context) : base(context) { }
    public CircularProgressIndicator(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }
  }
}
