// Stands in for the Android platform: Color, Paint, Path, RectF, Canvas (recording what is drawn), Bitmap, drawables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Android.Graphics
{
  public partial struct Color
  {
    public Color(int argb) { A = (byte)(argb >> 24); R = (byte)(argb >> 16); G = (byte)(argb >> 8); B = (byte)argb; }
    public byte A { get; }
    public byte R { get; }
    public byte G { get; }
    public byte B { get; }
    public static Color Argb(int alpha, int red, int green, int blue) => new Color((alpha & 255) << 24 | (red & 255) << 16 | (green & 255) << 8 | (blue & 255));
    public int ToArgb() => A << 24 | R << 16 | G << 8 | B;
    public static Color White => new Color(unchecked((int)0xFFFFFFFF));
    public static Color Black => new Color(unchecked((int)0xFF000000));
    public static Color Transparent => new Color(0);
    public override string ToString() => "#" + ToArgb().ToString("X8");
  }

  [Flags]
  public enum PaintFlags { AntiAlias = 1, UnderlineText = 8, StrikeThruText = 16 }

  public partial class Paint : Java.Lang.Object
  {
    public Paint() { }
    public Paint(PaintFlags flags) { Flags = flags; }
    public PaintFlags Flags { get; set; }
    public Color Color { get; set; } = Color.Black;
    public Style CurrentStyle { get; private set; } = Style.Fill;
    public float StrokeWidth { get; set; }
    public void SetStyle(Style style) => CurrentStyle = style;

    public sealed partial class Style
    {
      readonly string name;
      Style(string name) { this.name = name; }
      public static readonly Style Fill = new Style("FILL"), Stroke = new Style("STROKE"), FillAndStroke = new Style("FILL_AND_STROKE");
      public override string ToString() => name;
    }
  }

  public partial class Path : Java.Lang.Object
  {
    readonly List<string> shapes = new List<string>();
    public IReadOnlyList<string> Shapes => shapes;
    static string F(float v) => v.ToString("0.#", CultureInfo.InvariantCulture);
    /// <summary>
    /// The direction argument is dropped, unlike Android's Path, where the direction sets the
    /// contour's winding.
    /// </summary>
    public void AddRect(float left, float top, float right, float bottom, Direction dir) => shapes.Add($"rect({F(left)},{F(top)},{F(right)},{F(bottom)})");
    public void AddCircle(float x, float y, float radius, Direction dir) => shapes.Add($"circle({F(x)},{F(y)},{F(radius)})");
    public override string ToString() => string.Join(" ", shapes);

    public sealed partial class Direction
    {
      Direction() { }
      public static readonly Direction Cw = new Direction(), Ccw = new Direction();
    }
  }

  public partial class RectF : Java.Lang.Object
  {
    public RectF() { }
    public RectF(float left, float top, float right, float bottom) => Set(left, top, right, bottom);
    public float Left { get; set; }
    public float Top { get; set; }
    public float Right { get; set; }
    public float Bottom { get; set; }
    public void Set(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
    public float Width() => Right - Left;
    public float Height() => Bottom - Top;
    public float CenterX() => (Left + Right) / 2f;
    public float CenterY() => (Top + Bottom) / 2f;
  }

  public partial class Point : Java.Lang.Object
  {
    public Point() { }
    public Point(int x, int y) { X = x; Y = y; }
    public int X;
    public int Y;
  }

  /// <summary>Records each drawing call as a line, so a screen dump can show it.</summary>
  public partial class Canvas : Java.Lang.Object
  {
    public List<string> Operations { get; } = new List<string>();
    /// <summary>Set when only a view's own drawing is wanted: view groups then skip their children.</summary>
    internal bool ChildrenLeftOut { get; set; }
    /// <summary>
    /// Each draw call adds one text line to Operations and no pixels are drawn, unlike Android,
    /// where the canvas renders into its bitmap; DrawText also ignores the paint's color and size.
    /// </summary>
    public void DrawText(string text, float x, float y, Paint paint)
      => Operations.Add(string.Create(System.Globalization.CultureInfo.InvariantCulture, $"text({x:0.#},{y:0.#}) \"{text}\""));
    public void DrawPath(Path path, Paint paint) => Operations.Add($"path {path} {paint?.Color}");
    public void DrawCircle(float cx, float cy, float radius, Paint paint)
      => Operations.Add(string.Create(CultureInfo.InvariantCulture, $"circle({cx:0.#},{cy:0.#},{radius:0.#}) {paint?.Color}"));
  }

  /// <summary>An image: its encoded bytes or ARGB pixels, and its size.</summary>
  public partial class Bitmap : Java.Lang.Object
  {
    internal Bitmap(int width, int height, byte[] encoded) { Width = width; Height = height; Encoded = encoded; Pixels = new int[width * height]; }
    public int Width { get; }
    public int Height { get; }
    public byte[] Encoded { get; }
    public int[] Pixels { get; }
    public bool IsRecycled { get; private set; }
    /// <summary>
    /// Only a flag is set and the pixel array stays writable, unlike Android, where SetPixel on a
    /// recycled bitmap throws.
    /// </summary>
    public void Recycle() => IsRecycled = true;
    public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, null);
    public void SetPixel(int x, int y, int color) => Pixels[y * Width + x] = color;

    public sealed partial class Config
    {
      Config() { }
      public static readonly Config Argb8888 = new Config();
    }
  }

  public static partial class BitmapFactory
  {
    /// <summary>Reads the size of a PNG, GIF or JPEG; null when the bytes are no such image.</summary>
    public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
    {
      // Only the width and height are read from the header, so Pixels stays all zero, unlike
      // Android, which decodes every pixel and supports further formats such as WebP.
      var d = data.Skip(offset).Take(length).ToArray();
      int Be(int i, int n) { int v = 0; for (int k = 0; k < n; k++) v = v << 8 | d[i + k]; return v; }
      if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G') return new Bitmap(Be(16, 4), Be(20, 4), d);
      if (d.Length >= 10 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F') return new Bitmap(d[6] | d[7] << 8, d[8] | d[9] << 8, d);
      if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
        for (int i = 2; i + 9 < d.Length;)
        {
          if (d[i] != 0xFF) return null;
          int marker = d[i + 1];
          if (marker >= 0xC0 && marker <= 0xC3) return new Bitmap(Be(i + 7, 2), Be(i + 5, 2), d);
          i += 2 + Be(i + 2, 2);
        }
      return null;
    }
  }
}

namespace Android.Graphics.Drawables
{
  public partial class Drawable : Java.Lang.Object
  {
    /// <summary>The Resource.Drawable id it was made from, if any.</summary>
    public int ResourceId { get; internal set; }
  }

  public partial class BitmapDrawable : Drawable
  {
    public BitmapDrawable(Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
    public Bitmap Bitmap { get; }
  }
}
