// Stands in for the phone: starts the mall service stand-in and the app on the Android stand-in,
// then reads one command a line and prints the screen, laid out, after each.
using System;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using AndroidStub;
using AndroidX.Fragment.App;
using AndroidX.LocalBroadcastManager.Content;
using AndroidX.ViewPager2.Widget;
using EvtaNix.MallService;
using EvtaNix.ShoppingCenter;
using EvtaNix.ShoppingCenter.Droid;
using Xamarin.GoogleAndroid.Libraries.Places.Widget;

static class Program
{
    static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(1000);

    static int Main()
    {
        // The service listens where the app's ws_host setting points.
        var host = new Uri(ResourceTable.GetStringByName("ws_host"));
        var service = System.Threading.Tasks.Task.Run(() => MallServiceHost.StartAsync(host.Port)).GetAwaiter().GetResult();

        Device.Start(new App(), typeof(MainActivity));
        Settle();
        Print();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) continue;
            if (parts[0] == "quit") break;
            Console.WriteLine("> " + line.Trim());
            try { Run(parts); Settle(); }
            catch (Exception e) { Console.WriteLine("! " + e.GetType().Name + ": " + e.Message); }
            Print();
        }

        // Off the UI thread, which no longer pumps.
        System.Threading.Tasks.Task.Run(() => service.StopAsync()).Wait();
        return 0;
    }

    /// <summary>Waits until the app is idle and no spinner turns on screen (at most ten seconds more).</summary>
    static void Settle()
    {
        var until = DateTime.Now.AddSeconds(10);
        do Device.Pump(Quiet);
        while (DateTime.Now < until && Device.Walk(Device.Screen).Any(x => x.view is ProgressBar));
    }

    static void Run(string[] c)
    {
        string arg = c.Length > 1 ? c[1] : "";
        switch (c[0])
        {
            case "tap": View(arg).PerformClick(); break;
            case "type": ((TextView)View(arg)).Text = c.Length > 2 ? c[2] : ""; break;
            case "check": ((CompoundButton)View(arg)).PerformClick(); break;
            case "page":
                var pager = Device.Walk(Device.Screen).Select(x => x.view).OfType<ViewPager2>().FirstOrDefault()
                    ?? throw new InvalidOperationException("no pager on screen");
                pager.CurrentItem = int.Parse(arg);
                break;
            case "back": Device.Back(); break;
            case "ok": if (!Device.DismissTopDialog()) Console.WriteLine("! no alert"); break;
            case "place":
                var places = (Device.TopActivity as FragmentActivity)?.SupportFragmentManager.Fragments.OfType<AutocompleteSupportFragment>().FirstOrDefault()
                    ?? throw new InvalidOperationException("no place search on screen");
                places.Pick(string.Join(" ", c.Skip(1)));
                break;
            case "broadcast": LocalBroadcastManager.GetInstance(Device.App).SendBroadcast(new Intent(arg)); break;
            default: Console.WriteLine("! commands: tap ID, type ID TEXT, check ID, page N, back, ok, place NAME, broadcast ACTION, quit"); break;
        }
    }

    static Android.Views.View View(string id) => Device.Find(id) ?? throw new InvalidOperationException("no visible view " + id);

    /// <summary>What a view shows besides text: its image, and what it draws itself.</summary>
    static string Drawn(Android.Views.View view)
    {
        string s = "";
        if (view is ImageView image && image.Drawable != null)
            s += image.Drawable is BitmapDrawable b ? " [bitmap " + b.Bitmap.Width + "x" + b.Bitmap.Height + "]"
                : " [" + (ResourceTable.Name("Drawable", image.Drawable.ResourceId) ?? "image") + "]";
        var drawing = Device.Drawing(view);
        if (drawing.Count > 0) s += " {" + string.Join("; ", drawing) + "}";
        return s;
    }

    static void Print()
    {
        Device.LayOut();
        Console.WriteLine("== " + (Device.TopDialog != null ? "[dialog] " : "") + Device.TopActivity?.Title);
        foreach (var (view, depth) in Device.Walk(Device.Screen))
            Console.WriteLine(new string(' ', depth * 2) + Device.Describe(view).Replace("\n", "\\n") + Drawn(view));
        Console.WriteLine();
    }
}
