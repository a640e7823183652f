/*
 * Lets the user pick an Italian locality from a Places autocomplete fragment and returns its name
 * to the activity that started this one. Initialize configures the fragment: it requests only the
 * place id and name, limits results to localities in Italy, and, when the user has coordinates,
 * biases results toward a box around them. The activity registers itself as the selection
 * listener. A selected place finishes the activity with Ok and a "nome" extra, and an error
 * finishes it with Canceled. The static helpers compute the box corners by moving across a
 * spherical Earth.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidLocation = global::Android.Locations.Location;

using AndroidX.AppCompat.App;
using Android.Gms.Common.Apis;
using Android.Content.PM;
using EvtaNix.Libs.Droid;

using EvtaNix.ShoppingCenter;
using Xamarin.GoogleAndroid.Libraries.Places.Api.Model;
using Xamarin.GoogleAndroid.Libraries.Places.Widget;
using Xamarin.GoogleAndroid.Libraries.Places.Widget.Listener;
using Android.Gms.Maps.Model;
using Android.Gms.Maps;


namespace EvtaNix.ShoppingCenter.Droid
{
    [Activity(
        Label = "LoginPlacesActivity", Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class LoginPlacesActivity : ShoppingCenterPageBase, IPlaceSelectionListener
    {
        private const double DegreesToRadian = System.Math.PI / 180.0;
        private const double RadianToDegrees = 180.0 / System.Math.PI;
        /// <summary>
        /// Mean Earth radius in kilometers, so every range passed to CalculateDerivedPosition is in
        /// kilometers.
        /// </summary>
        private const double EarthRadiusInKilometers = 6371.0;

        AutocompleteSupportFragment autocomplete_fragment;
        
        public override void Initialize()
        {
            base.Initialize();

            SetContentView(Resource.Layout.activity_login_places);

            // The as cast yields null if the layout lacks this fragment or it has another type,
            // and the calls below would then throw.
            autocomplete_fragment = SupportFragmentManager.FindFragmentById(Resource.Id.autocomplete_fragment) as AutocompleteSupportFragment;

            List<Place.Field> fields = new List<Place.Field>();
            fields.Add(Place.Field.Id);
            fields.Add(Place.Field.Name);

            // Only Id and Name are fetched, so a selected Place reliably carries just these two
            // values.
            autocomplete_fragment.SetPlaceFields(fields);
            

            List<string> placeTypes = new List<string>();

            placeTypes.Add("locality");

            autocomplete_fragment.SetTypesFilter(placeTypes);
            

            autocomplete_fragment.SetCountries("IT");

            // Zero is treated as "no location", so the box is built only when both coordinates are
            // nonzero; a user exactly on the equator or prime meridian gets no bias.
            if (TUser.Latitude != 0 && TUser.Longitude != 0)
            {
                LatLng startPoint = new LatLng(TUser.Latitude, TUser.Longitude);
                LatLng bottomLeftPoint = FindBottomLeftExtent(startPoint);
                LatLng topRightPoint = FindTopRightExtent(startPoint);

                RectangularBounds bounds = RectangularBounds.NewInstance(bottomLeftPoint, topRightPoint);

                autocomplete_fragment.SetLocationBias(bounds);
            }

            autocomplete_fragment.SetOnPlaceSelectedListener(this);

        }

        public override void DisposeEx(bool dismissController)
        {
            base.DisposeEx(dismissController);

        }

        public void OnPlaceSelected(Place place)
        {
            // The result carries only the place name, under the key "nome", which the caller reads
            // back.
            Intent i = new Intent();

            Bundle b = new Bundle();

            b.PutString("nome", place.Name);

            i.PutExtras(b);

            SetResult(Result.Ok, i);

            Finish();
        }

        public void OnError(Statuses status)
        {
            SetResult(Result.Canceled);

            Finish();
        }


        /// <summary>
        /// Returns the point reached by travelling range kilometers from source along bearing
        /// degrees (0 north, 90 east) on a great circle. For example, 20 km gives an angular
        /// distance of 20/6371 ≈ 0.00314 rad, about 0.18 degrees.
        /// </summary>
        public static LatLng CalculateDerivedPosition(LatLng source, double range, double bearing)
        {
            var latA = source.Latitude * DegreesToRadian;
            var lonA = source.Longitude * DegreesToRadian;
            var angularDistance = range / EarthRadiusInKilometers;
            var trueCourse = bearing * DegreesToRadian;

            var lat = System.Math.Asin(
                System.Math.Sin(latA) * System.Math.Cos(angularDistance) +
                System.Math.Cos(latA) * System.Math.Sin(angularDistance) * System.Math.Cos(trueCourse));

            var dlon = System.Math.Atan2(
                System.Math.Sin(trueCourse) * System.Math.Sin(angularDistance) * System.Math.Cos(latA),
                System.Math.Cos(angularDistance) - System.Math.Sin(latA) * System.Math.Sin(lat));

            // Wraps the longitude back toward the -π..π range. For example, a sum of 3.2 rad
            // becomes (3.2+π)%2π−π ≈ −3.083 rad.
            var lon = ((lonA + dlon + System.Math.PI) % (System.Math.PI * 2)) - System.Math.PI;

            return new LatLng(lat * RadianToDegrees, lon * RadianToDegrees);
        }
        
        public static LatLng FindBottomLeftExtent(LatLng startpoint)
        {
            // Moving 20 km west and then 20 km south gives the southwest corner. Together with
            // FindTopRightExtent, this makes a box about 40 km on each side around the start
            // point.
            LatLng point1 = CalculateDerivedPosition(startpoint, 20, 270);
            return CalculateDerivedPosition(point1, 20, 180);
        }

        public static LatLng FindTopRightExtent(LatLng startpoint)
        {
            // Moving 20 km east and then 20 km north gives the northeast corner, which
            // RectangularBounds expects as its second argument.
            LatLng point1 = CalculateDerivedPosition(startpoint, 20, 90);
            return CalculateDerivedPosition(point1, 20, 0);
        }
    }

}
