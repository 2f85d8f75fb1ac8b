namespace GarmeNix.Responses
{
    public partial class AccountHistory
    {
        /// <summary>The row's cells as the server keys them; the first is its ticket.</summary>
        public string[] Columns => new[] { Ticket.ToString() };
    }
}
