namespace GarmeNix.Responses
{
    /// <summary>
    /// The position as the chart labels it: its ticket and amount as shown.
    /// </summary>
    public partial class OpenPosition
    {
        public string TicketId => Id.ToString();
        public string Volume => FormattedAmount;
    }
}
