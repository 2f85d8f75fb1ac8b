using System.Net;

namespace GarmeNix
{
    public partial class ClientSession
    {
        /// <summary>
        /// The dealing server's address and port, as the server list gives them.
        /// </summary>
        protected override EndPoint Endpoint => new DnsEndPoint(Address, Port);
    }
}
