using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using GarmeNix.Responses;

namespace GarmeNix.Services
{
    /// <summary>
    /// The saved accounts, their sign-in and sign-out, as the saved-users screen calls them.
    /// </summary>
    public static partial class Vx
    {
        public static VxDatabase VxDatabase { get; } = new VxDatabase();

        public static VxApi API { get; } = new VxApi();

        /// <summary>
        /// Raised when the saved users changed, so other screens refresh.
        /// </summary>
        public static event Action Changed;

        public static void CallBack() => Changed?.Invoke();

        /// <summary>
        /// Finds the account's server among the servers the app ships; the account is handed to the
        /// login page (onSuccess), which signs it in. An unknown server fails (onFailure).
        /// </summary>
        public static Task Login(string login, string password, string server, bool saveDetails, Action<Userinfo> onSuccess, Action<VxError> onFailure)
        {
            if (VxDatabase.FindServer(server) == null)
                onFailure(new VxError { StatusCode = HttpStatusCode.NotFound, Message = "Unknown server " + server, ResponseContent = "" });
            else
                onSuccess(new Userinfo { Login = login, Password = password, Server = server, SaveDetails = saveDetails });
            return Task.CompletedTask;
        }
    }

    public partial class Userinfo
    {
        public string LogoPath { get; set; }
        public string EasyUrl { get; set; }
        public string LoginEasyUrl { get; set; }
        public LastLogin LastLogin { get; set; }
        public int Type { get; set; }
        public string Server { get; set; }
        public bool SaveDetails { get; set; }
        public long Balance { get; set; }
        public object FTR { get; set; }
    }

    public class LastLogin
    {
        public LoginDetails login_details { get; set; }
        public int auto_login { get; set; }
    }

    public class LoginDetails
    {
        public string pass { get; set; }
    }

    /// <summary>
    /// Why a sign-in failed.
    /// </summary>
    public class VxError
    {
        public HttpStatusCode StatusCode { get; set; }
        public string Message { get; set; }
        public string ResponseContent { get; set; }
    }

    public class VxResult<T>
    {
        public T Data { get; set; }
    }

    /// <summary>
    /// The saved accounts: the users the login page saved (SqliteDB), read as accounts of the
    /// servers the app ships.
    /// </summary>
    public class VxDatabase
    {
        internal Server FindServer(string name) => new ServerService().GetListOfServers().FirstOrDefault(s => s.CompanyName == name);

        static IEnumerable<UserInfo> Saved() => DatabaseConfiguration.GetUsers().Where(u => u.IsDeleted != Constants.RecordDeleted);

        static string ServerOf(UserInfo user, List<Server> servers) => user.ServerName ?? servers.FirstOrDefault(s => s.IP == user.IP)?.CompanyName;

        static Account ToAccount(UserInfo user, List<Server> servers) => new Account
        {
            login = user.UserName,
            server = ServerOf(user, servers),
            pass = user.Password,
            fullname = user.FullName,
            is_selected = user.IsCurrentLogin,
            AccountID = user.AccountID,
            Balance = user.Balance
        };

        static UserInfo Find(string login, string server)
        {
            var servers = new ServerService().GetListOfServers();
            return Saved().FirstOrDefault(u => u.UserName == login && ServerOf(u, servers) == server);
        }

        public Task<VxResult<List<Server>>> GetServerList() => Task.FromResult(new VxResult<List<Server>> { Data = new ServerService().GetListOfServers() });

        public Task<List<Account>> GetAccounts()
        {
            var servers = new ServerService().GetListOfServers();
            return Task.FromResult(Saved().Select(u => ToAccount(u, servers)).ToList());
        }

        /// <summary>
        /// The next account to sign in: the selected one first, else the first saved; none gives null.
        /// </summary>
        public async Task<Account> GetAccount() => (await GetAccounts()).OrderByDescending(a => a.is_selected).FirstOrDefault();

        public async Task<Account> GetCurrentAccount() => (await GetAccounts()).FirstOrDefault(a => a.is_selected);

        public async Task<Account> GetAccountFromUserinfo(UserInfo user) => (await GetAccounts()).FirstOrDefault(a => a.login == user.Login && a.server == user.CompanyName);

        /// <summary>
        /// The current saved user, with its server's name; none selected gives null.
        /// </summary>
        public Task<UserInfo> GetUserinfo()
        {
            var servers = new ServerService().GetListOfServers();
            var user = Saved().FirstOrDefault(u => u.IsCurrentLogin);
            if (user != null)
                user.CompanyName = ServerOf(user, servers);
            return Task.FromResult(user);
        }

        /// <summary>
        /// Makes the account the current one (the others not) and saves its password.
        /// </summary>
        public bool UpdateAccount(Account account)
        {
            var user = Find(account.login, account.server);
            if (user == null)
                return false;
            MakeCurrent(user);
            account.is_selected = true;
            user.Password = account.pass;
            DatabaseConfiguration.Database.SaveUser(user);
            return true;
        }

        /// <summary>
        /// The user becomes the current one; the saved others stop being current.
        /// </summary>
        internal void MakeCurrent(UserInfo user)
        {
            foreach (var other in Saved().Where(u => u.IsCurrentLogin && u.ID != user.ID).ToList())
            {
                other.IsCurrentLogin = false;
                DatabaseConfiguration.Database.SaveUser(other);
            }
            user.IsCurrentLogin = true;
        }

        public bool DeleteAccount(UserInfo selected)
        {
            var user = Find(selected.Login, selected.CompanyName);
            if (user == null)
                return false;
            user.IsDeleted = Constants.RecordDeleted;
            user.IsCurrentLogin = false;
            DatabaseConfiguration.Database.SaveUser(user);
            return true;
        }

        /// <summary>
        /// No saved user stays current; gives the one that was, or null when none was.
        /// </summary>
        public Task<UserInfo> Logout()
        {
            var user = Saved().FirstOrDefault(u => u.IsCurrentLogin);
            if (user != null)
            {
                user.IsCurrentLogin = false;
                DatabaseConfiguration.Database.SaveUser(user);
            }
            return Task.FromResult(user);
        }
    }

    public class LogOutAccountRequest
    {
        public string clienthash { get; set; }
        public string login { get; set; }
        public string password { get; set; }
        public int type { get; set; }
    }

    public class LogOutAccountResult
    {
        public int Code { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// The company's logo the login page shows.
    /// </summary>
    public class Logos
    {
        public string CompanyLogo { get; set; }
    }

    public class VxApi
    {
        /// <summary>
        /// The logo of the server the session is connected to; none gives null.
        /// </summary>
        public Logos GetCompanyLogo()
        {
            var server = new ServerService().GetListOfServers().FirstOrDefault(s => s.IP == App.TcpClient.Address);
            return server == null ? null : new Logos { CompanyLogo = server.CompanyLogo };
        }

        /// <summary>
        /// Signs the session out of the dealing server: Code 0 on success, 1 with the reason otherwise.
        /// </summary>
        public Task<LogOutAccountResult> LogOutAccount(LogOutAccountRequest request)
        {
            try
            {
                App.TcpClient.Logout();
                return Task.FromResult(new LogOutAccountResult { Code = 0, Message = request.login + " logged out." });
            }
            catch (Exception ex)
            {
                return Task.FromResult(new LogOutAccountResult { Code = 1, Message = ex.Message });
            }
        }
    }
}
