using System.Linq;
using System.Threading.Tasks;
using GarmeNix.Enums;

namespace GarmeNix.Bases
{
    public static class OrderFunctions
    {
        /// <summary>
        /// Hedges a net position: a market order on the given side (0 buy, 1 sell) for the amount, at
        /// the symbol's live price, sent through the session. False when the session is not logged in.
        /// </summary>
        public static Task<bool> HeadgeNetPosition(uint buySell, int protocolSource, double amount, long symbolId)
        {
            if (App.TcpClient.LoginResponse == null)
                return Task.FromResult(false);
            var symbol = BaseVM.SymbolList.FirstOrDefault(s => s.SymbolID == symbolId);
            var time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            if (buySell == (uint)DealingType.BUY)
                App.TcpClient.NewBuyOrder(symbolId, (int)DealingType.BUY, (decimal)amount, symbol?.Ask ?? 0, 0, time, time, "", "Hedge", "", 0, 0, "", "");
            else
                App.TcpClient.newSellOrder(symbolId, (int)DealingType.SELL, (decimal)amount, symbol?.Bid ?? 0, 0, time, time, "", "Hedge", "", 0, 0, "", "");
            return Task.FromResult(true);
        }
    }
}
