/*
 * Applies a bid/ask tick to the message's MWSymbol, then subscribes the symbol named by
 * ProcessParameters[1] through realTimeLib. For a present symbol it sets the tick direction, the
 * difference, low, high, running average and spread. It also attaches, once per symbol, a handler
 * that reacts when countDownFinished becomes true: the handler clears the direction, refreshes
 * positions on that symbol and publishes UPDATE_MW and UPDATE_ORDER.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarmeNix.Responses;
using GarmeNix.Services;
using Xamarin.Forms;

namespace GarmeNix.ServerMessages
{
    partial class MarketDataReflection : ServerResult
    {
        private MWSymbol Symbol;
        private List<MWSymbol> symbolList;
        private string oldtick;
        // A new instance handles each tick (ServerMessagesHelper.Handlers), so the symbols that
        // already carry the handler are kept across instances.
        private static readonly ConditionalWeakTable<MWSymbol, PropertyChangedEventHandler> priceHandlers =
            new ConditionalWeakTable<MWSymbol, PropertyChangedEventHandler>();

        [MethodImpl(MethodImplOptions.NoInlining)]

        public async void DoAction(List<String> ProcessParameters)
        {
         
            if (Symbol != null)
            {
                Symbol.bidDouble = BidPrice;
                Symbol.askDouble = AskPrice;

                // bidValue still holds the previous bid here, because it is overwritten only after
                // the comparison; equal bids leave tickDir unchanged.
                var oldtick = Symbol.tickDir;
                
                if (BidPrice > Symbol.bidValue)
                {
                    Symbol.tickDir = "Greace";
                }
                else if (BidPrice < Symbol.bidValue)
                {
                    Symbol.tickDir = "red";
                }

                // A change of direction records the move and restarts the countdown. For example,
                // a stored bid of 1.2000 and a new bid of 1.2005 give a differenceValue of 0.0005.
                // An unchanged direction sets countDownFinished to true, which the attached
                // handler reacts to.
                if (Symbol.tickDir!= oldtick)
                {
                    Symbol.differenceValue = BidPrice - Symbol.bidValue;
                    Symbol.countDownFinished = false;
                }
                
                else
                {
                    Symbol.countDownFinished = true;
                }
                
                Symbol.bidValue = BidPrice;
                Symbol.askValue = AskPrice;
                
                Symbol.dateTimeValue = DateTime.Now;
                Symbol.bidPriceVal = ServerService.GetPrice(BidPrice, Symbol.decimalPlaces);
                double low = Symbol.lowValue;
                double high = Symbol.highValue;
                double deff = AskPrice - BidPrice;
                // A low of 0 is treated as unset and seeded with the bid; the high is not seeded
                // and only rises when a bid exceeds it.
                if (Symbol.lowValue == 0)
                    Symbol.lowValue = BidPrice;

                if (BidPrice < Symbol.lowValue)
                    Symbol.lowValue = BidPrice;

                Symbol.highValue = high;
                if (BidPrice > high)
                    Symbol.highValue = BidPrice;

                // After seeding, each tick halves the distance to the bid: an average of 12000 and
                // a bid of 12010 give 12005.
                if (Symbol.averageValue ==0)
                Symbol.averageValue =  BidPrice;

                // With a seeded average of 12000 and a bid of 12000 this gives 12000; the spread is
                // ask minus bid in the quote's whole-number form, e.g. 10851 - 10849 gives 2.
                Symbol.averageValue = (Symbol.averageValue + BidPrice) / 2;
                // Math.Round rounds halves to even, so a difference of 2.5 becomes 2 and 3.5
                // becomes 4.
                Symbol.spreadValue = (int)Math.Round(deff);


                // A handler is attached once per symbol; later ticks reuse it.
                this.SetPrcies(ProcessParameters);




            };
            // The subscription runs on every message, whether or not Symbol is set.
            await realTimeLib.prot_Subscribe(ProcessParameters[1]);
          
          
        }

        public void SetPrcies(List<String> ProcessParameters)
        {
          

               
                // A symbol that already has a handler returns here; the table holds its keys
                // weakly, so an entry does not keep a symbol alive.
                if (priceHandlers.TryGetValue(Symbol, out _))
                    return;
                PropertyChangedEventHandler priceHandler = (s, args) =>
                {
                    if (args.PropertyName == "countDownFinished" && Symbol.countDownFinished == true)
                    {
                        Symbol.tickDir = "";

                        try
                        {
                            // Exceptions from any position's TriggerProperty are swallowed, so the
                            // two messages below are still sent.
                            Cache.Positions.ForEach(a => { if (a.Symbol == Symbol) a.TriggerProperty(); });
                        }
                        catch { }

                        MessagingCenter.Send<ServerResult, MWSymbol>(this, "UPDATE_MW", Symbol);
                        MessagingCenter.Send<ServerResult, MWSymbol>(this, "UPDATE_ORDER", Symbol);
                    }
                };
                priceHandlers.Add(Symbol, priceHandler);
                Symbol.PropertyChanged += priceHandler;

        }
   
    }
}
