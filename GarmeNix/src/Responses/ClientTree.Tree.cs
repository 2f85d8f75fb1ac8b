using System.Collections.Generic;
using System.Linq;
using VertexAPI.Connector;

namespace GarmeNix.Responses
{
    /// <summary>The client tree as the account tree reads it: its clients are folders holding their accounts.</summary>
    public partial class ClientTree
    {
        /// <summary>This client, then each of its child clients' trees.</summary>
        internal IEnumerable<ClientTree> Clients => new[] { this }.Concat((childClientsField?.Values ?? Enumerable.Empty<ClientTree>()).SelectMany(child => child.Clients));

        internal string EmailAddress => emailField;

        internal KeyPair Folder => new KeyPair { ID = (int)clientIDField, Value = fullNameField, Parent = (int)parentIDField };

        /// <summary>The client's accounts, each named after the client and in the client's folder.</summary>
        internal IEnumerable<Account> FolderAccounts => (accountsField ?? new Account[0]).Select(account =>
        {
            account.CompanyName = fullNameField;
            account.AccountNo = account.ID.ToString();
            account.FolderID = (int)clientIDField;
            return account;
        });

        internal IEnumerable<AccountClient> AccountHolders => (accountsField ?? new Account[0]).Select(account => new AccountClient
        {
            AccountID = account.ID,
            ID = (int)clientIDField,
            FullName = fullNameField,
            EmailAddress = emailField,
            TelNumber = phoneField,
            CellNumber = mobileField,
        });
    }
}
