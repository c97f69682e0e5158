// Stands in for Renvato's results web API (the server behind the program's Api module), which can't
// be had. A small HTTP server on loopback that keeps every request it receives (password resets,
// events, results) and answers 200 with an empty JSON object, as the client expects. Tests start it
// in-process and point the program at it with RENVATO_API_URL=<BaseAddress>; a user starts it with
// `dotnet run --project stubs/RenvatoApiStandIn -- <port>`, which prints each request it keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace RenvatoApiStandIn
{
    public sealed record Received(string Method, string Path, string Authorization, string Body);

    public sealed class ApiStandIn : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly List<Received> received = new List<Received>();

        public string BaseAddress { get; private set; }

        /// <summary>Called with each request as it is kept.</summary>
        public Action<Received> OnReceived = _ => { };

        public static void Main(string[] args)
        {
            var server = Start(int.Parse(args[0]));
            server.OnReceived = r => Console.WriteLine($"{r.Method} {r.Path} {r.Body}");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Starts listening on 127.0.0.1:port; port 0 takes a free port.</summary>
        public static ApiStandIn Start(int port = 0)
        {
            var server = new ApiStandIn();
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            server.BaseAddress = $"http://127.0.0.1:{port}/";
            server.listener.Prefixes.Add(server.BaseAddress);
            server.listener.Start();
            Task.Run(server.Loop);
            return server;
        }

        public IReadOnlyList<Received> All { get { lock (received) return received.ToList(); } }
        public IReadOnlyList<string> ResetRequests => Bodies("/password/reset");
        public IReadOnlyList<string> Events => Bodies("/events");
        public IReadOnlyList<string> Results => Bodies("/results");

        IReadOnlyList<string> Bodies(string path) => All.Where(r => r.Path == path).Select(r => r.Body).ToList();

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = await reader.ReadToEndAsync();
                lock (received)
                {
                    received.Add(new Received(context.Request.HttpMethod, context.Request.Url.AbsolutePath, context.Request.Headers["Authorization"], body));
                    OnReceived(received[^1]);
                }
                var answer = Encoding.UTF8.GetBytes("{}");
                context.Response.StatusCode = 200;
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(answer);
                context.Response.Close();
            }
        }

        public void Stop()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }

        public void Dispose() => Stop();
    }
}
