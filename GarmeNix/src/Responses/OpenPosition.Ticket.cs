/*
 * Maps the names the server's messages use for a position onto the position's own members, so that
 * a value written under either name lands on the one member the rest of the class reads. It also
 * adds plain fields for message values that the position keeps nowhere else.
 */
using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    /// <summary>The position as the server's messages name it: its ticket, prices and close values.</summary>
    public partial class OpenPosition
    {
        /// <summary>
        /// PositionTicket and HistoryTicket both read and write Id, so setting either one changes
        /// the other.
        /// </summary>
        [JsonIgnore] public long PositionTicket { get => Id; set => Id = value; }
        [JsonIgnore] public long HistoryTicket { get => Id; set => Id = value; }
        [JsonIgnore] public decimal S_L { get => Sl; set => Sl = value; }
        [JsonIgnore] public decimal T_P { get => Tp; set => Tp = value; }
        [JsonIgnore] public string Currency { get => SymbolName; set => SymbolName = value; }
        [JsonIgnore] public string OpenTime { get => Time; set => Time = value; }
        [JsonIgnore] public decimal Swap { get => Interest; set => Interest = value; }
        [JsonIgnore] public decimal Positionprofit { get => ProfitLoss; set => ProfitLoss = value; }
        [JsonIgnore] public decimal LastPrice { get => ClosePrice; set => ClosePrice = value; }
        /// <summary>
        /// This lower-case property reads and writes the upper-case CloseExchangeRate field
        /// declared below; closeConversionRate is a separate field.
        /// </summary>
        [JsonIgnore] public decimal closeExchangeRate { get => CloseExchangeRate; set => CloseExchangeRate = value; }

        /// <summary>
        /// These are fields, not properties, so setting one raises no change notice.
        /// </summary>
        [JsonIgnore] public long UnitId, MagicNumber;
        [JsonIgnore] public int UnitType, SeenNotification, IsPosition;
        [JsonIgnore] public bool Hedged, CalcMarginWithCredit, IsOpen, CloseHedge;
        [JsonIgnore] public string Comments, Expire, BankMemo, CloseTime;
        [JsonIgnore] public decimal CurrentPrice, ContractSize, CreditFacility, OpenExchangeRate, CloseExchangeRate, CloseSpread,
            ClosePositionProfit, Margin, closeConversionRate;

        /// <summary>Tells the screens that the position changed, every value of it.</summary>
        public void firePosition() => OnPropertyChanged(string.Empty);

        /// <summary>Prices the position afresh at its symbol's quote.</summary>
        public void TriggerProperty() => FormatValues();
    }
}
