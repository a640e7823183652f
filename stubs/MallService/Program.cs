// Stands in for the mall's web service: starts it alone on 127.0.0.1 (port: --port N, else MALLSERVICE_PORT, else 5080).
using System;
using System.Threading.Tasks;

namespace EvtaNix.MallService
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            int port = 5080;
            string setting = Environment.GetEnvironmentVariable("MALLSERVICE_PORT");
            int index = Array.IndexOf(args, "--port");
            if (index >= 0 && index + 1 < args.Length)
                setting = args[index + 1];
            if (!string.IsNullOrEmpty(setting))
                port = int.Parse(setting);

            var host = await MallServiceHost.StartAsync(port);
            Console.WriteLine("MallService listening on " + host.BaseUrl);
            await host.WaitForShutdownAsync();
        }
    }
}
