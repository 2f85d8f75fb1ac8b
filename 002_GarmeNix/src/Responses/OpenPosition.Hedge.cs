using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class OpenPosition
    {
        [JsonIgnore] public decimal Quantity => Amount;
        [JsonIgnore] public string QuoteCurrency => PosSymbol?.QteCurrency;

        /// <summary>"Open" while the session keeps the position among the open ones, else "Closed".</summary>
        [JsonIgnore] public string Show => Cache.Positions.Contains(this) ? "Open" : "Closed";
    }
}
