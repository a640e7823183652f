/*
 * Android helpers that convert an RGBColor to an Android color and hide the soft keyboard. They
 * also wrap any .NET object in a JavaHolder so it can be passed where a Java.Lang.Object is
 * required, and unwrap it again. ToJavaObject and ToNetObject form a pair: only objects produced
 * by ToJavaObject can be unwrapped.
 */
using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using EvtaNix.Utils;
using System;

namespace EvtaNix.Libs.Droid
{
  public static class Extensions
  {
    public static Android.Graphics.Color ToColor(this RGBColor srcColor)
    {
      // Argb takes alpha first, so the struct's fields are passed in the order A, R, G, B.
      return Android.Graphics.Color.Argb(srcColor.A, srcColor.R, srcColor.G, srcColor.B);
    }

    /// <summary>
    /// Direct conversion failed
    /// http://forums.xamarin.com/discussion/17172/binding-of-a-net-object-to-a-java-object
    /// </summary>
    public static TObject ToNetObject<TObject>(this Java.Lang.Object value)
    {
      // A null input gives default(TObject), for example 0 when TObject is int.
      if (value == null)
        return default(TObject);

      var jholder = value as JavaHolder;
      if (jholder == null)
        throw new InvalidOperationException("Unable to convert to .NET object. Only Java.Lang.Object created with .ToJavaObject() can be converted.");

      try
      {
        // If Instance is not a TObject, the cast throws, but the finally block still runs.
        return (TObject)jholder.Instance;
      }
      finally
      {
        // The wrapper's Java peer is released once the value has been read, whether or not the
        // cast succeeded.
        value.Dispose();
      }
    }

    /// <summary>
    /// Direct conversion failed
    /// http://forums.xamarin.com/discussion/17172/binding-of-a-net-object-to-a-java-object
    /// </summary>
    public static Java.Lang.Object ToJavaObject<TObject>(this TObject value)
    {
      // A null reference gives null, but a value type's default, such as 0, is still wrapped
      // because IsValueType is true.
      if (object.Equals(value, default(TObject)) && !typeof(TObject).IsValueType)
        return null;

      return new JavaHolder(value);
    }

    public static void HideSoftKeyboard(this Activity activity)
    {
      try
      {
        // With no focused view there is no window token to pass, so nothing is done.
        if (activity.CurrentFocus == null)
          return;

        InputMethodManager inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
        // The keyboard is hidden only while the input method is accepting text, and any exception
        // is swallowed.
        if (inputMethodManager.IsAcceptingText)
          inputMethodManager.HideSoftInputFromWindow(activity.CurrentFocus.WindowToken, HideSoftInputFlags.None);
      }
      catch { }
    }
  }

  public class JavaHolder : Java.Lang.Object
  {
    public readonly object Instance;

    public JavaHolder(object instance)
    {
      Instance = instance;
    }
  }
}
