using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SQLite;

namespace GarmeNix.Responses
{
    /// <summary>
    /// The account as the account tree reads it: the login's client tree gives the folders (its
    /// clients) and the accounts in them.
    /// </summary>
    public partial class Account
    {
        [Ignore] public int ID { get => (int)cAccountId; set => cAccountId = value; }
        [Ignore] public long AccountID { get => cAccountId; set => cAccountId = value; }
        [Ignore] public string AccountNo { get; set; }
        [Ignore] public string CompanyName { get; set; }
        [Ignore] public int FolderID { get; set; }
        [Ignore] public AccountUser User { get; set; }

        /// <summary>The code name the connection goes by: the logged-in user's name.</summary>
        [Ignore] public string Codename => App.TcpClient.LoginResponse?.Username;

        /// <summary>Every client of the login's tree, the root first, each before its child clients.</summary>
        internal static IEnumerable<ClientTree> LoginClients => App.TcpClient.LoginResponse?.ClientTree?.Clients ?? Enumerable.Empty<ClientTree>();

        /// <summary>The accounts of the login's clients, each in its client's folder, as JSON.</summary>
        public static string AccountsJson => JsonConvert.SerializeObject(LoginClients.SelectMany(client => client.FolderAccounts)
            .Select(account => new { account.ID, account.AccountID, account.AccountNo, account.CompanyName, account.FolderID }));

        /// <summary>The login's clients as the tree's folders, each under its parent client.</summary>
        public static List<KeyPair> GetFolders() => LoginClients.Select(client => client.Folder).ToList();
    }
}
