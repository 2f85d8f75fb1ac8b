using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using DealingServer;
using VFXConnections;
using Xunit;

namespace GarmeNix.Tests
{
    public class SessionTests
    {
        static readonly VFXToken Token = new VFXToken();

        // A request frame as ClientSession writes it, each value encrypted by the app's token.
        static string Frame(VFXCommand command, int number, params VFXParameter[] parameters) =>
            command + "|" + number + "!" + string.Join(Protocol.ParamSep, parameters.Select(p => p.Name + Protocol.TknEnd
                + (p.Value == null ? Protocol.InvalidParameter : Token.EncryptParameters(p.Value)))) + "@";

        // The app's socket client, pointed at the server's loopback port.
        class Client : TcpClient
        {
            readonly int port;
            public readonly BlockingCollection<string> Received = new BlockingCollection<string>();
            public Client(int port) => this.port = port;
            protected override EndPoint Endpoint => new IPEndPoint(IPAddress.Loopback, port);
            protected override void OnReceived(byte[] buffer, long offset, long size) =>
                Received.Add(Encoding.UTF8.GetString(buffer, (int)offset, (int)size));
        }

        [Fact]
        public void FramesReadBackOnTheOtherSide()
        {
            var request = Protocol.ParseFrame(Frame(VFXCommand.SelectAccount, 7,
                new VFXParameter(VFXParameters.AccountID, 50011L), new VFXParameter(VFXParameters.Lots, 0.5m),
                new VFXParameter(VFXParameters.Comment, "a;b@c!dé"), new VFXParameter(VFXParameters.WLID, null)).TrimEnd('@'));
            Assert.Equal(("SelectAccount", 7), (request.Command, request.Number));
            Assert.Equal(("50011", "0.5", "a;b@c!dé"), (request["AccountID"], request["Lots"], request["Comment"]));
            Assert.Null(request["WLID"]);

            var reply = Protocol.FormatReply(7, new Reply(1, "", "{\"d\":\"x;y@z!\"}"));
            var fields = reply.TrimEnd('@').Split('!')[1].Split(';');
            Assert.Equal("{\"d\":\"x;y@z!\"}", Token.DecryptServerParameters(fields[2]));
        }

        [Theory]
        [InlineData("wrong", "3!-1;Invalid username or password.;@")]
        [InlineData("sara123", "3!1;;")]
        public async Task LoginChecksThePassword(string password, string expected)
        {
            var server = new TcpHost(new Dealer(State.Load()));
            server.Start(0);
            var client = new Client(server.Port);
            try
            {
                Assert.True(client.Connect());
                Assert.False(await client.SendRequestAsync(VFXToken.GenerateBytes(Frame(VFXCommand.SendAuth, 3,
                    new VFXParameter(VFXParameters.Username, "sara"), new VFXParameter(VFXParameters.Password, password)))));
                Assert.True(client.Received.TryTake(out var reply, 5000));
                Assert.StartsWith(expected, reply);
                if (reply.StartsWith("3!1;"))
                    Assert.Contains("\\\"Username\\\":\\\"sara\\\"", Token.DecryptServerParameters(reply.Split(';')[2].TrimEnd('@')));
            }
            finally
            {
                client.Disconnect();
                server.Stop();
            }
        }
    }
}
