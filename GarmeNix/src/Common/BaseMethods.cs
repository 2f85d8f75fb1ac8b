using System;
using System.Threading.Tasks;
using VFXConnections;

namespace GarmeNix.Common
{
    /// <summary>The screens' requests to the dealing server, by name.</summary>
    public static class BaseMethods
    {
        /// <summary>
        /// Sends the named request through the session: "GetAllInstruments" asks for the quotes of
        /// the symbols the request names.
        /// </summary>
        public static Task<ServerResponse> FetchData(string name, string request)
        {
            switch (name)
            {
                case "GetAllInstruments":
                    return App.TcpClient.GetSymbolPrices(request);
                default:
                    throw new ArgumentException("No request named " + name, nameof(name));
            }
        }

        /// <summary>The same, waiting for the reply (up to ten seconds; null without one).</summary>
        public static ServerResponse HelperFetchData(string name, string request)
        {
            var reply = FetchData(name, request);
            return reply.Wait(TimeSpan.FromSeconds(10)) ? reply.Result : null;
        }
    }
}
