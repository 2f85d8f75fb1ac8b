// Stand-in of the dealing server: an account's statement and the margin its positions hold.
namespace DealingServer;

public partial class Dealer
{
    /// <summary>The history rows of the client's account closed from one day to another (both "yyyy-MM-dd", inclusive).</summary>
    Reply Statement(Session session, Request request)
    {
        var account = session.Client.Accounts.Find(a => a.AccountId.ToString() == request["Accounting"]);
        if (account == null || !DateTime.TryParse(request["FromDate"], out var from) || !DateTime.TryParse(request["ToDate"], out var to))
            return Reply.Refused(account == null ? "Account not found." : "Invalid dates.");
        return Ok(System.Text.Json.JsonSerializer.Serialize(state.History
            .Where(t => t.AccountId == account.AccountId && t.CloseTime?.ToLocalTime().Date >= from.Date && t.CloseTime?.ToLocalTime().Date <= to.Date)
            .Select(HistoryRow).ToList(), Json));
    }

    /// <summary>The margin a position holds: its value at the price it would close at, times its symbol's margin rate.</summary>
    static decimal Margin(Trade t, Symbol s) => (t.BuySell == 1 ? s.Bid : s.Ask) * t.Amount * s.MarginRate;
}
