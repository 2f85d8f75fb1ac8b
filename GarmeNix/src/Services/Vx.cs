using System.Collections.Generic;
using GarmeNix.Responses;

namespace GarmeNix.Services
{
    /// <summary>
    /// The trading client the view models call: the logged-in user and the orders a trade makes.
    /// </summary>
    public static partial class Vx
    {
        /// <summary>
        /// The user the session logged in.
        /// </summary>
        public static Userinfo Userinfo { get => userinfo ?? new Userinfo
        {
            Clienthash = App.TcpClient.LoginResponse?.Sessionid,
            Login = App.TcpClient.Username,
            Password = App.TcpClient.Password
        }; set => userinfo = value; }
        static Userinfo userinfo;

        /// <summary>
        /// The order a trade makes at the symbol's live quote: a buy (order type 1) at the ask, a
        /// sell at the bid, for the amount asked.
        /// </summary>
        public static TradeData GetTrade(ExecuteOrderTradeViewRequest request, LoginRequest login, CurrencyType currency, int volume, string authDetails)
        {
            var type = request.OrderType == 1 ? TradeType.Buy : TradeType.Sell;
            return new TradeData
            {
                Trade_Brokerages = new List<TradeBrokerage>
                {
                    new TradeBrokerage
                    {
                        Type = type,
                        SymbolId = request.Symbol.Id,
                        Lots = (decimal)request.Amount,
                        Price = type == TradeType.Buy ? request.Symbol.Ask : request.Symbol.Bid
                    }
                }
            };
        }
    }

    public partial class Userinfo
    {
        public string Clienthash { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
    }

    public class LoginRequest
    {
        public string clienthash { get; set; }
        public string login { get; set; }
        public string password { get; set; }
    }

    /// <summary>
    /// A trade as the order panel asks for it.
    /// </summary>
    public class ExecuteOrderTradeViewRequest
    {
        public MWSymbol Symbol { get; set; }
        public int OrderType { get; set; }
        public double Amount { get; set; }
        public double price { get; set; }
        public bool placeOrder { get; set; }
        public bool copyTrade { get; set; }
        public string algoName { get; set; }
        public string algoId { get; set; }
        public bool hasSL { get; set; }
        public bool hasTP { get; set; }
        public int selectedSlTp { get; set; }
        public bool AutoSLTP { get; set; }
    }

    public enum CurrencyType
    {
        Dollar
    }

    public enum TradeType
    {
        Buy,
        Sell
    }

    /// <summary>
    /// One order of a trade: its side, symbol, lots and price.
    /// </summary>
    public class TradeBrokerage
    {
        public TradeType Type { get; set; }
        public long SymbolId { get; set; }
        public decimal Lots { get; set; }
        public decimal Price { get; set; }
    }

    public class TradeData
    {
        public List<TradeBrokerage> Trade_Brokerages { get; set; }
    }

    /// <summary>
    /// The session's credentials a trade is sent with.
    /// </summary>
    public static class AuthorisationService
    {
        public static System.Threading.Tasks.Task<string> GetAuthDetails() => System.Threading.Tasks.Task.FromResult(App.TcpClient.LoginResponse?.Sessionid);
    }

    /// <summary>
    /// Sends the chart's trades to the dealing server, one order for each.
    /// </summary>
    public static class ChartWebView
    {
        public static void Trade_BrokerageRequest(string login, int orderType, List<TradeBrokerage> brokerages)
        {
            var time = CurrentAccountRestrictions.ServerTime();
            foreach (var order in brokerages)
            {
                if (order.Type == TradeType.Buy)
                    App.TcpClient.NewBuyOrder(order.SymbolId, 1, order.Lots, order.Price, 0, time, time, "", "", "", 0, 0, "", "");
                else
                    App.TcpClient.newSellOrder(order.SymbolId, 2, order.Lots, order.Price, 0, time, time, "", "", "", 0, 0, "", "");
            }
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// The number a text holds, in the invariant culture; no number gives 0.
        /// </summary>
        public static double AsDouble(this string text) =>
            double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : 0;
    }
}
