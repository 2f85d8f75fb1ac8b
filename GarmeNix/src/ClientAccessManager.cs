using System;
using System.Threading.Tasks;
using CSharp.OperationResult;
using GarmeNix.Services;
using Newtonsoft.Json;
using RestSharp;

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
        /// Asks the shipped server the details name (by its white-label id) to open a demo account:
        /// its answer's content and message, or why there is none.
        /// </summary>
        public async Task<OperationResult<DemoAccountReply>> RequestDemoAccount(CreateDemoData details)
        {
            try
            {
                var server = new ServerService().GetListOfServers().Find(s => s.ID == details.WebsiteId);
                var web = new RestClient(Constants.LoginWebAPIProtocol + "://" + server.IP + Constants.WebAPIPath.Split('/')[0]);
                var response = await web.ExecuteAsync(new RestRequest("Base/api/account/createDemo", Method.POST).AddObject(details));
                if (response.ErrorException != null)
                    return OperationResult<DemoAccountReply>.Error(response.ErrorException);
                var reply = JsonConvert.DeserializeObject<DemoAccountReply>(response.Content);
                reply.Content = response.Content;
                return OperationResult<DemoAccountReply>.Create(reply);
            }
            catch (Exception ex)
            {
                return OperationResult<DemoAccountReply>.Error(ex);
            }
        }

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
