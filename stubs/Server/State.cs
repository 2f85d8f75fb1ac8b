// Stand-in of the dealing server: its state in memory, seeded from seed.json beside the program.
using System.Text.Json;

namespace DealingServer;

public class User
{
    public string Username { get; set; }
    public string Password { get; set; }
    public long ClientId { get; set; }
    public bool TermsAccepted { get; set; }
    public bool RequireChangePassword { get; set; }
    // How the client's commission is computed, as the login reply gives it.
    public int CommCalcType { get; set; }
}

public class Account
{
    public long AccountId { get; set; }
    public decimal Balance { get; set; }
    public decimal Credit { get; set; }
    public bool IsDemo { get; set; }
    public bool MarginAccount { get; set; }
}

public class Client
{
    public long ClientId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public List<Account> Accounts { get; set; } = new();
}

public class Symbol
{
    public long SymbolId { get; set; }
    public string Name { get; set; }
    public int Digits { get; set; }
    public decimal Bid { get; set; }
    public decimal Ask { get; set; }
    // The part of a position's value (price x amount) held as its margin.
    public decimal MarginRate { get; set; }

    /// <summary>The app's quotes are whole numbers: at 2 digits or fewer x100, at 3 x1000, else x10000.</summary>
    public int Divider => Digits <= 2 ? 100 : Digits == 3 ? 1000 : 10000;

    /// <summary>A pip is the quote's last digit.</summary>
    public int PipLocation => Digits;

    // What an order on the symbol goes by: the default and least stop-loss distances in pips, the
    // premium percentages (of the order's value, of bid x lots) and the margin's currency.
    public decimal SLInPips { get; set; }
    public decimal StopLoss { get; set; }
    public decimal StopLossPercent { get; set; }
    public decimal PlaceOrderPercent { get; set; }
    public string MarginCurrency { get; set; }
}

/// <summary>A trade of an account: open while it has no close time, then a row of its history.</summary>
public class Trade
{
    public long Ticket { get; set; }
    public long AccountId { get; set; }
    public long SymbolId { get; set; }
    // 1 buy, 2 sell, as the app's orders give it.
    public int BuySell { get; set; }
    public decimal Amount { get; set; }
    public decimal OpenPrice { get; set; }
    public DateTime OpenTime { get; set; }
    public decimal ClosePrice { get; set; }
    public DateTime? CloseTime { get; set; }
    public decimal Profit { get; set; }
    public decimal? StopLoss { get; set; }
    public decimal? TakeProfit { get; set; }
    // A pending order's type, as the app's OrderTypesEnum numbers it (OpenPrice is its at-price); null for a position.
    public int? OrderType { get; set; }
}

public class NewsItem
{
    public long ID { get; set; }
    // The seed dates each item by how long ago it came, so the news stays recent.
    public double HoursAgo { get; set; }
    public DateTime Time => DateTime.Now.AddHours(-HoursAgo);
    public string Title { get; set; }
    public string Details { get; set; }
}

public class MailItem
{
    public long ID { get; set; }
    public DateTime Time { get; set; }
    public string From { get; set; }
    // The user the mail is to; none for one sent to the desk.
    public string To { get; set; }
    public int? DeptId { get; set; }
    public string Subject { get; set; }
    public string Body { get; set; }
}

public class State
{
    public string CompanyName { get; set; }
    public List<User> Users { get; set; } = new();
    public List<Client> Clients { get; set; } = new();
    public List<Symbol> Symbols { get; set; } = new();
    public List<NewsItem> News { get; set; } = new();
    public List<MailItem> Mails { get; set; } = new();
    public List<AlertItem> Alerts { get; set; } = new();
    public List<BankAccount> BankAccounts { get; set; } = new();
    public List<Trade> Positions { get; set; } = new();
    public List<Trade> History { get; set; } = new();
    // Pending orders: trades that open a position when the price reaches their OpenPrice.
    public List<Trade> Orders { get; set; } = new();
    // The dealing end points (type, curr1, curr2, minamount): the banks a position can be hedged with.
    public List<Dictionary<string, object>> EndPoints { get; set; } = new();

    public static State Load(string path = null) =>
        JsonSerializer.Deserialize<State>(File.ReadAllText(path ?? Path.Combine(AppContext.BaseDirectory, "seed.json")));
}
