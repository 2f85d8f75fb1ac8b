using System;
using System.Threading.Tasks;
using VFXConnections;

namespace GarmeNix
{
    public partial class ClientSession
    {
        /// <summary>
        /// Asks for the quotes of the symbol named ("-1" for all); the task ends with the reply, or
        /// null when the session is not logged in.
        /// </summary>
        internal Task<ServerResponse> GetSymbolPrices(string symbol)
        {
            if (LoginResponse == null)
                return Task.FromResult<ServerResponse>(null);
            var reply = new TaskCompletionSource<ServerResponse>();
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.GetSymbolPrice,
                CallbackAction = new Action<ServerResponse>(s => reply.TrySetResult(s))
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.Symbol, symbol));
            Queue.Enqueue(request);
            SendToServer();
            return reply.Task;
        }

        /// <summary>A reply's payload as the user's token reads it.</summary>
        internal string ReadReply(ServerResponse response) =>
            LocalTokensDictionary[Username].DecryptServerParameters(response.ResultParams);
    }
}
