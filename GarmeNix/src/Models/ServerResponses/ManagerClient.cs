using SQLite;

namespace GarmeNix.Models.ServerResponses
{
    /// <summary>
    /// One client in the manager's list of clients, as kept on the phone.
    /// </summary>
    public class ManagerClient
    {
        [PrimaryKey]
        public long ClientID { get; set; }
        public string UserName { get; set; }
        public string FullName { get; set; }
    }
}
