using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class OpenPosition
    {
        /// <summary>The position's ticket, its stop loss and take profit, and its symbol, as the server's messages name them.</summary>
        [JsonIgnore] public long PositionTicket { get => Id; set => Id = value; }
        [JsonIgnore] public decimal S_L { get => Sl; set => Sl = value; }
        [JsonIgnore] public decimal T_P { get => Tp; set => Tp = value; }
        [JsonIgnore] public MWSymbol Symbol => PosSymbol;

        /// <summary>Tells the screens that the position changed, every value of it.</summary>
        public void firePosition() => OnPropertyChanged(string.Empty);

        /// <summary>Prices the position afresh at its symbol's quote.</summary>
        public void TriggerProperty() => FormatValues();
    }
}
