using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GarmeNix.Helpers;
using GarmeNix.Responses;
using VFXConnections;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace GarmeNix
{
    public partial class ClientSession
    {
        /// <summary>
        /// The selected account's open positions ("d", a list) become the kept positions, each on
        /// its live symbol; the screens are told on the UI thread.
        /// </summary>
        void ReceiveOpenPositions(ServerResponse response)
        {
            if (response == null || response.ResultCode <= 0)
                return;
            // Read field by field: a serializer would put the reply's Time into Ftime, not Time.
            var positions = JArray.Parse((string)JObject.Parse(ReadReply(response))["d"])
                .Select(p => new OpenPosition
                {
                    Id = (long)p["ID"],
                    SymbolId = (long)p["Symbol"],
                    SymbolName = (string)p["SymbolName"],
                    BuySell = (int)p["BuySell"],
                    Amount = (decimal)p["Amount"],
                    OpenPrice = (decimal)p["OpenPrice"],
                    ProfitLoss = (decimal)p["ProfitLoss"],
                    Time = (string)p["Time"],
                    Sl = (decimal)p["SL"],
                    Tp = (decimal)p["TP"],
                    PosSymbol = Cache.Symbols.Find(s => s.Id == (long)p["Symbol"]),
                }).ToList();
            Device.BeginInvokeOnMainThread(() =>
            {
                Cache.Positions = positions;
                MessagingCenter.Send(this, "GetOpenPositions");
            });
        }

        /// <summary>
        /// The selected account's pending orders ("d", a list) become the kept orders; the screens
        /// are told on the UI thread.
        /// </summary>
        void ReceiveOrders(ServerResponse response)
        {
            if (response == null || response.ResultCode <= 0)
                return;
            // Read field by field, as the open positions are.
            var orders = JArray.Parse((string)JObject.Parse(ReadReply(response))["d"])
                .Select(o => new PendingOrder
                {
                    Id = (long)o["ID"],
                    Symbol = (long)o["Symbol"],
                    SymbolName = (string)o["SymbolName"],
                    BuySell = (long)o["BuySell"],
                    OrderType = (OrderTypesEnum)(int)o["OrderType"],
                    TypeDesc = ((OrderTypesEnum)(int)o["OrderType"]).ToString(),
                    Amount = (decimal)o["Amount"],
                    OpenPrice = (decimal)o["OpenPrice"],
                    Time = (string)o["Time"],
                }).ToList();
            Device.BeginInvokeOnMainThread(() =>
            {
                Cache.Orders = orders;
                MessagingCenter.Send(this, "GetActiveOrders");
            });
        }

        /// <summary>Closes the positions, each its whole amount, and asks for the open ones again.</summary>
        internal void ClosePositions(IEnumerable<OpenPosition> positions)
        {
            var closing = positions.ToList();
            string Join(Func<OpenPosition, object> value) => string.Join(",", closing.Select(p => Convert.ToString(value(p), CultureInfo.InvariantCulture)));
            CloseSelectedOrders(Join(p => p.Id), Join(p => p.SymbolId), Join(p => p.FormattedCurrrentPrice), Join(p => p.PosSymbol?.Ask),
                Join(p => p.Amount), CurrentAccountRestrictions.ServerTime(), "", Join(p => p.PosSymbol?.Bid));
            GetOpenPositions();
        }

        /// <summary>The dealing end points (banks and their currency pairs) that the hedge screen checks a symbol against.</summary>
        internal void GetEndPoints()
        {
            var request = new ClientRequest
            {
                VFXCommand = VFXCommand.DownloadSymbolsParameters,
                CallbackAction = s =>
                {
                    if (s.ResultCode > 0)
                        Common.GlobalSetting.Instance.EndPoints = JsonHelpers.DeserializeList<Common.EndPoint>((string)JObject.Parse(ReadReply(s))["d"]);
                }
            };
            request.Parameters.Add(new VFXParameter(VFXParameters.DownloadAddictionalParameters, "GetEndPoints"));
            Queue.Enqueue(request);
            SendToServer();
        }

        /// <summary>
        /// The account's history rows (a list) become the kept history; the history screen is
        /// told on the UI thread.
        /// </summary>
        void ReceiveAccountHistory(ServerResponse response) => ReceiveRows(response, rows =>
        {
            Cache.AccountHistory = rows;
            MessagingCenter.Send(this, "GetAccountHistory");
        });
    }
}
