using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

// The stand-in phone has one UI queue and one API level: tests in this project run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Droid.Tests
{
    /// <summary>HTTP on 127.0.0.1 at a free port, serving the bytes given per path (404 otherwise) and counting hits.</summary>
    sealed class TestServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly ConcurrentDictionary<string, byte[]> Files = new ConcurrentDictionary<string, byte[]>();
        public readonly ConcurrentDictionary<string, int> Hits = new ConcurrentDictionary<string, int>();
        public string Root { get; }

        public TestServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Root);
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); } catch { return; }
                var path = ctx.Request.Url.AbsolutePath;
                Hits.AddOrUpdate(path, 1, (_, n) => n + 1);
                if (Files.TryGetValue(path, out var bytes)) await ctx.Response.OutputStream.WriteAsync(bytes);
                else ctx.Response.StatusCode = 404;
                ctx.Response.Close();
            }
        }

        /// <summary>The start of a PNG of the given size (what a decoder reads first).</summary>
        public static byte[] Png(int width, int height)
        {
            var b = new byte[33];
            new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(b, 0);
            b[18] = (byte)(width >> 8); b[19] = (byte)width;
            b[22] = (byte)(height >> 8); b[23] = (byte)height;
            return b;
        }

        public void Dispose() => listener.Close();
    }
}
