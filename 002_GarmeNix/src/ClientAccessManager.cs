using System;
using System.Threading.Tasks;
using CSharp.OperationResult;

namespace GarmeNix
{
    public partial class Service
    {
        public ClientAccessManager ClientAccessManager { get; } = new ClientAccessManager();
    }

    /// <summary>
    /// The user records the app keeps and the account requests it makes for them.
    /// </summary>
    public class ClientAccessManager
    {
        /// <summary>
        /// Saves the user's record and reloads the saved users.
        /// </summary>
        public Tuple<UserInfo, OperationResult<UserInfo>> UpdateRecord(UserInfo user)
        {
            try
            {
                DatabaseConfiguration.Database.SaveUser(user);
                DatabaseConfiguration.Database.LoadUsers();
                return Tuple.Create(user, OperationResult<UserInfo>.Create(user));
            }
            catch (Exception ex)
            {
                return Tuple.Create(user, OperationResult<UserInfo>.Error(ex));
            }
        }

        /// <summary>
        /// The servers the app ships offer no demo accounts (createdemo is false), so the request
        /// is refused.
        /// </summary>
        public Task<OperationResult<DemoAccountReply>> RequestDemoAccount(CreateDemoData details) =>
            Task.FromResult(OperationResult<DemoAccountReply>.Error(new NotSupportedException("The server offers no demo accounts.")));

        /// <summary>
        /// Ends the device's session with the server.
        /// </summary>
        public Task<OperationResult<string>> Logout(string deviceId)
        {
            App.TcpClient.Logout();
            Service.HydraUserID = null;
            return Task.FromResult(OperationResult<string>.Create(deviceId));
        }
    }

    public class DemoAccountReply
    {
        public string Content { get; set; }

        public string Message { get; set; }
    }

    public class CreateDemoData
    {
        public string UserId { get; set; }
        public int WebsiteId { get; set; }
        public string Name { get; set; }
        public string Country { get; set; }
        public string DepositAmt { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public string ContactNo { get; set; }
    }
}
