// Stand-in of the dealing server: each user's inbox and each account's price alerts.
namespace DealingServer;

/// <summary>A price alert of an account: when the symbol's bid, mid or ask (Type 0, 1, 2) reaches Value from below (Condition 0) or above (1).</summary>
public class AlertItem
{
    public long ID { get; set; }
    public long AccountId { get; set; }
    public long SymbolId { get; set; }
    public int Type { get; set; }
    public int Condition { get; set; }
    public decimal Value { get; set; }
}

public class BankAccount
{
    public string Bank { get; set; }
    public string Iban { get; set; }
    public string Currency { get; set; }
}

public partial class Dealer
{
    /// <summary>The mails to the logged-in user.</summary>
    List<MailItem> Inbox(Session session) =>
        state.Mails.FindAll(m => string.Equals(m.To, session.User.Username, StringComparison.OrdinalIgnoreCase));

    /// <summary>The selected account's alerts, each with its symbol's name and its condition in words.</summary>
    Reply GetAlerts(Session session, Request request) =>
        session.Account == null ? Reply.Refused("No account selected.") : Ok(System.Text.Json.JsonSerializer.Serialize(
            state.Alerts.Where(a => a.AccountId == session.Account.AccountId).Select(a => new
            {
                AlertId = a.ID,
                SymbolID = a.SymbolId.ToString(),
                SymbolName = state.Symbols.Find(s => s.SymbolId == a.SymbolId)?.Name,
                a.Type,
                a.Condition,
                a.Value,
                ConditionDescription = new[] { "BID", "MID", "ASK" }[a.Type] + (a.Condition == 0 ? " >= " : " <= ") + a.Value,
                Enabled = true,
            }), Json));
}
