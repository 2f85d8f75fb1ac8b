using VFXConnections;

namespace GarmeNix
{
    /// <summary>
    /// The table of sent requests by their message number (0 to 9), through which a reply frame
    /// finds its request.
    /// </summary>
    public static class ServerMessagesHelper
    {
        public static readonly ClientRequest[] ServerMessagesCollection = new ClientRequest[10];

        static int lastIndex;

        /// <summary>
        /// The next number after the last one given whose slot is empty or acknowledged; when all
        /// are waiting, the next number anyway.
        /// </summary>
        public static int FindAvaliableServerMessageIndex()
        {
            lock (ServerMessagesCollection)
            {
                int n = ServerMessagesCollection.Length;
                for (int i = 1; i <= n; i++)
                {
                    int index = (lastIndex + i) % n;
                    var request = ServerMessagesCollection[index];
                    if (request == null || request.Acknowledged)
                        return lastIndex = index;
                }
                return lastIndex = (lastIndex + 1) % n;
            }
        }

        /// <summary>
        /// Hands a reply's text to the session that sent the request.
        /// </summary>
        public static void ReceiveServerResponse(ClientRequest Request, string ParametersString, VFXToken Token)
        {
            Request?.ServerAppClient?.ReceiveFromServer(Token, ParametersString);
        }

        public static void ClearAcknowledgedMessages()
        {
            lock (ServerMessagesCollection)
            {
                for (int i = 0; i < ServerMessagesCollection.Length; i++)
                    if (ServerMessagesCollection[i]?.Acknowledged == true)
                        ServerMessagesCollection[i] = null;
            }
        }
    }
}
