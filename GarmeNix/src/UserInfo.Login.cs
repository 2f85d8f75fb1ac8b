using Newtonsoft.Json;
using SQLite;

namespace GarmeNix
{
    public partial class UserInfo
    {
        /// <summary>
        /// The login page's name for Username.
        /// </summary>
        [Ignore, JsonIgnore]
        public string UserName { get => Username; set => Username = value; }

        /// <summary>
        /// The address of the server the user logs in to.
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// Constants.RecordDeleted once the user is removed from the saved list.
        /// </summary>
        public int IsDeleted { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Country { get; set; }

        public string DepositAmount { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// The kind of login the user makes; "Hidden" logs in hidden.
        /// </summary>
        public string UserType { get; set; }

        /// <summary>
        /// The server and settings the user was saved with.
        /// </summary>
        public bool CheckedRetype { get; set; }
        public string GeneralUserName { get; set; }
        public string GeneralPassword { get; set; }
        public string SelectedServer { get; set; }
        public string ServerDescription { get; set; }
        public string ServerIpAddress { get; set; }
        public string ServerPortNumber { get; set; }
        public int SelectedServerId { get; set; }
        public string HashKey { get; set; }
        public string AppearanceBasket { get; set; }
    }
}
