using System.Net;

namespace GarmeNix
{
    public partial class ClientSession
    {
        /// <summary>
        /// The dealing server's address and port, as the server list gives them.
        /// </summary>
        protected override EndPoint Endpoint => new DnsEndPoint(Address, Port);

        /// <summary>
        /// Sends the next queued request, once the current one is answered.
        /// </summary>
        internal void SendNext() => SendToServer();
    }
}
