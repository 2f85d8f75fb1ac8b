using System;
using System.Globalization;
using GarmeNix.Enums;
using GarmeNix.Responses;
using VFXConnections;

namespace GarmeNix
{
    public partial class ClientSession
    {
        /// <summary>The time an order is sent at, given as its last quote's time.</summary>
        internal static string OrderTime => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>A market order of the lots: a buy at the symbol's ask, a sell at its bid; the callback takes the reply.</summary>
        internal void MarketOrder(MWSymbol symbol, bool buy, decimal lots, Action<ServerResponse> callback = null)
        {
            if (buy)
                NewBuyOrder(symbol.SymbolID, (int)DealingType.BUY, lots, symbol.Ask, 0, OrderTime, OrderTime, "", "", "", 0, 0, "", "", callback);
            else
                newSellOrder(symbol.SymbolID, (int)DealingType.SELL, lots, symbol.Bid, 0, OrderTime, OrderTime, "", "", "", 0, 0, "", "", callback);
        }
    }
}
