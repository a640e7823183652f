using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using AndroidStub;
using EvtaNix.MallService;
using EvtaNix.ShoppingCenter;
using EvtaNix.ShoppingCenter.Droid;
using Xunit;

// Every test here drives the one static phone stand-in: none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    [CollectionDefinition("phone", DisableParallelization = true)]
    public class PhoneCollection { }

    /// <summary>
    /// One phone per test: a fresh mall service on a free port, a fresh device folder, the app
    /// started on the Android stand-in with its launcher.
    /// </summary>
    [Collection("phone")]
    public abstract class Phone : IDisposable
    {
        public const string Cliente = "3331234567", ClientePwd = "password1";
        public const string Staff = "3339876543", StaffPwd = "password2";

        protected readonly MallServiceHost Service;

        class TestApp : EvtaNix.ShoppingCenter.App
        {
            readonly string host;
            public TestApp(string host) { this.host = host; }
            protected override string WsHost => host;
        }

        protected Phone()
        {
            Device.Home = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"));
            Service = Task.Run(() => MallServiceHost.StartAsync(0)).GetAwaiter().GetResult();
        }

        protected void StartApp()
        {
            Device.Start(new TestApp(Service.BaseUrl), typeof(MainActivity));
            Until(() => Device.TopActivity is MainActivity && !Loading());
        }

        bool Loading() => Device.Find("loader") != null;

        /// <summary>Runs the UI thread until the condition holds (10 s at most), then until it is quiet.</summary>
        protected void Until(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "the screen did not get there in time");
                Device.Pump(TimeSpan.FromMilliseconds(20));
            }
            Device.Pump(TimeSpan.FromMilliseconds(50));
        }

        protected T Find<T>(string id) where T : View => (T)Device.Find(id);

        protected string Text(string id) => Find<TextView>(id)?.Text;

        protected void Tap(string id) => Device.Find(id).PerformClick();

        protected void Type(string id, string text) => Find<TextView>(id).Text = text;

        protected string AlertText() => Device.Walk(Device.TopDialog?.Content).Select(x => x.view).OfType<TextView>()
            .Select(t => t.Text).FirstOrDefault(t => !string.IsNullOrEmpty(t));

        /// <summary>Logs in on the home page and waits for the next page.</summary>
        protected void Login(string phone, string password)
        {
            Type("edtPhone", phone);
            Type("edtPassword", password);
            Tap("btnLogin");
            Until(() => Device.TopDialog != null || TUser.SharedInstance.IsLogged && !Loading() && Device.Find("loginContainer") == null);
        }

        /// <summary>Logs the customer in and saves the consents he must renew, back to the home page.</summary>
        protected void LoginCliente()
        {
            Login(Cliente, ClientePwd);
            Until(() => Device.Find("btnSave") != null);
            Tap("btnSave");
            Until(() => Device.TopDialog != null);
            Device.DismissTopDialog();
            Until(() => Device.TopActivity is MainActivity && Device.Find("titolo_gadget") != null);
        }

        /// <summary>Closes every page, as when the app is stopped.</summary>
        protected void CloseApp()
        {
            foreach (var d in Device.Dialogs) d.Dismiss();
            foreach (var a in Device.Activities.Reverse()) a.Finish();
            Device.Pump(TimeSpan.FromMilliseconds(50));
        }

        public void Dispose()
        {
            CloseApp();
            Task.Run(() => Service.StopAsync()).Wait();
            try { Directory.Delete(Device.Home, true); } catch (IOException) { }
        }
    }
}
