using Newtonsoft.Json;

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
