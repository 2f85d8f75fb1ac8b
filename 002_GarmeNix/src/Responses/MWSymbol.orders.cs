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

        /// <summary>The lot amount a new order starts with.</summary>
        [JsonProperty("DefLotAmount")] public string DefLotAmount { get; set; }
    }
}

namespace GarmeNix.Responses
{
    public partial class MWSymbol
    {
        /// <summary>The live quote as text, as the manage screen shows it; a trend of 0 is unchanged.</summary>
        public class Quote
        {
            public string Ask { get; set; }
            public string Bid { get; set; }
            public int Ask_trend { get; set; }
            public int Bid_trend { get; set; }
        }

        [JsonIgnore] public Quote SymInfo => new Quote { Ask = ask.ToString(), Bid = bid.ToString() };

        /// <summary>The symbol under the manage screen's names: its name, its settings, its deal limits and its amount unit.</summary>
        [JsonIgnore] public string symName => _name;
        [JsonIgnore] public MWSymbol symbol => this;
        [JsonIgnore] public decimal symMinTrade => MinAmountPerDeal;
        [JsonIgnore] public decimal symMaxTrade => MaxAmountPerDeal;
        [JsonIgnore] public Unit unit => new Unit { Id = unitId, Desc = UnitDescription };
    }
}
