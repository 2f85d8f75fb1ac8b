using System.Threading.Tasks;

namespace GarmeNix.Common
{
    /// <summary>
    /// Asks the dealing server again for the account's open positions; the reply comes back through
    /// the session.
    /// </summary>
    public static class OpenPositionsWebSocket
    {
        public static Task GetOpenPositions()
        {
            App.TcpClient.GetOpenPositions();
            return Task.CompletedTask;
        }
    }
}
