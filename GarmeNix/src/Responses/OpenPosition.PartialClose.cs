using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace GarmeNix.Responses
{
    public partial class OpenPosition
    {
        /// <summary>"0" for a buy, "1" for a sell.</summary>
        [JsonIgnore] public string Typ => BuySell == 1 ? "0" : "1";
        [JsonIgnore] public string TYP => Typ;
        [JsonIgnore] public bool IsBuy => BuySell == 1;
        [JsonIgnore] public double AmountOrg => (double)Amount;
        [JsonIgnore] public decimal TotalAmount => Amount;
        [JsonIgnore] public double PartialCloseAmount { get; set; }

        public MWSymbol GetSymbol() => PosSymbol ?? MWSymbol.Find(SymbolId.ToString(System.Globalization.CultureInfo.InvariantCulture));

        public decimal Ask(int digits) => Math.Round(GetSymbol()?.Ask ?? 0, digits);
        public decimal Bid(int digits) => Math.Round(GetSymbol()?.Bid ?? 0, digits);

        /// <summary>Green when the price rose on the last tick, red when it fell.</summary>
        public Color AskColor(int digits) => TickColor(GetSymbol()?.askValue, Ask(digits));
        public Color BidColor(int digits) => TickColor(GetSymbol()?.bidValue, Bid(digits));

        static Color TickColor(double? before, decimal now) =>
            before == null || (decimal)before.Value == now ? Color.Default : (decimal)before.Value < now ? Color.Green : Color.Red;

        /// <summary>Closes the amount of a buy, which sells at the bid.</summary>
        public Task BuyOpenPosition_V12(decimal Bid, decimal Ask, double amount) => Close(amount);

        /// <summary>Closes the amount of a sell, which buys at the ask.</summary>
        public Task SellOpenPosition_V12(decimal Bid, decimal Ask, double amount) => Close(amount);

        Task Close(double amount)
        {
            App.TcpClient.CloseOrder(VFXClientSession.SelectedAccount?.AccID ?? 0, amount.ToString(System.Globalization.CultureInfo.InvariantCulture), Id);
            App.TcpClient.GetOpenPositions();
            return Task.CompletedTask;
        }
    }
}
