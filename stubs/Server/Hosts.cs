// Stand-in of the dealing server: the TCP listener for the app's session and the HTTP listener for its web paths.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace DealingServer;

public class TcpHost
{
    // The port the app's server list names (ClientSession's default port too).
    public const int DefaultPort = 55555;

    readonly Dealer dealer;
    TcpListener listener;

    public TcpHost(Dealer dealer) => this.dealer = dealer;

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    /// <summary>Listens on 127.0.0.1; port 0 takes a free one (see Port).</summary>
    public void Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        _ = Task.Run(PushQuotes);
        _ = Task.Run(async () =>
        {
            while (true)
            {
                System.Net.Sockets.TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { return; }
                _ = Task.Run(() => Serve(client));
            }
        });
    }

    public void Stop()
    {
        stopped = true;
        listener.Stop();
    }

    // The connected sessions, each with the lock that keeps a reply and a pushed message apart.
    readonly Dictionary<Session, (NetworkStream Stream, SemaphoreSlim Lock)> connections = new();
    volatile bool stopped;

    /// <summary>Every second the prices move, and each logged-in session is sent the new quotes.</summary>
    async Task PushQuotes()
    {
        while (!stopped)
        {
            await Task.Delay(TickMilliseconds);
            if (stopped)
                break;
            var frames = Encoding.UTF8.GetBytes(string.Concat(dealer.Tick()));
            List<KeyValuePair<Session, (NetworkStream Stream, SemaphoreSlim Lock)>> sessions;
            lock (connections)
                sessions = connections.Where(c => c.Key.User != null).ToList();
            foreach (var (_, connection) in sessions)
                await Write(connection, frames);
        }
    }

    public int TickMilliseconds { get; set; } = 1000;

    static async Task Write((NetworkStream Stream, SemaphoreSlim Lock) connection, byte[] bytes)
    {
        await connection.Lock.WaitAsync();
        try { await connection.Stream.WriteAsync(bytes); }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        finally { connection.Lock.Release(); }
    }

    /// <summary>Reads the session's frames and answers each in turn, until the app disconnects.</summary>
    async Task Serve(System.Net.Sockets.TcpClient client)
    {
        using var _ = client;
        var stream = client.GetStream();
        var session = new Session();
        var pending = new StringBuilder();
        var buffer = new byte[1 << 16];
        var connection = (stream, new SemaphoreSlim(1));
        lock (connections)
            connections[session] = connection;
        try
        {
            int size;
            while ((size = await stream.ReadAsync(buffer)) > 0)
            {
                pending.Append(Encoding.UTF8.GetString(buffer, 0, size));
                foreach (var request in Protocol.ReadFrames(pending))
                {
                    var reply = dealer.Handle(session, request);
                    Console.WriteLine($"{request.Command} #{request.Number} -> {reply.ResultCode} {reply.Error}");
                    await Write(connection, Encoding.UTF8.GetBytes(Protocol.FormatReply(request.Number, reply)));
                }
            }
        }
        catch (IOException) { }
        finally
        {
            lock (connections)
                connections.Remove(session);
        }
    }
}

public class HttpHost
{
    public const int DefaultPort = 55556;

    readonly HttpListener listener = new();
    // The dealer answers the paths a logged-in session's token opens.
    readonly Dealer dealer;

    public HttpHost(Dealer dealer = null) => this.dealer = dealer;
    // The web paths, by method and path under Base/api (or api).
    readonly Dictionary<string, Func<HttpListenerRequest, (int, string)>> routes = new()
    {
        // The API's root: the log-in page's check that the server answers before it logs in.
        ["GET "] = request => (200, "true"),
    };

    public void Start(int port)
    {
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        _ = Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                var path = context.Request.Url.AbsolutePath.Trim('/');
                path = path.StartsWith("Base/") ? path[5..] : path;
                path = path == "api" || path.StartsWith("api/") ? path[3..].TrimStart('/') : path;
                var key = context.Request.HttpMethod + " " + path;
                var (status, body) = routes.TryGetValue(key, out var route) ? route(context.Request) : dealer?.Web(context.Request, path) ?? (404, "Not found.");
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                var bytes = Encoding.UTF8.GetBytes(body);
                await context.Response.OutputStream.WriteAsync(bytes);
                context.Response.Close();
            }
        });
    }
}
