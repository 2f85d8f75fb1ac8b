namespace GarmeNix.Responses
{
    public partial class Account
    {
        /// <summary>The account's number, as the server's messages name it.</summary>
        public long AccID => cAccountId;
    }
}
