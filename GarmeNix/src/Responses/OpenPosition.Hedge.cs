using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class OpenPosition
    {
        [JsonIgnore] public decimal Quantity { get => Amount; set => Amount = value; }
        [JsonIgnore] public string QuoteCurrency => PosSymbol?.QteCurrency;
        [JsonIgnore] public string PositionId => Id.ToString(CultureInfo.InvariantCulture);
        [JsonIgnore] public MWSymbol Item => GetSymbol();

        /// <summary>"Open" while the session keeps the position among the open ones, else "Closed".</summary>
        [JsonIgnore] public string Show => Cache.Positions.Contains(this) ? "Open" : "Closed";

        /// <summary>Whether an opposing open position on the symbol can close this one.</summary>
        [JsonIgnore] public bool IsCloseByAvailable => Cache.Positions.Any(p => p.SymbolId == SymbolId && p.BuySell != BuySell);
        [JsonIgnore] public bool IsCloseByEnabled { get; set; }
    }
}
