// Stand-in for the entitlement service (EMS) on this machine's loopback address: it refuses every request.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace EmsServer
{
    /// <summary>
    /// Listens on 127.0.0.1 at a free port and answers every request with 403 Forbidden: no
    /// product key is known, so nothing is activated, counted or revoked.
    /// </summary>
    public sealed class EmsServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>The service's base address, the form EmsUrl takes.</summary>
        public string Url { get; }

        public EmsServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            Url = $"http://127.0.0.1:{port}/ems/api/v5";
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            byte[] body = Encoding.UTF8.GetBytes("{\"error\":\"Entitlement refused: this service accepts no product key.\"}");
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }

                context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
