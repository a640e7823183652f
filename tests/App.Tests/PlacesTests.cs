/*
 * Tests the place picker that the home page opens: how its autocomplete fragment is set up, that
 * both a picked name and a failed search lead back to MainActivity, and the maths of the bias box
 * corners. Each picker test starts the app through Phone and sets the position on TUser before
 * opening the picker, because the expected bias is worked out from that same position.
 */
using System.Linq;
using AndroidStub;
using AndroidX.Fragment.App;
using EvtaNix.ShoppingCenter;
using EvtaNix.ShoppingCenter.Droid;
using Xamarin.GoogleAndroid.Libraries.Places.Api.Model;
using Xamarin.GoogleAndroid.Libraries.Places.Widget;
using Android.Gms.Maps.Model;
using Xunit;

namespace App.Tests
{
    public class PlacesTests : Phone
    {
        /// <summary>
        /// Taps the place button, waits for LoginPlacesActivity and returns its autocomplete
        /// fragment; Single throws if there is none or more than one.
        /// </summary>
        AutocompleteSupportFragment OpenPicker()
        {
            Tap("btnLuogo");
            Until(() => Device.TopActivity is LoginPlacesActivity);
            return ((FragmentActivity)Device.TopActivity).SupportFragmentManager.Fragments.OfType<AutocompleteSupportFragment>().Single();
        }

        [Fact]
        public void PickedTown_ReturnsItsName_ToTheHomePage()
        {
            StartApp();
            // Set before OpenPicker so that the bias the picker builds uses this 45, 9 centre, the
            // same centre the corner check below uses.
            TUser.Latitude = 45.0;
            TUser.Longitude = 9.0;
            var search = OpenPicker();

            Assert.Equal(new[] { Place.Field.Id, Place.Field.Name }, search.PlaceFields);
            Assert.Equal(new[] { "locality" }, search.TypesFilter);
            Assert.Equal(new[] { "IT" }, search.Countries);
            var bounds = Assert.IsType<RectangularBounds>(search.LocationBias);
            Assert.Equal(LoginPlacesActivity.FindBottomLeftExtent(new LatLng(45.0, 9.0)).Latitude, bounds.Southwest.Latitude);

            search.Pick("Milano");
            // The picked name has to reach txtLuogo on MainActivity; Until fails the test after 10
            // s if it never does.
            Until(() => Device.TopActivity is MainActivity && Text("txtLuogo") == "Milano");
        }

        [Fact]
        public void SearchError_ReturnsCanceled_AndNoBiasWithoutAPosition()
        {
            StartApp();
            // With a zero position the test expects no bias at all, instead of a box around 0, 0.
            TUser.Latitude = 0;
            TUser.Longitude = 0;
            var search = OpenPicker();
            Assert.Null(search.LocationBias);

            // Simulates a failed search; the app is expected to go back to MainActivity and leave
            // txtLuogo empty.
            search.Fail(7, "NETWORK_ERROR");
            Until(() => Device.TopActivity is MainActivity);
            Assert.Equal("", Text("txtLuogo"));
        }

        [Theory]
        [InlineData(45.0, 9.0)]
        [InlineData(-33.9, 151.2)]
        public void BiasBox_CornersLie20KmFromTheCentreOnEachAxis(double lat, double lon)
        {
            var centre = new LatLng(lat, lon);
            var sw = LoginPlacesActivity.FindBottomLeftExtent(centre);
            var ne = LoginPlacesActivity.FindTopRightExtent(centre);

            // 20 km north-south is 20 / 6371 rad of latitude; east-west it widens with the latitude.
            double dLat = 20.0 / 6371.0 * 180 / System.Math.PI;
            // Worked example: dLat = 20 / 6371 × 180 / π ≈ 0.1799°; at latitude 45, cos ≈ 0.7071,
            // so dLon ≈ 0.2544°; at −33.9, cos ≈ 0.830, so dLon ≈ 0.2167°, and a southern latitude
            // gives the same width because cosine is even.
            double dLon = dLat / System.Math.Cos(lat * System.Math.PI / 180);
            // Precision 3 means the values only have to agree once rounded to three decimal
            // places.
            Assert.Equal(lat - dLat, sw.Latitude, 3);
            Assert.Equal(lat + dLat, ne.Latitude, 3);
            Assert.Equal(lon - dLon, sw.Longitude, 3);
            Assert.Equal(lon + dLon, ne.Longitude, 3);
        }
    }
}
