// Stands in for the Android platform: Google Places autocomplete, Maps LatLng, Gms Statuses, Location.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Common.Apis;
using Android.Gms.Maps.Model;
using Android.Views;
using Xamarin.GoogleAndroid.Libraries.Places.Api.Model;
using Xamarin.GoogleAndroid.Libraries.Places.Widget.Listener;

namespace Android.Gms.Maps.Model
{
  public partial class LatLng : Java.Lang.Object
  {
    /// <summary>
    /// Values are stored as given, while Android's LatLng clamps latitude to -90..90 and wraps
    /// longitude, so (95, 190) gives (90, -170) there.
    /// </summary>
    public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
    public double Latitude { get; }
    public double Longitude { get; }
  }
}

namespace Android.Gms.Common.Apis
{
  public partial class Statuses : Java.Lang.Object
  {
    public Statuses(int statusCode, string statusMessage) { StatusCode = statusCode; StatusMessage = statusMessage; }
    public int StatusCode { get; }
    public string StatusMessage { get; }
  }
}

namespace Android.Locations
{
  public partial class Location : Java.Lang.Object { }
}

namespace Xamarin.GoogleAndroid.Libraries.Places.Api.Model
{
  public partial class Place : Java.Lang.Object
  {
    public string Id { get; internal set; }
    public string Name { get; internal set; }

    public enum Field { Id, Name, Address, LatLng, Types }
  }

  public abstract partial class LocationBias : Java.Lang.Object { }

  public partial class RectangularBounds : LocationBias
  {
    RectangularBounds(LatLng southwest, LatLng northeast) { Southwest = southwest; Northeast = northeast; }
    public LatLng Southwest { get; }
    public LatLng Northeast { get; }
    public static RectangularBounds NewInstance(LatLng southwest, LatLng northeast) => new RectangularBounds(southwest, northeast);
  }
}

namespace Xamarin.GoogleAndroid.Libraries.Places.Widget.Listener
{
  public partial interface IPlaceSelectionListener
  {
    void OnPlaceSelected(Place place);
    void OnError(Statuses status);
  }
}

namespace Xamarin.GoogleAndroid.Libraries.Places.Widget
{
  /// <summary>
  /// The search box fragment: keeps the fields, type filter, countries and bias it is given, and hands
  /// the place the user picks (Pick) or a failure (Fail) to its listener.
  /// </summary>
  public partial class AutocompleteSupportFragment : AndroidX.Fragment.App.Fragment
  {
    IPlaceSelectionListener listener;
    Android.Widget.EditText box;

    public IList<Place.Field> PlaceFields { get; private set; } = new List<Place.Field>();
    public IList<string> TypesFilter { get; private set; } = new List<string>();
    public IList<string> Countries { get; private set; } = new List<string>();
    public LocationBias LocationBias { get; private set; }

    public void SetPlaceFields(IList<Place.Field> placeFields) => PlaceFields = placeFields.ToList();
    public void SetTypesFilter(IList<string> typesFilter) => TypesFilter = typesFilter.ToList();
    public void SetCountries(params string[] countries) => Countries = countries.ToList();
    public void SetLocationBias(LocationBias locationBias) => LocationBias = locationBias;
    public void SetOnPlaceSelectedListener(IPlaceSelectionListener listener) => this.listener = listener;

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
      => box = new Android.Widget.EditText(inflater.Context);

    /// <summary>The user picks the place named <paramref name="name"/>; the Place carries only the fields asked for.</summary>
    public void Pick(string name)
    {
      if (box != null) box.Text = name;
      var place = new Place();
      if (PlaceFields.Contains(Place.Field.Name)) place.Name = name;
      // This id is built locally, while the real fragment takes ids from the Places service. For
      // example, countries "de" and "at" with the name " Berlin " give "place:de,at:berlin".
      if (PlaceFields.Contains(Place.Field.Id)) place.Id = "place:" + string.Join(",", Countries) + ":" + name.Trim().ToLowerInvariant();
      listener?.OnPlaceSelected(place);
    }

    /// <summary>The search fails with the given status (e.g. 7 network error, 16 canceled).</summary>
    public void Fail(int statusCode, string message) => listener?.OnError(new Statuses(statusCode, message));
  }
}
