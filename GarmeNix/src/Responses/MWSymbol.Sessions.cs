using System.Collections.Generic;
using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class MWSymbol
    {
        /// <summary>When the symbol's trading week opens and closes, as the server sends them.</summary>
        [JsonProperty("WeeklyOpeningSession")] public string WeeklyOpeningSession { get; set; }
        [JsonProperty("WeeklyClosingSession")] public string WeeklyClosingSession { get; set; }

        /// <summary>A symbol with no opening session trades round the clock: "24H".</summary>
        [JsonIgnore] public string FormatedWeeklyOpeningSession => string.IsNullOrEmpty(WeeklyOpeningSession) ? "24H" : WeeklyOpeningSession;

        /// <summary>The trading breaks of the day, as times.</summary>
        [JsonProperty("Breaks")] public List<string> Breaks { get; set; } = new List<string>();

        /// <summary>The symbol this one is a child of (ParentID), where the list holds it.</summary>
        [JsonIgnore] public MWSymbol Parent { get; set; }

        /// <summary>"0" open, "1" closed, other values a volume mode.</summary>
        [JsonProperty("TradeMod")] public string TradeMod { get; set; }

        /// <summary>The ids of the symbol groups the symbol is in.</summary>
        [JsonProperty("Groups")] public List<string> groups { get; set; }

        /// <summary>Whether the user hid the symbol from the watch list.</summary>
        [JsonIgnore] public bool IsHide { get; set; }

        /// <summary>The last price, the market's state, and whether the price is over-bought or over-sold.</summary>
        [JsonProperty("Last")] public decimal Last { get; set; }
        [JsonProperty("MarketState")] public string MarketState { get; set; }
        [JsonProperty("IsOverBought")] public bool IsOverBought { get; set; }
        [JsonProperty("IsOverSold")] public bool IsOverSold { get; set; }

        /// <summary>The price a sale gets: the bid, as a price.</summary>
        [JsonIgnore] public double Sell => (double)bid / OpenPosition.GetDivider(this);

        /// <summary>
        /// A row of the watch list can be a symbol group (SymbolGroupModel): its name, description,
        /// number of symbols, whether it has child groups, its revision, state and category.
        /// </summary>
        [JsonIgnore] public string name { get; set; }
        [JsonIgnore] public string desc { get; set; }
        [JsonIgnore] public int count { get; set; }
        [JsonIgnore] public bool hasChild { get; set; }
        [JsonIgnore] public string revision { get; set; }
        [JsonIgnore] public string state { get; set; }
        [JsonIgnore] public long category_id { get; set; }
    }
}
