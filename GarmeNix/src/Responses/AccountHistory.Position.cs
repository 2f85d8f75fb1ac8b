/*
 * Turns a closed OpenPosition into a history row, copying its ticket, side, amount, open and close
 * prices and times, profit, spread, margin and rates. The extra fields are JsonIgnore, so
 * serialising a row leaves them out; the fields declared here that the constructor skips keep
 * their defaults.
 */
using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    /// <summary>A closed position's row of account history, as the server's position message fills it.</summary>
    public partial class AccountHistory
    {
        [JsonIgnore] public long HistoryTicket, UnitId, orderClientId, magicNumber;
        [JsonIgnore] public int unitType, cardOption, orderClientType, IsPosition;
        [JsonIgnore] public bool Suspended, lockLiquidate, internalOrder, Affected, hedged, closeHedge, calcMarginWithCredit;
        [JsonIgnore] public string Expire, BankMemo, clientName, clientAccountName, currency, memo, affilate, closeTime, openDate;
        [JsonIgnore] public decimal closeConversionRate, closeSpread, closePrice, openPrice, sl, tp, commision, localProfit, currentPrice,
            contractSize, closeProfit, creditFacility, margin, exchangeRate, closeExchangeRate;

        /// <summary>The row of a position the app keeps as closed, with its close values.</summary>
        public AccountHistory(OpenPosition closed)
        {
            // One ticket fills Ticket, HistoryTicket and ticket, so all three names read the same
            // value.
            Ticket = HistoryTicket = ticket = closed.HistoryTicket;
            currency = closed.SymbolName;
            // A BuySell of 1 gives "B"; any other value, 2 or 0 alike, gives "S".
            type = closed.BuySell == 1 ? "B" : "S";
            UnitId = closed.UnitId;
            Expire = closed.Expire;
            BankMemo = closed.BankMemo;
            amount = closed.Amount;
            openPrice = closed.OpenPrice;
            openDate = closed.OpenTime;
            // The position's last price is taken as its close price.
            closePrice = closed.LastPrice;
            closeTime = closed.CloseTime;
            closeProfit = closed.ClosePositionProfit;
            closeSpread = closed.CloseSpread;
            closeHedge = closed.CloseHedge;
            margin = closed.Margin;
            commision = closed.Commission;
            closeExchangeRate = closed.closeExchangeRate;
            closeConversionRate = closed.closeConversionRate;
            // IsPosition 1 marks the row as coming from a position; otherwise it stays 0.
            IsPosition = 1;
        }
    }
}
