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
        };
    }

    /// <summary>What the trade makes if closed now: a buy closes at the bid, a sell at the ask.</summary>
    static decimal Profit(Trade t, Symbol s) => ((t.BuySell == 1 ? s.Bid : s.Ask) - t.OpenPrice) * t.Amount * (t.BuySell == 1 ? 1 : -1);
}
