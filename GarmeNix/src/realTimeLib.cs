using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarmeNix
{
    /// <summary>
    /// The symbols whose quotes the app follows. The first one named starts the session's price
    /// stream (StartSendPrices asks for every symbol's); the others are followed through it, and
    /// naming a followed symbol again changes nothing.
    /// </summary>
    public static class realTimeLib
    {
        static readonly HashSet<string> subscribed = new HashSet<string>();

        public static Task prot_Subscribe(string symbol)
        {
            lock (subscribed)
                if (string.IsNullOrEmpty(symbol) || !subscribed.Add(symbol) || subscribed.Count > 1)
                    return Task.CompletedTask;
            return Task.Run(() => App.TcpClient.StartSendPrices());
        }
    }
}
