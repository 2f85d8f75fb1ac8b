namespace VertexAPI.Connector
{
    /// <summary>A client who holds an account: the account's id and the client's own details.</summary>
    public class AccountClient
    {
        public long AccountID { get; set; }
        public int ID { get; set; }
        public string FullName { get; set; }
        public string DateOfBirth { get; set; }
        public string EmailAddress { get; set; }
        public string TelNumber { get; set; }
        public string CellNumber { get; set; }
    }
}
