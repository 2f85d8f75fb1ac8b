using System;

namespace GarmeNix.Responses
{
    /// <summary>
    /// The order as the chart labels it: its ticket, stop loss, take profit and amount as shown.
    /// </summary>
    public partial class PendingOrder
    {
        public string TicketId => Id.ToString();
        [Newtonsoft.Json.JsonIgnore] public string SL => FormattedStopLoss ?? "-";
        [Newtonsoft.Json.JsonIgnore] public string TP => FormattedTakeProfit ?? "-";
        public string Volume => FormattedAmount;
        public string Status => TypeDesc ?? "";

        /// <summary>
        /// When a triggered order becomes active.
        /// </summary>
        public DateTime ExpiryDate { get; set; }
    }
}
