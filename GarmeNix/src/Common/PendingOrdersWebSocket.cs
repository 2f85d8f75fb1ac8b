using System.Threading.Tasks;

namespace GarmeNix.Common
{
    /// <summary>
    /// Asks the dealing server again for the account's pending orders; the reply comes back through
    /// the session.
    /// </summary>
    public static class PendingOrdersWebSocket
    {
        public static Task GetOpenPositions()
        {
            App.TcpClient.GetOrders();
            return Task.CompletedTask;
        }
    }
}
