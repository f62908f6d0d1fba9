/*
 * Runs a loopback HTTP server for tests on a port that is free at startup. Each request's body is
 * read, stored in LastBody and passed with the request to the test's reply function, whose status
 * and UTF-8 text become the response. A background task serves one request at a time until Dispose
 * closes the listener.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

/// <summary>A small HTTP server on 127.0.0.1 whose replies a test chooses; it counts requests.</summary>
public sealed class TestServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Func<HttpListenerRequest, string, (int, string)> reply;
    int count;
    public string Url { get; private set; }
    public int Count { get { return count; } }
    public string LastBody { get; private set; }

    public TestServer(Func<HttpListenerRequest, string, (int, string)> _reply)
    {
        reply = _reply;
        // Binding to port 0 lets the OS pick a free port; the probe is stopped so that
        // HttpListener can take the same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // Closing the listener makes GetContextAsync throw, which ends the loop.
                try { ctx = await listener.GetContextAsync(); } catch (Exception) { return; }
                // Interlocked keeps the count consistent when Count is read from the test thread.
                Interlocked.Increment(ref count);
                LastBody = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                (int status, string body) = reply(ctx.Request, LastBody);
                byte[] data = Encoding.UTF8.GetBytes(body);
                ctx.Response.StatusCode = status;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
            }
        });
    }

    public void Dispose() { listener.Close(); }
}
