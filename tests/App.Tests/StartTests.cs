/*
 * Checks the home page for a guest, after a successful login that must survive a restart, and
 * after a login the service refuses, each on the fresh service and device folder Phone provides.
 */
using Android.Views;
using AndroidStub;
using EvtaNix.ShoppingCenter;
using EvtaNix.ShoppingCenter.Droid;
using Xunit;

namespace App.Tests
{
    public class StartTests : Phone
    {
        [Fact]
        public void Guest_IsNotGreetedAndIsOfferedTheLogin()
        {
            StartApp();

            Assert.Equal("", Text("txtNomeUser"));
            Assert.NotNull(Device.Find("btnLogin"));
            Assert.NotNull(Device.Find("btnCatalogoPremi"));
        }

        [Fact]
        public void Login_StoresTheUser_WhoIsGreetedOnTheNextStart()
        {
            StartApp();
            Login(Staff, StaffPwd);

            // The greeting is the staff user's name as the test service returns it, with "Ciao" on
            // the line above.
            Assert.Equal("Ciao\nAnna", Text("txtNomeUser"));
            Assert.Null(Device.Find("loginContainer"));

            // The app starts again on the same phone: the stored user is greeted without a login.
            CloseApp();
            // CloseApp leaves Device.Home in place, so this second start reads the user that the
            // first run stored.
            StartApp();
            Assert.Equal("Ciao\nAnna", Text("txtNomeUser"));
        }

        [Fact]
        public void WrongPassword_ShowsTheServiceRefusal()
        {
            StartApp();
            // Login stops waiting as soon as a dialog opens, so the refusal alert is already on
            // screen here.
            Login(Staff, "sbagliata");

            Assert.Equal("Credenziali non valide", AlertText());
            Assert.False(TUser.SharedInstance.IsLogged);
            Device.DismissTopDialog();
            Assert.NotNull(Device.Find("btnLogin"));
        }
    }
}
