using System.Linq;
using System.Threading.Tasks;
using VFXConnections;

namespace GarmeNix.ViewModels
{
    public partial class LoginViewModel
    {
        TaskCompletionSource<ServerResponse> loginReply = new TaskCompletionSource<ServerResponse>();

        /// <summary>
        /// A login starts: the next reply ReceiveLogin takes ends the returned task.
        /// </summary>
        internal Task<ServerResponse> ExpectLogin()
        {
            loginReply = new TaskCompletionSource<ServerResponse>();
            return loginReply.Task;
        }

        /// <summary>
        /// Takes the server's reply to the login (or to the OTP that completes it). A login it lets
        /// in is saved in the users of the chosen server, as the current one.
        /// </summary>
        public void ReceiveLogin(ServerResponse s)
        {
            if (s.ResultCode > 0)
                SaveUser(App.TcpClient.Username, App.TcpClient.Password);
            loginReply.TrySetResult(s);
        }

        void SaveUser(string username, string password)
        {
            var user = DatabaseConfiguration.GetUsers().FirstOrDefault(u => u.UserName == username && u.IP == SelectedServer.IP) ?? new UserInfo();
            user.UserName = username;
            user.Password = password;
            user.IP = SelectedServer.IP;
            user.IsDeleted = 0;
            Services.Vx.VxDatabase.MakeCurrent(user);
            Service.Instance().ClientAccessManager.UpdateRecord(user);
        }
    }
}
