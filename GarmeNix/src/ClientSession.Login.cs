using System.Linq;
using System.Threading.Tasks;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VFXConnections;

namespace GarmeNix
{
    public partial class ClientSession
    {
        /// <summary>
        /// What the server sent when the user logged in: the user's names, client tree, accounts
        /// and the account in use.
        /// </summary>
        public LoginResponse LoginResponse { get; private set; }

        /// <summary>
        /// Connects afresh, with nothing pending from an earlier connection. A connection made for
        /// a login (IsLogining) first keeps the user's token, by which the replies are read, and
        /// then sends the authentication.
        /// </summary>
        public new bool Connect()
        {
            while (Queue.TryDequeue(out _)) { }
            CurrentClientRequest = null;
            if (IsLogining)
                LocalTokensDictionary[Username] = new VFXToken();
            if (!base.Connect())
                return false;
            if (IsLogining)
                SendAuthentication();
            return true;
        }

        /// <summary>
        /// The login page's view model takes the login's reply; the server it chose is where the
        /// session connects.
        /// </summary>
        internal void SetLoginTarget(LoginViewModel viewModel, Server server)
        {
            LoginViewModel = viewModel;
            WLID = server.WLID;
            Address = server.ServerAddress;
            Port = int.Parse(server.ServerPort);
        }

        /// <summary>
        /// Connects as the user; the task ends with the reply that the view model's ReceiveLogin
        /// takes, or null when the server can't be reached.
        /// </summary>
        internal Task<ServerResponse> Login(string username, string password)
        {
            var reply = LoginViewModel.ExpectLogin();
            Username = username;
            Password = password;
            IsHiddenLogin = false;
            IsLogining = true;
            if (!Connect())
                return Task.FromResult<ServerResponse>(null);
            return reply;
        }

        /// <summary>
        /// A login the server let in: its answer is kept (its symbols and their quotes in Cache),
        /// the account it named (with its holder's name, which the flyout shows) is selected and
        /// its summary asked for.
        /// </summary>
        internal void LoggedIn(ServerResponse response)
        {
            var text = LocalTokensDictionary[Username].DecryptServerParameters(response.ResultParams);
            LoginResponse = JsonConvert.DeserializeObject<LoginResponse>((string)JObject.Parse(text)["d"]);
            ServerTime = LoginResponse.LastTickTime;
            Cache.Symbols = (LoginResponse.SymbolsTicks ?? new object[0]).OfType<JObject>().Select(tick => tick.ToObject<MWSymbol>()).ToList();
            // The watch list's instruments follow the symbols kept before: its lists are asked for again.
            foreach (var list in Globals.StaticClass.Globals.headerItems.Concat(Globals.StaticClass.Globals.newItemsArray))
                list.Items = new System.Collections.Generic.List<InstrumentInfo>();
            VFXClientSession.SelectedAccount = new Account { AccountId = LoginResponse.SelectedAccount, name = LoginResponse.FName + " " + LoginResponse.LName };
            IsLogining = false;
            IsConnectedToServer = true;
            SelectAccount(LoginResponse.SelectedAccount);
            GetAccountSummary();
            GetEndPoints();
        }
    }
}
