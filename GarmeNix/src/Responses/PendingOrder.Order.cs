using System;
using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class PendingOrder
    {
        private System.Drawing.Color priceCol;

        [JsonProperty("OrderType")]
        public OrderTypesEnum OrderType { get; set; }

        /// <summary>
        /// The price at which the order opens (or, for a stop-loss or take-profit, closes its position).
        /// </summary>
        [JsonProperty("OrderOpenPrice")]
        public decimal OrderOpenPrice { get; set; }

        [JsonProperty("Interest")]
        public decimal Interest { get; set; }

        public System.Drawing.Color OrderPriceColor { get => priceCol; set => PriceColor = value; }

        /// <summary>
        /// Raised when the quote reaches the order's price.
        /// </summary>
        public event EventHandler OpenOrderPlaced;

        void OnOpenOrderPlaced(object sender, EventArgs e) => OpenOrderPlaced?.Invoke(this, e);

        /// <summary>
        /// The profit or loss of the position the order manages; 0 for an order that manages none.
        /// </summary>
        public decimal ReturnProfitLost() => ManagedPosition?.ProfitLoss ?? 0;

        static int GetDivider(MWSymbol symbol) => OpenPosition.GetDivider(symbol);
    }
}
