// Stand-in of the dealing server: the selected account's open positions, its orders and closes, and its history.
namespace DealingServer;

public partial class Dealer
{
    /// <summary>The selected account's open positions.</summary>
    Reply GetOpenPositions(Session session, Request request) =>
        session.Account == null ? Reply.Refused("No account selected.")
            : Ok(Wrapped(state.Positions.Where(p => p.AccountId == session.Account.AccountId).Select(PositionJson).ToList()));

    Dictionary<string, object> PositionJson(Trade t)
    {
        var symbol = state.Symbols.Find(s => s.SymbolId == t.SymbolId);
        return new()
        {
            ["ID"] = t.Ticket,
            ["Symbol"] = t.SymbolId,
            ["SymbolName"] = symbol?.Name,
            ["BuySell"] = t.BuySell,
            ["Amount"] = t.Amount,
            ["OpenPrice"] = t.OpenPrice,
            ["Time"] = t.OpenTime.ToString("yyyy-MM-dd HH:mm:ss"),
            ["ProfitLoss"] = symbol == null ? 0 : Profit(t, symbol),
            ["SL"] = t.StopLoss ?? 0,
            ["TP"] = t.TakeProfit ?? 0,
        };
    }

    /// <summary>What the trade makes if closed now: a buy closes at the bid, a sell at the ask.</summary>
    static decimal Profit(Trade t, Symbol s) => ((t.BuySell == 1 ? s.Bid : s.Ask) - t.OpenPrice) * t.Amount * (t.BuySell == 1 ? 1 : -1);

    /// <summary>A market order opens a position of the lots asked at the current price: a buy at the ask, a sell at the bid.</summary>
    Reply NewOrder(Session session, Request request)
    {
        var symbol = state.Symbols.Find(s => s.SymbolId.ToString() == request["SymbolId"]);
        if (session.Account == null || symbol == null)
            return Reply.Refused(session.Account == null ? "No account selected." : "Unknown symbol.");
        if (!decimal.TryParse(request["Lots"], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var lots) || lots <= 0)
            return Reply.Refused("Invalid lots.");
        var buy = request.Command == "NewBuyOrder";
        var trade = new Trade
        {
            Ticket = state.Positions.Concat(state.History).Select(t => t.Ticket).DefaultIfEmpty(7000).Max() + 1,
            AccountId = session.Account.AccountId,
            SymbolId = symbol.SymbolId,
            BuySell = buy ? 1 : 2,
            Amount = lots,
            OpenPrice = buy ? symbol.Ask : symbol.Bid,
            OpenTime = DateTime.UtcNow,
        };
        state.Positions.Add(trade);
        return Ok(Wrapped(PositionJson(trade)));
    }

    /// <summary>Closes the lots asked (all when none or more) of the account's position at the current price.</summary>
    Reply CloseOrder(Session session, Request request)
    {
        var account = session.Client.Accounts.Find(a => a.AccountId.ToString() == request["AccountID"]);
        var trade = state.Positions.Find(t => t.Ticket.ToString() == request["OrderID"] && t.AccountId == account?.AccountId);
        if (trade == null)
            return Reply.Refused("Position not found.");
        return Ok(Wrapped(HistoryJson(Close(trade, Lots(request["OriginalLots"], trade.Amount)))));
    }

    /// <summary>The lots asked when they are fewer than the amount, else the whole amount.</summary>
    static decimal Lots(string asked, decimal amount) => Price(asked, 1) is decimal l && l > 0 && l < amount ? l : amount;

    /// <summary>
    /// Closes the lots of the position at the current price: the profit goes into its account's
    /// balance, the closed part into the history.
    /// </summary>
    Trade Close(Trade trade, decimal lots)
    {
        var symbol = state.Symbols.Find(s => s.SymbolId == trade.SymbolId);
        var closed = new Trade
        {
            Ticket = trade.Ticket,
            AccountId = trade.AccountId,
            SymbolId = trade.SymbolId,
            BuySell = trade.BuySell,
            Amount = lots,
            OpenPrice = trade.OpenPrice,
            OpenTime = trade.OpenTime,
            ClosePrice = trade.BuySell == 1 ? symbol.Bid : symbol.Ask,
            CloseTime = DateTime.UtcNow,
        };
        closed.Profit = Profit(closed, symbol);
        trade.Amount -= lots;
        if (trade.Amount == 0)
            state.Positions.Remove(trade);
        state.History.Add(closed);
        state.Clients.SelectMany(c => c.Accounts).First(a => a.AccountId == trade.AccountId).Balance += closed.Profit;
        return closed;
    }

    Dictionary<string, object> HistoryJson(Trade t)
    {
        var row = PositionJson(t);
        row["ClosePrice"] = t.ClosePrice;
        row["CloseTime"] = t.CloseTime?.ToString("yyyy-MM-dd HH:mm:ss");
        row["ProfitLoss"] = t.Profit;
        return row;
    }

    /// <summary>
    /// The account's history rows closed in the last days asked (all for 0), as a plain list of
    /// rows (prices and profit as text, the side as the trade opened).
    /// </summary>
    Reply GetTradesHistoryFirst(Session session, Request request)
    {
        var days = int.TryParse(request["DownloadAdditionalCount"], out var d) ? d : 0;
        var from = DateTime.UtcNow.AddDays(-days);
        return Ok(System.Text.Json.JsonSerializer.Serialize(state.History
            .Where(t => t.AccountId.ToString() == request["AccountID"] && session.Client.Accounts.Exists(a => a.AccountId == t.AccountId) && (days == 0 || t.CloseTime >= from))
            .Select(HistoryRow).ToList(), Json));
    }

    /// <summary>A closed trade as a history row: prices and profit as text, dated by its close (the phone's local time).</summary>
    Dictionary<string, object> HistoryRow(Trade t)
    {
        var invariant = System.Globalization.CultureInfo.InvariantCulture;
        var symbol = state.Symbols.Find(s => s.SymbolId == t.SymbolId);
        return new()
        {
            ["Ticket"] = t.Ticket,
            ["Type"] = "Close",
            ["DateTime"] = t.CloseTime,
            ["TransactionDate"] = t.CloseTime?.ToLocalTime(),
            ["SymbolID"] = t.SymbolId,
            ["Symbol"] = symbol?.Name,
            ["Digit"] = symbol?.Digits ?? 0,
            ["Amount"] = t.Amount,
            ["BuySell"] = t.BuySell == 1 ? "B" : "S",
            ["TradeType"] = t.BuySell == 1 ? "Buy" : "Sell",
            ["OpenPrice"] = t.OpenPrice.ToString(invariant),
            ["Profit"] = t.Profit.ToString(invariant),
            ["ClosedTime"] = t.CloseTime?.ToString("yyyy-MM-dd HH:mm:ss"),
        };
    }
}
