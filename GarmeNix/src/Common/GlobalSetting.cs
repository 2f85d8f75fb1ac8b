using System.Collections.Generic;
using GarmeNix.Responses;

namespace GarmeNix.Common
{
    /// <summary>
    /// App-wide settings the screens share: the one-time password's countdown, the departments a
    /// mail goes to, and who is logged in.
    /// </summary>
    public partial class GlobalSetting
    {
        public static GlobalSetting Instance { get; } = new GlobalSetting();

        /// <summary>
        /// The time a one-time password stays valid, as minutes and seconds.
        /// </summary>
        public static string OTPCounter = "00:02:00";

        public static List<Departement> SelectDepartements { get; set; } = new List<Departement>();

        /// <summary>
        /// The user the session logged in.
        /// </summary>
        public string ApplicationUserName => App.TcpClient.Username;

        /// <summary>
        /// The login reply, with the account holder's data.
        /// </summary>
        public LoginResponse AccountData => App.TcpClient.LoginResponse;
    }
}
