/*
 * Turns a position message into cache changes, branching on ParsedPosition. When it is false, a
 * new Position is built from the message fields and published as ADD_POSITION, and any insert is
 * left to subscribers. When it is true, TicketNumber is looked up in three caches. A matching open
 * position and a matching closed ticket are each updated in place, independently. For a closed
 * ticket, the account-history row is refreshed, or, if there is none, a row is built from the
 * closed ticket and published as ADD_HISTORY. A ticket found in no cache produces no change.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Services;
using Xamarin.Forms;


namespace GarmeNix.ServerMessages
{
    partial class HandleUpdatePosition : ServerResult

    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoAction(List<String> ProcessParameters)
        {
            
            if (!ParsedPosition)
            {
                // Every field comes straight from the message except affilate, which
                // ServerService.GetAffilteName resolves from AffilateId; serialNumber takes
                // SerialSeqeunce, memo takes OpenMemo and exchangeRate takes OpenExchangeRate.
                Position p = new Position()
                {
                    timeFrame = TimeFrame,
                    unitType = UnitType,
                    CardOption = CardOption,
                    Suspended = Suspended  ,
                    unitId = UnitId,
                    serialNumber = SerialSeqeunce,
                    orderType = OrderType,
                    lockLiquidate = LockLiquidate,
                    expire = Expire,
                    bankMemo = BankMemo,
                    orderClientType = OrderClientType,
                    orderClientId = OrderClientId,
                    internalOrder = InternalOrder,
                    Affected = Affected,
                    hedged = Hedged,
                    accountId = AccountId,
                    clientName = ClientName,
                    clientAccountName = ClientAccountName,
                    clientID = ClientId,
                    clientE_mail = ClientE_Mail,
                    ticketNumber = TicketNumber,
                    magicNumber = MagicNumber,
                    memo = OpenMemo,
                    affilate = ServerService.GetAffilteName(AffilateId),
                    symbol = Symbol,
                    buySell = BuySell,
                    price = OpenPrice,
                    amount = Amount,
                   
                    currentPrice = CurrentPrice,
                    contractSize = ContractSize,
                    profit = Profit,
                    exchangeRate1 = ExchangeRate1,
                    openDate = OpenDate,
                    sl = SL,
                    tp = TP,
                    commision = Commission,
                    localConversion = ConversionRate,
                    localProfit = LocalProfit,
                    Equity = Equity,
                    calSwap = CalSwap,

                    creditFacility = CreditFacility,
                    calcMarginWithCredit = CalcMarginWithCredit,
                    exchangeRate2 = ExchangeRate2,
                    margin = Margin,
                    exchangeRate2NEW = ExchangeRate2NEW,
                    exchangeRate1NEW = ExchangeRate1NEW,
                    Converted = Converted,
                    ConvertUnitId = ConvertUnitId,
                    calAccountCommission = CalAccountCommission,
                    calSelfCommission = CalSelfCommission,
                    calSelfCommissionReduced = CalSelfCommissionReduced,
                    calSelfAccountReduced = CalSelfAccountReduced,

                    closeSpread = CloseSpread,
                    closeCurrencyPair = CloseCurrencyPair,
                    closeType = CloseType,
                    closeHedge = CloseHedge,
                    closePrice = ClosePrice,
                    closeDate = CloseDate,
                    closeProfit = CloseProfit,
                    closeMargin = CloseMargin,
                    closeComission = CloseComission,
                    closeConversionRate = CloseConversionRate,
                    exchangeRate = OpenExchangeRate,
                    closeExchangeRate = CloseExchangeRate
                    
                };
                // MessagingCenter delivers this only to subscribers registered with the same
                // ServerResult sender type, Position argument type and ADD_POSITION name; with no
                // subscriber the position goes nowhere.
                MessagingCenter.Send<ServerResult, Position>(this, "ADD_POSITION", p);
                             
            } else
            {
                
                // List.Find returns the first match or null, so the closed ticket and the open
                // position are fetched separately, and either, both or neither may be updated
                // below.
                var CloseTicket = GarmeNix.Cache.ClosedPositions.Find(s => s.HistoryTicket == TicketNumber);
                OpenPosition NewPosition = Cache.Positions.Find(s => s.PositionTicket == TicketNumber);
                if (NewPosition != null)
                {

                    NewPosition.Currency = Symbol;
                    NewPosition.UnitId= UnitId;
           
                    NewPosition.PositionTicket = TicketNumber;
                    NewPosition.MagicNumber = MagicNumber;
                    NewPosition.Comments = OpenMemo;
                    NewPosition.Currency = Symbol;
                    NewPosition.BuySell = BuySell;
                    NewPosition.OpenPrice = OpenPrice;
                    NewPosition.Amount = Amount;
                    NewPosition.OpenTime = OpenDate;
                    NewPosition.S_L = SL;
                    NewPosition.T_P = TP;
                    NewPosition.CurrentPrice = CurrentPrice;
                    // The open position stores the message's CalSwap as Swap and Profit as
                    // Positionprofit, the same values the new-Position branch stores as calSwap
                    // and profit.
                    NewPosition.Swap = CalSwap;
                    NewPosition.Positionprofit = Profit;
                    NewPosition.Commission = Commission;
                    NewPosition.UnitType = UnitType;
                    NewPosition.Expire = Expire;
                    NewPosition.ContractSize = ContractSize;

                    NewPosition.Hedged = Hedged;

                    NewPosition.CalcMarginWithCredit = CalcMarginWithCredit;
                    NewPosition.CreditFacility = CreditFacility;
                    // IsOpen is copied as sent; this method never removes the entry from
                    // Cache.Positions, whatever the flag says.
                    NewPosition.IsOpen = IsOpen;




                    // Both exchange rates are set to 1 here instead of being taken from the
                    // message, whereas the closed ticket and the history row below receive
                    // CloseExchangeRate and OpenExchangeRate.
                    NewPosition.OpenExchangeRate = 1;
                    NewPosition.CloseExchangeRate = 1;

                    // Each update sets both flags on the open position to 1.
                    NewPosition.SeenNotification = 1;
                    NewPosition.IsPosition = 1;

                }
                // The closed ticket keeps its other fields and takes only those copied below; its
                // profit comes from ClosePositionProfit, while the ADD_POSITION branch stores
                // CloseProfit.
                if (CloseTicket != null)
                {
                    CloseTicket.CloseSpread = CloseSpread;
                    CloseTicket.UnitId = UnitId;
                    CloseTicket.Expire = Expire;
                    CloseTicket.BankMemo = BankMemo;
                    CloseTicket.CloseHedge = CloseHedge;
                    CloseTicket.HistoryTicket = TicketNumber;
                    CloseTicket.LastPrice = ClosePrice;
                    CloseTicket.CloseTime = CloseDate;
                    CloseTicket.ClosePositionProfit = ClosePositionProfit;
                    CloseTicket.Margin = CloseMargin;
                    CloseTicket.Commission = CloseComission;
                    CloseTicket.closeExchangeRate = CloseExchangeRate;

                    // The history lookup runs after the closed ticket is updated, so a row built
                    // from CloseTicket at this point already carries the close price, time,
                    // profit, margin and commission just copied.
                    var HistoryRow = Cache.AccountHistory.Find(s => s.HistoryTicket == TicketNumber);

                    if (HistoryRow== null)
                    {
                       
                        var position = new AccountHistory(CloseTicket);
                        // The new row is not put into Cache.AccountHistory here; receivers of
                        // ADD_HISTORY registered with a ServerResult sender and an AccountHistory
                        // argument decide what happens to it.
                        MessagingCenter.Send<ServerResult, AccountHistory>(this, "ADD_HISTORY", position);
                  
                    }
                    else
                    {

                        // closeConversionRate is taken from CloseTicket, which this method never
                        // sets, so the history row gets whatever the closed ticket already held.
                        HistoryRow.closeConversionRate = CloseTicket.closeConversionRate;
                        HistoryRow.ticket = TicketNumber;
                        HistoryRow.UnitId = UnitId;
                        HistoryRow.unitType = UnitType;
                        HistoryRow.cardOption = CardOption;
                        HistoryRow.Suspended = Suspended;
                        HistoryRow.lockLiquidate = LockLiquidate;
                        HistoryRow.Expire = Expire;
                        HistoryRow.BankMemo = BankMemo;
                        HistoryRow.orderClientId = OrderClientId;
                        HistoryRow.orderClientType = OrderClientType;
                        HistoryRow.internalOrder = InternalOrder;
                        HistoryRow.Affected = Affected;
                        HistoryRow.hedged = Hedged;
                        HistoryRow.clientName = ClientName;
                        HistoryRow.clientAccountName = ClientAccountName;

                        HistoryRow.currency = Symbol;
                        HistoryRow.type = BuySell;
                        HistoryRow.closeSpread = CloseSpread;
                        HistoryRow.closeHedge = CloseHedge;
                        HistoryRow.ticket = TicketNumber;
                        HistoryRow.magicNumber = MagicNumber;
                        HistoryRow.memo = OpenMemo;
                        // The affiliate name is resolved again through
                        // ServerService.GetAffilteName on each refresh, as in the new-Position
                        // branch.
                        HistoryRow.affilate = ServerService.GetAffilteName(AffilateId);
                        HistoryRow.closePrice = ClosePrice;
                        HistoryRow.openPrice = OpenPrice;
                        HistoryRow.closeTime = CloseDate;
                        HistoryRow.openDate = OpenDate;
                        HistoryRow.sl = SL;
                        HistoryRow.tp = TP;
                        HistoryRow.commision = Commission;
                        HistoryRow.localProfit = LocalProfit;
                        HistoryRow.amount = Amount;
                        // For a closed row the current price is set to the close price, and margin
                        // below uses CloseMargin rather than Margin.
                        HistoryRow.currentPrice = ClosePrice;
                        HistoryRow.contractSize = ContractSize;
                        HistoryRow.closeProfit = ClosePositionProfit;
                        HistoryRow.creditFacility = CreditFacility;
                        HistoryRow.calcMarginWithCredit = CalcMarginWithCredit;
                        HistoryRow.margin = CloseMargin;

                        HistoryRow.closePrice = ClosePrice;
                        HistoryRow.exchangeRate = OpenExchangeRate;
                        HistoryRow.closeExchangeRate = CloseExchangeRate;
                        // IsPosition is set to 1 on every refresh, as on the open position above.
                        HistoryRow.IsPosition = 1;

                    }
                }

            }
           

        }
    }
}
