using System;
using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class MWSymbol
    {
        /// <summary>The symbol's name, as the trade screens read it.</summary>
        [JsonIgnore] public string Symbol => _name;

        /// <summary>One pip in price: a unit at the pip location's decimal place.</summary>
        [JsonIgnore] public decimal Pip => (decimal)Math.Pow(10, -_pipLocation);

        /// <summary>The default stop-loss and take-profit distances, in pips, and a pip's worth for one lot.</summary>
        [JsonProperty("SLInPips")] public decimal SLInPips { get; set; }
        [JsonProperty("TPInPips")] public decimal TPInPips { get; set; }
        [JsonProperty("PipValue")] public decimal PipValue { get; set; }

        /// <summary>The least stop-loss distance in pips, an order's premium percentages and the currency of its margin.</summary>
        [JsonProperty("StopLoss")] public double StopLoss { get; set; }
        [JsonProperty("StopLossPercent")] public double StopLossPercent { get; set; }
        [JsonProperty("PlaceOrderPercent")] public double PlaceOrderPercent { get; set; }
        [JsonProperty("MarginCurrency")] public string MarginCurrency { get; set; }

        /// <summary>The lot amount a new order starts with.</summary>
        [JsonProperty("DefLotAmount")] public string DefLotAmount { get; set; }
    }
}
