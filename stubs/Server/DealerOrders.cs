// Stand-in of the dealing server: new pending orders, kept for the selected account.
using System.Globalization;

namespace DealingServer;

public partial class Dealer
{
    /// <summary>
    /// A pending order of the lots asked: its type (the request's Action, as the app's
    /// OrderTypesEnum numbers it: buy limit, sell limit, buy stop, sell stop), at-price, stop loss
    /// and take profit, the prices in the app's whole numbers. Kept among the account's orders.
    /// </summary>
    Reply NewLimitOrder(Session session, Request request)
    {
        var symbol = state.Symbols.Find(s => s.SymbolId.ToString() == request["SymbolId"]);
        if (session.Account == null || symbol == null)
            return Reply.Refused(session.Account == null ? "No account selected." : "Unknown symbol.");
        if (!int.TryParse(request["Action"], out var type) || type < 0 || type > 3)
            return Reply.Refused("Invalid order type.");
        var lots = Price(request["Lots"], 1) ?? 0;
        var price = Price(request["Price"], symbol.Divider) ?? 0;
        if (lots <= 0 || price <= 0)
            return Reply.Refused(lots <= 0 ? "Invalid lots." : "Invalid price.");
        var order = new Trade
        {
            Ticket = state.Orders.Select(t => t.Ticket).DefaultIfEmpty(6000).Max() + 1,
            AccountId = session.Account.AccountId,
            SymbolId = symbol.SymbolId,
            BuySell = type % 2 == 0 ? 1 : 2,
            OrderType = type,
            Amount = lots,
            OpenPrice = price,
            OpenTime = DateTime.UtcNow,
            StopLoss = Price(request["StopLoss"], symbol.Divider),
            TakeProfit = Price(request["TakeProfit"], symbol.Divider),
        };
        state.Orders.Add(order);
        return Ok(Wrapped(PositionJson(order)));
    }

    /// <summary>A number the app sent, divided into a price (null when none was sent).</summary>
    static decimal? Price(string text, int divider) =>
        decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var value) ? value / divider : null;
}
