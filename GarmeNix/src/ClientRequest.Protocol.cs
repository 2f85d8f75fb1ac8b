using System;
using System.Collections.Generic;
using System.Globalization;
using VFXConnections;

namespace GarmeNix
{
    /// <summary>
    /// A request as ClientSession queues and frames it: the command, its parameters, the number
    /// its frame carries and the callback that takes the server's reply.
    /// </summary>
    public partial class ClientRequest
    {
        public ClientRequest()
        {
        }

        public VFXCommand VFXCommand { get; set; }
        public List<VFXParameter> Parameters { get; set; } = new List<VFXParameter>();
        public Action<ServerResponse> CallbackAction { get; set; }
        public int Number { get; set; }
        public bool Acknowledged { get; set; }
        public bool HasParameters => Parameters.Count > 0;

        /// <summary>
        /// The token that encrypts the parameters: the request's own, or a plain one.
        /// </summary>
        public VFXToken CommandToken => VFXToken ?? new VFXToken();

        /// <summary>
        /// Takes the server's reply (a ServerResponse, as a thread start argument): the request
        /// counts as acknowledged, the callback gets the reply, and the session sends the request
        /// queued behind this one.
        /// </summary>
        public void ReceiveResponse(object Response)
        {
            Acknowledged = true;
            CallbackAction?.Invoke(Response as ServerResponse);
            ServerAppClient?.SendNext();
        }

        /// <summary>
        /// A message code's name in words: LOGIN_TOKEN gives "Login Token".
        /// </summary>
        public static string ToEnglish(TokensEnum Token)
        {
            return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(Token.ToString().Replace('_', ' ').ToLowerInvariant());
        }
    }
}
