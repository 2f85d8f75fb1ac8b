using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarmeNix
{
    /// <summary>
    /// The symbols whose quotes the app follows. The first time a symbol is named, the session
    /// asks the server for the prices (StartSendPrices); later calls for it change nothing.
    /// </summary>
    public static class realTimeLib
    {
        static readonly HashSet<string> subscribed = new HashSet<string>();

        public static Task prot_Subscribe(string symbol)
        {
            lock (subscribed)
                if (string.IsNullOrEmpty(symbol) || !subscribed.Add(symbol))
                    return Task.CompletedTask;
            return Task.Run(() => App.TcpClient.StartSendPrices());
        }
    }
}
