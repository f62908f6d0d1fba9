// Stand-in for the game's content server (textures, asset bundles, charts, audio): a static file
// server for one folder on 127.0.0.1. GET and HEAD answer a file with its Content-Length; a missing
// file is 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Stubs
{
    public sealed class ContentServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string root;
        public string Url { get; private set; }

        public ContentServer(string root)
        {
            this.root = Path.GetFullPath(root);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/')));
                using (HttpListenerResponse res = ctx.Response)
                {
                    if (!file.StartsWith(root) || !File.Exists(file)) { res.StatusCode = 404; continue; }
                    byte[] data = File.ReadAllBytes(file);
                    res.ContentLength64 = data.Length;
                    if (ctx.Request.HttpMethod != "HEAD") res.OutputStream.Write(data, 0, data.Length);
                }
            }
        }

        public void Dispose() { listener.Close(); }
    }
}
