/*
 * Sends one request over a real socket and checks the wire format in both directions. A loopback
 * listener plays the server, the session connects to it, and SendToServer writes a SelectAccount
 * request that Protocol.ReadFrames parses back into a Request. The test then writes a reply with
 * Protocol.FormatReply under the same request number. It waits for the request's callback, whose
 * parameters a fresh VFXToken must decrypt to the JSON sent.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DealingServer;
using VFXConnections;
using Xunit;

namespace GarmeNix.Tests
{
    // One collection with the phone's tests: the sessions share ServerMessagesHelper's table of sent requests.
    [Collection("Phone")]
    public class SessionTests
    {
        [Fact]
        public void FramesReadBackOnTheOtherSide()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var tokens = new ConcurrentDictionary<string, VFXToken> { ["sara"] = new VFXToken() };
            var session = new ClientSession
            {
                Address = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port, Username = "sara",
                Queue = new ConcurrentQueue<ClientRequest>(), LocalTokensDictionary = tokens
            };
            Assert.True(session.Connect());
            using var server = listener.AcceptTcpClient();
            ServerResponse answer = null;
            var answered = new ManualResetEventSlim();
            var request = new ClientRequest { VFXCommand = VFXCommand.SelectAccount, CallbackAction = r => { answer = r; answered.Set(); } };
            // A long, a decimal, a string holding the separators ; @ ! and a non-ASCII letter, and
            // a null cover each kind of parameter value.
            request.Parameters.Add(new VFXParameter(VFXParameters.AccountID, 50011L));
            request.Parameters.Add(new VFXParameter(VFXParameters.Lots, 0.5m));
            request.Parameters.Add(new VFXParameter(VFXParameters.Comment, "a;b@c!dé"));
            request.Parameters.Add(new VFXParameter(VFXParameters.WLID, null));
            session.SendToServer(request);

            var received = new StringBuilder();
            var buffer = new byte[4096];
            List<Request> frames;
            // A frame may arrive in pieces, so bytes are appended until ReadFrames finds a
            // complete one.
            while ((frames = Protocol.ReadFrames(received)).Count == 0)
                received.Append(Encoding.UTF8.GetString(buffer, 0, server.GetStream().Read(buffer)));
            var sent = frames[0];
            Assert.Equal("SelectAccount", sent.Command);
            // The values read back as text: the long as 50011, the decimal as 0.5 and the string
            // unchanged despite its separators.
            Assert.Equal(("50011", "0.5", "a;b@c!dé"), (sent["AccountID"], sent["Lots"], sent["Comment"]));
            // A null parameter reads back as null, not as an empty string.
            Assert.Null(sent["WLID"]);

            // The reply carries the request's own number so the session can match it to the
            // waiting callback.
            server.GetStream().Write(Encoding.UTF8.GetBytes(Protocol.FormatReply(sent.Number, new Reply(1, "", "{\"d\":\"x;y@z!\"}"))));
            // The callback runs off the test thread, hence the event with a 5 s limit.
            Assert.True(answered.Wait(5000));
            Assert.Equal("{\"d\":\"x;y@z!\"}", new VFXToken().DecryptServerParameters(answer.ResultParams));
            session.Disconnect();
            listener.Stop();
        }
    }
}
