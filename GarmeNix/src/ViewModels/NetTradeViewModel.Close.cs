using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GarmeNix.Bases;
using GarmeNix.Enums;
using GarmeNix.Responses;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    public partial class NetTradeViewModel
    {
        /// <summary>The dealing sides, as orders send them.</summary>
        const uint BUY = (uint)DealingType.BUY, SELL = (uint)DealingType.SELL;

        static List<MWSymbol> SymbolList => BaseVM.SymbolList;

        ICommand closeAllSelected;

        /// <summary>Closes every net position.</summary>
        public ICommand CloseAllSelectedCommand => closeAllSelected ?? (closeAllSelected = new Command(() =>
        {
            foreach (var netTrade in NetTrades.ToList())
                CloseNet(netTrade);
        }));

        /// <summary>Closes a net position: a deal on the side opposite to its larger leg.</summary>
        void CloseNet(OpenPosition netTrade) => CloseSelected(netTrade.SymSymbolID, (int)(netTrade.BuyQty - netTrade.SellQty > 0 ? SELL : BUY));

        /// <summary>
        /// One row per symbol and side of the kept positions: the amount bought or sold, the average
        /// open price, and the profit at the live quote.
        /// </summary>
        void ShowNetTrades()
        {
            NetTrades.Clear();
            foreach (var side in Cache.Positions.GroupBy(p => (p.SymbolId, p.IsBuy)))
            {
                var amount = side.Sum(p => p.Amount);
                NetTrades.Add(new OpenPosition
                {
                    SymSymbolID = side.Key.SymbolId,
                    Symbol = side.First().SymbolName,
                    BuyQty = side.Key.IsBuy ? amount : 0,
                    SellQty = side.Key.IsBuy ? 0 : amount,
                    OpenPrice = side.Sum(p => p.OpenPrice * p.Amount) / amount,
                });
            }
            IsListEmpty = NetTrades.Count == 0;
            OnCallBack();
        }

        /// <summary>
        /// Prices the net position at its live quote (whole numbers, as the symbol's digits divide
        /// them): a long one closes at the bid, a short one at the ask; the gross profit is the net
        /// amount times the move from the open price.
        /// </summary>
        static OpenPosition GetOpenPosition(OpenPosition netTrade)
        {
            var symbol = SymbolList.FirstOrDefault(s => s.SymbolID == netTrade.SymSymbolID);
            var close = (netTrade.NetPosition >= 0 ? netTrade.BidPrice : netTrade.AskPrice) / (symbol == null ? 1 : OpenPosition.GetDivider(symbol));
            netTrade.GrossPL = netTrade.NetPosition * (close - netTrade.OpenPrice);
            netTrade.GrossPLstring = netTrade.GrossPL.ToString("0.00");
            return netTrade;
        }
    }
}
