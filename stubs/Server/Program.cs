// Stand-in of the dealing server: `dotnet run --project stubs/Server [tcpPort] [httpPort]`.
using DealingServer;

var tcpPort = args.Length > 0 ? int.Parse(args[0]) : TcpHost.DefaultPort;
var httpPort = args.Length > 1 ? int.Parse(args[1]) : HttpHost.DefaultPort;
var dealer = new Dealer(State.Load());
var tcp = new TcpHost(dealer);
tcp.Start(tcpPort);
new HttpHost(dealer).Start(httpPort);
Console.WriteLine($"Dealing server on 127.0.0.1: session TCP {tcp.Port}, web HTTP {httpPort}. Ctrl+C ends it.");
await Task.Delay(Timeout.Infinite);
