/*
 * Holds one stored login for a server: credentials, account number, flags and balance. It is saved
 * as a row of UsersInfoList through sqlite-net and is also mapped to JSON keys. Connected, Balance
 * and FormattedBalance raise PropertyChanged only when their value actually changes, so bound UI
 * refreshes. The other properties are set silently, and a binding will not see their changes.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using SQLite;
using GarmeNix.Responses;

using static GarmeNix.SqliteDB;

namespace GarmeNix
{

    [Table("UsersInfoList")]
    public partial class UserInfo : INotifyPropertyChanged
    {
        private int id;
        private string _ServerName;
        private bool _Connected;
        private string username;
        private string password;
        private long accountID;
        private bool autoLogin;
        private string fullName;
        private long _Balance;
        private bool isDemo;
        private bool isReadOnly;
        private bool isCurrentLogin;
        private Account currentAccount;
        private string _FormattedBalance;
        private bool otpEnabled;

        /// <summary>
        /// Generated on insert; SqliteDB.SaveUser looks up this value to choose between update and
        /// insert, and an unsaved user keeps the default 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get => id; set => id = value; }

        [JsonProperty("ServerName")]
        public string ServerName { get => _ServerName; set => _ServerName = value; }

        public string CompanyLogo { get; }

        public string CompanyLogoBackup { get; }

        public bool Connected
        {
            get => _Connected;
            set
            {
                // The equality check stops an event when the same value is set again, which avoids
                // needless UI updates.
                if (value != _Connected)
                {
                    _Connected = value;
                    OnPropertyChanged();
                }
            }
        }

        [JsonProperty("Username")]
        public string Username { get => username; set => username = value; }

        [JsonProperty("Password")]
        public string Password { get => password; set => password = value; }

        [JsonProperty("AccountID")]
        public long AccountID { get => accountID; set => accountID = value; }

        [JsonProperty("AutoLogin")]
        public bool AutoLogin { get => autoLogin; set => autoLogin = value; }

        [JsonProperty("FullName")]
        public string FullName { get => fullName; set => fullName = value; }

        [JsonProperty("Balance")]
        public long Balance
        {
            get => _Balance;
            set
            {
                if (value != _Balance)
                {
                    _Balance = value;
                    OnPropertyChanged();
                }
            }
        }

        [JsonProperty("IsDemo")]
        public bool IsDemo { get => isDemo; set => isDemo = value; }

        [JsonProperty("IsReadOnly")]
        public bool IsReadOnly { get => isReadOnly; set => isReadOnly = value; }

        [JsonProperty("IsCurrentLogin")]
        public bool IsCurrentLogin { get => isCurrentLogin; set => isCurrentLogin = value; }

        [JsonProperty("CurrentAccount")]
        public Account CurrentAccount { get => currentAccount; internal set => currentAccount = value; }

        /// <summary>
        /// Returns the stored text as callers set it; nothing in this class recomputes it when
        /// Balance changes.
        /// </summary>
        public string FormattedBalance
        {
            get
            {

                return _FormattedBalance;
            }
            set
            {
                if (value != _FormattedBalance)
                {
                    _FormattedBalance = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool OTPEnabled { get => otpEnabled; internal set => otpEnabled = value; }

        //Create the PropertyChanged event to trigger the UI to update when changes happen

        public event PropertyChangedEventHandler PropertyChanged;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so the setters call this
        /// with no argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
