namespace GarmeNix.Models
{
    /// <summary>
    /// One account in the manager's list of accounts.
    /// </summary>
    public class ManagerAccount
    {
        public long AccountID { get; set; }
        public long ClientID { get; set; }
    }
}
