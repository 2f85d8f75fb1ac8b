using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using GarmeNix.Enums;
using GarmeNix.Responses;
using Xamarin.Forms;

namespace GarmeNix.Services
{
    /// <summary>
    /// What the quote screens share: the one-click amount and its choices, and the chart data of
    /// the symbol last asked for.
    /// </summary>
    public class Common
    {
        public static Common Instance { get; } = new Common();

        /// <summary>The amounts one-click trading offers, in the order its segments show them.</summary>
        static readonly string[] OneClickAmounts = { "1", "5", "10" };

        public string OneClickTradingAmount { get; set; }

        /// <summary>The chart data of the symbol last asked for, and its candles (none until loaded).</summary>
        public CandleModel candleModel { get; private set; }
        public object Candles { get; set; }

        /// <summary>An amount as the one-click bar shows it: "1,000" for 1000; other text as it is.</summary>
        public string PriceCalculate(string amount) =>
            decimal.TryParse(amount, NumberStyles.Any, CultureInfo.InvariantCulture, out var value) ? value.ToString("N0", CultureInfo.InvariantCulture) : amount;

        /// <summary>The saved one-click amount's place among the choices (0 when it is none of them).</summary>
        public int GetSelectedIndex() => System.Math.Max(0, System.Array.IndexOf(OneClickAmounts, Settings.OneClickTradingAmount));

        /// <summary>
        /// The chart data of the symbol: the symbol the app keeps, or an error the app raises when
        /// it keeps none of that name.
        /// </summary>
        public Task GetCandleAsync(string symbol)
        {
            var found = Cache.Symbols.FirstOrDefault(s => s.SymbolCode == symbol);
            candleModel = found != null
                ? new CandleModel { Data = found }
                : new CandleModel { ErrorResponse = new ErrorResponse { ErrorCode = ErrorCode._customExceptionErrorCode } };
            return Task.CompletedTask;
        }

        public Task ShowError(string message) => Application.Current.MainPage.DisplayAlert("Error", message, "OK");
    }

    public class CandleModel
    {
        public MWSymbol Data { get; set; }
        public ErrorResponse ErrorResponse { get; set; }
    }

    public class ErrorResponse
    {
        public ErrorCode ErrorCode { get; set; }
        public Currency currency { get; set; }
    }
}
