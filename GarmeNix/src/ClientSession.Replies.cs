using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using VFXConnections;

namespace GarmeNix
{
    public partial class ClientSession
    {
        /// <summary>
        /// Sends a request through the session's method (which takes the reply's callback) and
        /// ends with the document the reply carries ("d"), or fails with the server's refusal.
        /// </summary>
        internal Task<string> Ask(Action<Action<ServerResponse>> send)
        {
            var reply = new TaskCompletionSource<string>();
            send(response =>
            {
                if (response == null || response.ErrorCode != "")
                    reply.TrySetException(new InvalidOperationException(response?.ErrorCode ?? "No reply."));
                else
                    reply.TrySetResult((string)JObject.Parse(ReadReply(response))["d"]);
            });
            return reply.Task;
        }
    }
}
