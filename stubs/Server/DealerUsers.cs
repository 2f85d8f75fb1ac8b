// Stand-in of the dealing server: the demo accounts it opens for the app's demo form.
using System.Text.Json;

namespace DealingServer;

public partial class Dealer
{
    /// <summary>
    /// A demo client of the name given, with a demo account of the deposit asked (10000 when none)
    /// and a user of its own to log in with; answered as the app's demo form reads it.
    /// </summary>
    string CreateDemo(Func<string, string> field)
    {
        var name = field("Name")?.Trim();
        if (string.IsNullOrEmpty(name))
            return JsonSerializer.Serialize(new { code = 1, status = "Refused", message = "Enter your name." });
        var names = name.Split(' ', 2);
        var client = new Client
        {
            ClientId = state.Clients.Max(c => c.ClientId) + 1,
            FirstName = names[0],
            LastName = names.Length > 1 ? names[1] : "",
            Email = field("Email"),
        };
        var account = new Account
        {
            AccountId = state.Clients.SelectMany(c => c.Accounts).Max(a => a.AccountId) + 1,
            Balance = decimal.TryParse(field("DepositAmt"), out var deposit) && deposit > 0 ? deposit : 10000,
            IsDemo = true,
            MarginAccount = true,
        };
        client.Accounts.Add(account);
        var user = new User { Username = "demo" + account.AccountId, Password = random.Next(100000, 1000000).ToString(), ClientId = client.ClientId, TermsAccepted = true, CommCalcType = 1 };
        state.Clients.Add(client);
        state.Users.Add(user);
        return JsonSerializer.Serialize(new
        {
            code = 0,
            status = "Success",
            message = $"Demo account {account.AccountId} opened: user {user.Username}, password {user.Password}.",
            data = new { GetAccounts = new[] { new { user.Username, user.Password, AccountID = account.AccountId, FullName = name, Balance = (long)account.Balance, IsDemo = true } } },
        }, Json);
    }
}
