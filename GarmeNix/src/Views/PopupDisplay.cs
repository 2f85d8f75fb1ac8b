using Acr.UserDialogs;

namespace GarmeNix.Views
{
    /// <summary>Opens the client's side of the app: logs the user in on the session, or says why not.</summary>
    public static class PopupDisplay
    {
        public static void OpenClientSide(string username, int serverIndex, string password)
        {
            var login = new CmdClient(App.TcpClient.Address, 30).Cmd_Login(username, password, null, null);
            if (login.HasError || login.Value != "OK")
                _ = UserDialogs.Instance.AlertAsync(login.HasError ? login.Exception.Message : login.Value, "", "OK");
        }
    }
}
