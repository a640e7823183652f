// Stands in for the Android platform: View members the tabbed list screens call.
using Android.Graphics;

namespace Android.Views
{
  public partial class View
  {
    Color backgroundColor = Color.Transparent;

    /// <summary>Fills the view with one colour; the screen is drawn again.</summary>
    public void SetBackgroundColor(Color color)
    {
      backgroundColor = color;
      Invalidate();
    }
  }
}
