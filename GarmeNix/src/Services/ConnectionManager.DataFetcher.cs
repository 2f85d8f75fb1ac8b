using System.Threading.Tasks;

namespace GarmeNix.Services
{
    public static partial class ConnectionManager
    {
        /// <summary>
        /// Fetches what the screens load on demand from the dealing server, through the session.
        /// </summary>
        public static class DataFetcher
        {
            public static Task<string> GetNewsDetails(string id) => App.TcpClient.Ask(reply => App.TcpClient.GetNews(id, reply));
        }
    }
}
