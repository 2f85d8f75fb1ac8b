using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class OpenPosition
    {
        /// <summary>The position's symbol, its take-profit, stop-loss and amount, as the manage screen reads them.</summary>
        public MWSymbol sym => PosSymbol;
        [JsonIgnore] public decimal TP => Tp;
        [JsonIgnore] public decimal SL => Sl;
        public decimal SymAmount => Amount;

        /// <summary>The position and its open quantity, as the partial-close screen reads them.</summary>
        [JsonIgnore] public OpenPosition OpenPosition1 => this;
        public decimal QuantityOpen => Amount;
    }
}
