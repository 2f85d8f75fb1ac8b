using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarmeNix.ServerMessages
{
    /// <summary>
    /// A position changed: [1] the position as a JSON object of the fields below, by their names.
    /// A ticket the app keeps already (open or closed) counts as parsed and is updated in place.
    /// </summary>
    partial class HandleUpdatePosition : ServerAction
    {
        public long UnitId, SerialSeqeunce, OrderClientId, AccountId, ClientId, TicketNumber, MagicNumber, AffilateId, ConvertUnitId;
        public int TimeFrame, UnitType, CardOption, OrderType, OrderClientType, CloseType;
        [JsonIgnore] public Side BuySell;
        public bool Suspended, LockLiquidate, InternalOrder, Affected, Hedged, CalcMarginWithCredit, Converted, CloseHedge, IsOpen;
        public string Expire, BankMemo, ClientName, ClientAccountName, ClientE_Mail, OpenMemo, Symbol, CloseCurrencyPair, OpenDate, CloseDate;
        public decimal OpenPrice, Amount, CurrentPrice, ContractSize, Profit, ExchangeRate1, SL, TP, Commission, ConversionRate, LocalProfit,
            Equity, CalSwap, CreditFacility, ExchangeRate2, Margin, ExchangeRate2NEW, ExchangeRate1NEW, CalAccountCommission, CalSelfCommission,
            CalSelfCommissionReduced, CalSelfAccountReduced, CloseSpread, ClosePrice, CloseProfit, CloseMargin, CloseComission, CloseConversionRate,
            OpenExchangeRate, CloseExchangeRate, ClosePositionProfit;
        bool ParsedPosition;

        protected override void Read(List<string> ProcessParameters)
        {
            var position = JObject.Parse(Field(ProcessParameters, 1) ?? "{}");
            JsonConvert.PopulateObject(position.ToString(), this);
            BuySell = (int?)position["BuySell"] ?? 0;
            ParsedPosition = Cache.Positions.Exists(p => p.PositionTicket == TicketNumber)
                || Cache.ClosedPositions.Exists(p => p.HistoryTicket == TicketNumber);
        }
    }

    /// <summary>
    /// A position's side as the message gives it, 1 buy and 2 sell: a number where a position
    /// keeps it, a letter ("B", "S") where a history row does.
    /// </summary>
    struct Side
    {
        readonly int value;

        Side(int value) => this.value = value;

        public static implicit operator Side(int value) => new Side(value);
        public static implicit operator int(Side side) => side.value;
        public static implicit operator string(Side side) => side.value == 1 ? "B" : "S";
    }
}
