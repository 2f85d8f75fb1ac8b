using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace GarmeNix
{
    public partial class App
    {
        public static string AppVersion => Xamarin.Essentials.AppInfo.VersionString;

        /// <summary>
        /// The equity of the account in use, filled once the account summary arrives.
        /// </summary>
        public static AccountEquity AccountEquity { get; set; }

        /// <summary>
        /// The app's one session with the dealing server.
        /// </summary>
        public static ClientSession TcpClient { get; } = new ClientSession
        {
            Queue = new ConcurrentQueue<ClientRequest>(),
            LocalTokensDictionary = new ConcurrentDictionary<string, VFXToken>()
        };

        public static void Toast(string message)
        {
            UserDialogs.Instance.Toast(new ToastConfig(message));
        }

        /// <summary>
        /// Tells whether the server's address still answers, once a request could not be sent.
        /// </summary>
        public static void Ping(string address)
        {
            Task.Run(() =>
            {
                try
                {
                    using (var ping = new Ping())
                        Trace.WriteLine("Ping " + address + ": " + ping.Send(address, 3000).Status);
                }
                catch (PingException e)
                {
                    Trace.WriteLine("Ping " + address + ": " + e.Message);
                }
            });
        }

        /// <summary>
        /// The chosen theme is kept in preferences so the next start knows it.
        /// </summary>
        private void SaveTheme(OSAppTheme theme)
        {
            VFXClientSession.SavePreferences("AppTheme", theme.ToString());
        }

        private void ConnectSocketServices()
        {
        }
    }

    public class AccountEquity
    {
        public string Margins { get; set; }
    }
}
