using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidStub;
using AndroidX.ViewPager2.Widget;
using EvtaNix.ShoppingCenter;
using EvtaNix.ShoppingCenter.Droid;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace App.Tests
{
    public class GadgetTests : Phone
    {
        [Fact]
        public void GuestSection_ShowsOnlyTheCampaignImage()
        {
            StartApp();

            // The campaign image loads later. It counts as shown only once its drawable is a
            // bitmap.
            Until(() => Find<ImageView>("img_gadget").Drawable is BitmapDrawable);
            Assert.Null(Device.Find("titolo_gadget"));
            Assert.Null(Device.Find("gadgetViewPager"));
            Assert.Null(Device.Find("gadgetPagerIndicator"));
        }

        [Fact]
        public void LoggedInSection_ShowsTheGallery_AndSwipingMovesTheIndicator()
        {
            StartApp();
            Login(Staff, StaffPwd);
            Until(() => Device.Find("titolo_gadget") != null);

            TCampaign campaign = TMallManager.GetStoredCampaignForMall(TMallManager.MallId, TCampaign.TipoCampagnaEnum.Gadget);
            // The title is the upper-cased campaign title, a newline, then the participation
            // dates.
            Assert.Equal(campaign.Info.titolo.ToUpper() + "\n" + campaign.DatePartecipazione, Text("titolo_gadget"));
            Assert.Equal("Gadget disponibili: " + campaign.Info.nroDisponibili, Text("sottotitolo_gadget"));
            Assert.Null(Device.Find("img_gadget"));

            var pager = Find<ViewPager2>("gadgetViewPager");
            var indicator = Find<SimpleViewPagerIndicator>("gadgetPagerIndicator");
            Assert.Equal(campaign.Info.imgInfografica.Length, pager.Adapter.ItemCount);
            Assert.Equal(pager.Adapter.ItemCount, indicator.Pages);
            Assert.Equal(0, indicator.PageIndex);

            // There is no Until here, so the indicator must follow the pager at once.
            pager.CurrentItem = 2;
            Assert.Equal(2, indicator.PageIndex);
        }

        [Fact]
        public void GadgetPage_ShowsTheUsersGadget_WithItsQrAndDeadline()
        {
            StartApp();
            LoginCliente();

            Tap("imgPage");
            Until(() => Device.TopActivity is GadgetActivity && Device.Find("scrollView") != null);

            Assert.Null(Device.Find("progress"));
            Assert.False(string.IsNullOrEmpty(Text("txtTitle")));
            Assert.False(string.IsNullOrEmpty(Text("txtInfoVincita")));
            Assert.False(string.IsNullOrEmpty(Text("txtDesc")));

            // The deadline comes from the same service data. Its first ten characters, yyyy-MM-dd,
            // are shown as dd/MM/yyyy.
            var premio = Task.Run(() => TSectionManager.SharedInstance.RequestGadget(12)).Result.Data[0].Premio;
            Assert.Equal(DateTime.ParseExact(premio.dataUltimaRitiroPremio.Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), Text("txtTermine"));

            Bitmap qr = ((BitmapDrawable)Find<ImageView>("imgQRCode").Drawable).Bitmap;
            // The QR side is 180 dp scaled by density: 360 px at density 2, 270 px at 1.5.
            int side = Convert.ToInt32(180 * Device.TopActivity.Resources.DisplayMetrics.Density);
            Assert.Equal(side, qr.Width);
            // The payload is "gadget,<idCampagna>,<CodUtente>".
            Assert.Equal("gadget," + premio.idCampagna + "," + TUser.SharedInstance.CodUtente, Decode(qr));
        }

        /// <summary>
        /// Each int pixel is copied as four little-endian bytes. On a little-endian machine an ARGB
        /// int then lies in memory as B, G, R, A, hence BGRA32. The result is null when the reader
        /// finds no code.
        /// </summary>
        static string Decode(Bitmap bitmap)
        {
            var bgra = new byte[bitmap.Pixels.Length * 4];
            for (int i = 0; i < bitmap.Pixels.Length; i++)
                BitConverter.GetBytes(bitmap.Pixels[i]).CopyTo(bgra, i * 4);
            var source = new RGBLuminanceSource(bgra, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
            return new QRCodeReader().decode(new BinaryBitmap(new HybridBinarizer(source)))?.Text;
        }

        [Fact]
        public void GadgetPage_StaysPlainAndEmpty_WhenTheUserHasNoGadget()
        {
            StartApp();
            Login(Staff, StaffPwd);
            Until(() => Device.Find("imgPage") != null);

            Tap("imgPage");
            // A user without a gadget ends loading with no content, so the wait is for the
            // progress view to go.
            Until(() => Device.TopActivity is GadgetActivity && Device.Find("progress") == null);

            Assert.Null(Device.Find("scrollView"));
            Assert.Null(Device.TopDialog);
        }

        [Fact]
        public void ThankYouDialog_ClosesOnlyByItsButton_AndNotifiesOnce()
        {
            StartApp();
            int closed = 0;
            var dialog = DialogCollectionThankyou.Create(Device.TopActivity);
            dialog.OnClose += (s, e) => closed++;
            dialog.Show();

            // Back must not close the dialog, and DismissTopDialog reports it could not.
            Device.Back();
            Assert.False(Device.DismissTopDialog());
            Assert.True(dialog.IsShowing);
            Assert.Equal(0, closed);

            Tap("btnHome");
            Assert.False(dialog.IsShowing);
            Assert.Equal(1, closed);

            // Closing again after the button must not raise OnClose a second time.
            dialog.Dismiss();
            Assert.Equal(1, closed);
        }
    }
}
