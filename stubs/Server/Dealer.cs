// Stand-in of the dealing server: answers each session command from the request and the state.
using System.Text.Json;

namespace DealingServer;

/// <summary>What the server knows of one connected session.</summary>
public class Session
{
    /// <summary>
    /// Set by SendAuth and cleared by Logout; a null User is how Handle tells that a session is not
    /// logged in.
    /// </summary>
    public User User;
    /// <summary>
    /// The client whose ClientId matches the logged-in user's; SelectAccount looks up accounts only
    /// among this client's.
    /// </summary>
    public Client Client;
    /// <summary>
    /// The account that account-specific commands act on: the client's first at login (null if it
    /// has none), then whatever SelectAccount picks.
    /// </summary>
    public Account Account;
}

public partial class Dealer
{
    static readonly JsonSerializerOptions Json = new() { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    /// <summary>
    /// Also the lock object: Handle and Tick both lock on it, so a command never runs while prices
    /// move.
    /// </summary>
    readonly State state;
    /// <summary>
    /// Several names share one handler: NewBuyOrder and NewSellOrder both go to NewOrder, and
    /// NewManageOrder and UpdateManageOrder both go to ManageOrder.
    /// </summary>
    readonly Dictionary<string, Func<Session, Request, Reply>> commands;

    public Dealer(State state)
    {
        this.state = state;
        // Each command the app's ClientSession sends, by the name its frame starts with.
        commands = new()
        {
            ["SendAuth"] = SendAuth,
            ["SelectAccount"] = SelectAccount,
            ["GetAccountSummary"] = GetAccountSummary,
            ["Logout"] = Logout,
            ["GetSymbolPrice"] = GetSymbolPrice,
            ["DownloadSymbolsParameters"] = DownloadSymbolsParameters,
            ["GetOpenPositions"] = GetOpenPositions,
            ["NewBuyOrder"] = NewOrder,
            ["NewSellOrder"] = NewOrder,
            ["CloseOrder"] = CloseOrder,
            ["GetTradesHistoryFirst"] = GetTradesHistoryFirst,
            ["GetAlerts"] = GetAlerts,
            ["NewLimitOrder"] = NewLimitOrder,
            ["GetActiveOrders"] = GetActiveOrders,
            ["CancelSelectedLimits"] = CancelSelectedLimits,
            ["CloseSelectedOrders"] = CloseSelectedOrders,
            ["NewManageOrder"] = ManageOrder,
            ["UpdateManageOrder"] = ManageOrder,
            ["CloseByHedge"] = CloseByHedge,
        };
    }

    /// <summary>
    /// The checks run in order: an unknown name is refused first, even for a session that is not
    /// logged in, and only SendAuth runs without a user.
    /// </summary>
    public Reply Handle(Session session, Request request)
    {
        lock (state)
        {
            if (!commands.TryGetValue(request.Command, out var command))
                return Reply.Refused("Unknown command " + request.Command + ".");
            if (session.User == null && request.Command != "SendAuth")
                return Reply.Refused("Not logged in.");
            return command(session, request);
        }
    }

    Reply SendAuth(Session session, Request request)
    {
        // The username is matched ignoring case, but the password must match exactly.
        var user = state.Users.Find(u => string.Equals(u.Username, request["Username"], StringComparison.OrdinalIgnoreCase));
        if (user == null || user.Password != request["Password"])
            return Reply.Refused("Invalid username or password.");
        session.User = user;
        // The session's account becomes the client's first account, or null when the client has
        // none.
        session.Client = state.Clients.Find(c => c.ClientId == user.ClientId);
        session.Account = session.Client.Accounts.FirstOrDefault();
        var client = session.Client;
        // Flags are sent as the strings "1" and "0", and SelectedAccount is 0 when there is no
        // account; sessionid also registers the token that the web paths accept.
        var login = new Dictionary<string, object>
        {
            ["sessionid"] = WebSession(session),
            ["Username"] = user.Username,
            ["UserId"] = user.ClientId.ToString(),
            ["FName"] = client.FirstName,
            ["LName"] = client.LastName,
            ["CompanyName"] = state.CompanyName,
            ["SelectedAccount"] = session.Account?.AccountId ?? 0,
            ["LastTickTime"] = DateTime.UtcNow,
            ["TermsAccepted"] = user.TermsAccepted ? "1" : "0",
            ["RequireChangePassword"] = user.RequireChangePassword ? "1" : "0",
            ["CommCalcType"] = user.CommCalcType.ToString(),
            ["DemoClient"] = session.Account?.IsDemo == true ? "1" : "0",
            ["SymbolsTicks"] = state.Symbols.Select(Quote).ToList(),
            ["ClientTree"] = new Dictionary<string, object>
            {
                ["ClientID"] = client.ClientId,
                ["UserName"] = user.Username,
                ["FullName"] = client.FirstName + " " + client.LastName,
                ["FirstName"] = client.FirstName,
                ["lastName"] = client.LastName,
                ["Email"] = client.Email,
                ["Accounts"] = client.Accounts.Select(a => AccountJson(client, a)).ToList(),
            },
        };
        // Wrapped serializes the document to a string and then puts that string under "d", so the
        // app has to parse the reply twice.
        return Ok(Wrapped(login));
    }

    Reply SelectAccount(Session session, Request request)
    {
        // Account ids are compared as text against the request's AccountID, and only among the
        // session client's accounts.
        var account = session.Client.Accounts.Find(a => a.AccountId.ToString() == request["AccountID"]);
        if (account == null)
            return Reply.Refused("Account not found.");
        session.Account = account;
        return Ok(JsonSerializer.Serialize(AccountJson(session.Client, account), Json));
    }

    /// <summary>Balance, credit, the open positions' floating P/L and margin, and what follows from them for the selected account.</summary>
    Reply GetAccountSummary(Session session, Request request)
    {
        var account = session.Account;
        // Every figure below comes from positions whose AccountId matches this account, priced at
        // the current quotes of their symbols.
        if (account == null)
            return Reply.Refused("No account selected.");
        var open = state.Positions.Where(p => p.AccountId == account.AccountId).Select(p => (p, s: state.Symbols.Find(s => s.SymbolId == p.SymbolId))).ToList();
        decimal floatingPL = open.Sum(o => Profit(o.p, o.s)), reqMargin = open.Sum(o => Margin(o.p, o.s));
        // For example, balance 1000, credit 0 and floating P/L -50 give equity 950; with 200 of
        // margin that is free margin 750 and margin level 475.00. With no margin, the level is 0
        // so that nothing is divided by zero.
        var equity = account.Balance + account.Credit + floatingPL;
        return Ok(Wrapped(new Dictionary<string, object>
        {
            ["AccountId"] = account.AccountId.ToString(),
            ["Balance"] = account.Balance,
            ["Credit"] = account.Credit,
            ["FloatingPL"] = floatingPL,
            ["Equity"] = equity,
            ["ReqMargin"] = reqMargin,
            ["FreeMargin"] = equity - reqMargin,
            ["MarginLevel"] = reqMargin == 0 ? 0 : Math.Round(equity / reqMargin * 100, 2),
        }));
    }

    Reply Logout(Session session, Request request)
    {
        // The web token stays in webSessions, but once User is null the web paths answer 401 for
        // it.
        var name = session.User.Username;
        session.User = null;
        session.Client = null;
        session.Account = null;
        return Ok(name + " logged out.");
    }

    /// <summary>The quotes of the symbol the request names, or of all for "-1".</summary>
    Reply GetSymbolPrice(Session session, Request request) =>
        Ok(JsonSerializer.Serialize(state.Symbols.Where(s => request["Symbol"] is null or "-1" || s.Name == request["Symbol"]).Select(Quote), Json));

    // The app's token of a market-data message (TokensEnum.MARKET_DATA_TOKEN).
    const int MarketData = 243;
    /// <summary>
    /// Used only inside Tick, under the lock on state.
    /// </summary>
    readonly Random random = new();

    /// <summary>
    /// Moves every symbol's price a step of a random walk, up to two of its smallest units either
    /// way with the spread kept (setting off what the new price reaches), and gives each new quote
    /// as a market-data message.
    /// </summary>
    public List<string> Tick()
    {
        lock (state)
            return state.Symbols.Select(s =>
            {
                // Next(-2, 3) gives a whole number from -2 to 2; with a Divider of 100000, a step
                // of 2 moves the price by 0.00002.
                var step = (decimal)random.Next(-2, 3) / s.Divider;
                // A step that would bring the bid to zero or below is skipped, and the ask does
                // not move either. Trigger still runs on the unchanged price.
                if (s.Bid + step > 0)
                {
                    s.Bid += step;
                    s.Ask += step;
                }
                Trigger(s);
                // Bid and ask go out as the whole numbers that Whole gives, not as decimals.
                return Protocol.FormatMessage(MarketData, s.Name, Whole(s, s.Bid).ToString(), Whole(s, s.Ask).ToString());
            }).ToList();
    }

    /// <summary>The symbol as the app reads it: id, name, digits, its quote in whole numbers and what its orders go by.</summary>
    static Dictionary<string, object> Quote(Symbol s) => new()
    {
        ["ID"] = s.SymbolId,
        ["Name"] = s.Name,
        ["Digits"] = s.Digits,
        ["Bid"] = Whole(s, s.Bid),
        ["Ask"] = Whole(s, s.Ask),
        ["SLInPips"] = s.SLInPips,
        ["StopLoss"] = s.StopLoss,
        ["StopLossPercent"] = s.StopLossPercent,
        ["PlaceOrderPercent"] = s.PlaceOrderPercent,
        ["MarginCurrency"] = s.MarginCurrency,
    };

    /// <summary>
    /// For example, 1.23456 with a Divider of 100000 gives 123456. A value exactly halfway is
    /// rounded to the even number, which is the default of Math.Round for decimals.
    /// </summary>
    static long Whole(Symbol s, decimal price) => (long)Math.Round(price * s.Divider);

    /// <summary>
    /// A successful reply has code 1 and an empty message; the payload carries the data.
    /// </summary>
    static Reply Ok(string payload) => new(1, "", payload);

    /// <summary>The app's replies that carry a document wrap it as a string in "d".</summary>
    static string Wrapped(object inner) =>
        JsonSerializer.Serialize(new Dictionary<string, string> { ["d"] = JsonSerializer.Serialize(inner, Json) }, Json);

    static Dictionary<string, object> AccountJson(Client client, Account a) => new()
    {
        ["LoginId"] = a.AccountId.ToString(),
        ["AccountId"] = a.AccountId,
        ["ClientId"] = client.ClientId,
        ["FirstName"] = client.FirstName,
        ["LastName"] = client.LastName,
        ["Email"] = client.Email,
        ["IsDemo"] = a.IsDemo,
        ["DemoAccount"] = a.IsDemo,
        ["MarginAccount"] = a.MarginAccount,
    };
}
