using GarmeNix.Models;

namespace GarmeNix
{
    public partial class AccountSelectionUC
    {
        /// <summary>
        /// The account the session works in, as the server selected it at login.
        /// </summary>
        public static ManagerAccount SelectedAccount => new ManagerAccount { AccountID = App.TcpClient.LoginResponse?.SelectedAccount ?? 0 };
    }
}
