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
            // Read field by field: OpenPosition names some members twice (Note, Time) for a serializer.
            var positions = JArray.Parse((string)JObject.Parse(LocalTokensDictionary[Username].DecryptServerParameters(response.ResultParams))["d"])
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
                    PosSymbol = Cache.Symbols.Find(s => s.Id == (long)p["Symbol"]),
                }).ToList();
            Device.BeginInvokeOnMainThread(() =>
            {
                Cache.Positions = positions;
                MessagingCenter.Send(this, "GetOpenPositions");
            });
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
