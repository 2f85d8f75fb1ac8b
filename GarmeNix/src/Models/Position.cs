/*
 * Holds one position's data as plain public fields, with its open values and its close values side
 * by side in one object.
 */
namespace GarmeNix.Models
{
    /// <summary>
    /// A position new to the app, whole as the server's position message gives it, open and close
    /// fields alike.
    /// </summary>
    public class Position
    {
        public long unitId, serialNumber, orderClientId, accountId, clientID, ticketNumber, magicNumber, ConvertUnitId;
        public int timeFrame, unitType, CardOption, orderType, orderClientType, buySell, closeType;
        public bool Suspended, lockLiquidate, internalOrder, Affected, hedged, calcMarginWithCredit, Converted, closeHedge;
        /// <summary>
        /// Open and close dates are kept as text, so any date comparison or arithmetic needs them
        /// parsed first.
        /// </summary>
        public string expire, bankMemo, clientName, clientAccountName, clientE_mail, memo, affilate, symbol, closeCurrencyPair, openDate, closeDate;
        /// <summary>
        /// Prices, amounts and money values are decimal, so they keep exact base-ten digits rather
        /// than double's binary rounding.
        /// </summary>
        public decimal price, amount, currentPrice, contractSize, profit, exchangeRate1, sl, tp, commision, localConversion, localProfit, Equity,
            calSwap, creditFacility, exchangeRate2, margin, exchangeRate2NEW, exchangeRate1NEW, calAccountCommission, calSelfCommission,
            calSelfCommissionReduced, calSelfAccountReduced, closeSpread, closePrice, closeProfit, closeMargin, closeComission, closeConversionRate,
            exchangeRate, closeExchangeRate;
    }
}
