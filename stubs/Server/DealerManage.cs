// Stand-in of the dealing server: the account's pending orders and their cancelling, closing a selection of positions, stop loss and take profit, close by hedge, and what a price's move sets off.
namespace DealingServer;

public partial class Dealer
{
    bool Owns(Session session, Trade t) => session.Client.Accounts.Exists(a => a.AccountId == t.AccountId);

    Trade Position(Session session, string ticket) => state.Positions.Find(t => t.Ticket.ToString() == ticket && Owns(session, t));

    /// <summary>The selected account's pending orders, each with its type (as the app numbers it) and at-price.</summary>
    Reply GetActiveOrders(Session session, Request request) =>
        session.Account == null ? Reply.Refused("No account selected.")
            : Ok(Wrapped(state.Orders.Where(o => o.AccountId == session.Account.AccountId).Select(o =>
            {
                var row = PositionJson(o);
                row["OrderType"] = o.OrderType;
                return row;
            }).ToList()));

    /// <summary>Cancels the pending orders whose tickets the request lists (comma-separated).</summary>
    Reply CancelSelectedLimits(Session session, Request request)
    {
        var tickets = (request["AccountID"] ?? "").Split(',');
        var cancelled = state.Orders.RemoveAll(o => tickets.Contains(o.Ticket.ToString()) && Owns(session, o));
        return cancelled == 0 ? Reply.Refused("No such order.") : Ok(cancelled + " cancelled.");
    }

    /// <summary>Closes the positions whose tickets the request lists, each the lots listed beside it (comma-separated).</summary>
    Reply CloseSelectedOrders(Session session, Request request)
    {
        var lots = (request["OriginalLots"] ?? "").Split(',');
        var closed = (request["AccountID"] ?? "").Split(',').Select((ticket, i) => Position(session, ticket) is { } t
            ? HistoryJson(Close(t, Lots(lots.ElementAtOrDefault(i), t.Amount))) : null).Where(row => row != null).ToList();
        return closed.Count == 0 ? Reply.Refused("Position not found.") : Ok(Wrapped(closed));
    }

    /// <summary>The position keeps the stop loss and take profit asked (none for 0 or nothing); the price reaching one closes it.</summary>
    Reply ManageOrder(Session session, Request request)
    {
        var trade = Position(session, request["AccountID"]);
        if (trade == null)
            return Reply.Refused("Position not found.");
        static decimal? Level(string text) => Price(text, 1) is decimal p && p > 0 ? p : null;
        trade.StopLoss = Level(request["StopLoss"]);
        trade.TakeProfit = Level(request["MLimitPrice"]);
        return Ok(Wrapped(PositionJson(trade)));
    }

    /// <summary>Closes two opposing positions of a symbol against each other, the lots asked of both (at most the smaller's), their profit booked.</summary>
    Reply CloseByHedge(Session session, Request request)
    {
        Trade one = Position(session, request["OrderID"]), other = Position(session, request["ID"]);
        if (one == null || other == null || one.SymbolId != other.SymbolId || one.BuySell == other.BuySell)
            return Reply.Refused("No opposing positions to close.");
        var lots = Lots(request["Lots"], Math.Min(one.Amount, other.Amount));
        return Ok(Wrapped(new[] { Close(one, lots), Close(other, lots) }.Select(HistoryJson).ToList()));
    }

    /// <summary>
    /// After a symbol's price moved: a position whose stop loss or take profit the price reached
    /// closes, and a pending order whose at-price the bid reached opens its position at the current
    /// price (as the app's orders fire: a buy limit at or below, a sell limit and a buy stop at or
    /// above, a sell stop at or below).
    /// </summary>
    void Trigger(Symbol s)
    {
        foreach (var t in state.Positions.Where(t => t.SymbolId == s.SymbolId).ToList())
        {
            var (price, side) = t.BuySell == 1 ? (s.Bid, 1) : (s.Ask, -1);
            if ((price - t.StopLoss) * side <= 0 || (price - t.TakeProfit) * side >= 0)
                Close(t, t.Amount);
        }
        foreach (var o in state.Orders.Where(o => o.SymbolId == s.SymbolId && (o.OrderType is 0 or 3 ? s.Bid <= o.OpenPrice : s.Bid >= o.OpenPrice)).ToList())
        {
            state.Orders.Remove(o);
            (o.OrderType, o.OpenPrice, o.OpenTime) = (null, o.BuySell == 1 ? s.Ask : s.Bid, DateTime.UtcNow);
            state.Positions.Add(o);
        }
    }
}
