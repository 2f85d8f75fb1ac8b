using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class MWSymbol
    {
        /// <summary>The symbol's latest bid, as a number.</summary>
        [JsonIgnore] public double Normalised_Real_Price => (double)Bid;
        [JsonIgnore] public int Digit => Digits;
        [JsonIgnore] public string Description => SymbolDesc;

        /// <summary>The smallest deal, which is also the step an amount moves by.</summary>
        [JsonIgnore] public double LotSize => (double)MinAmountPerDeal;
        [JsonIgnore] public double LotStep => LotSize;

        [JsonIgnore] public decimal MaximumPositionSize { get => MaxAmountPerDeal; set => MaxAmountPerDeal = value; }
        [JsonIgnore] public decimal MinimumPositionSize { get => MinAmountPerDeal; set => MinAmountPerDeal = value; }

        /// <summary>"1" when the smallest deal has a fraction, so amounts may too; else "0".</summary>
        [JsonIgnore] public string IsFractional => MinAmountPerDeal % 1 != 0 ? "1" : "0";
    }
}
