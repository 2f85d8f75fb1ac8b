using Xamarin.Essentials;

namespace GarmeNix.LocalDb
{
    /// <summary>The app's saved screen flags: whether the chart and crypto pages open again.</summary>
    public class localDb
    {
        const string ChartPageKey = "ShowChartPage", CryptoPageKey = "ShowCryptoPage";

        public bool ShowChartPage { get; set; } = Preferences.Get(ChartPageKey, false);

        public bool ShowCryptoPage { get; set; } = Preferences.Get(CryptoPageKey, false);

        public void AddChartPage(bool show) => Preferences.Set(ChartPageKey, show);

        public void AddCryptoPage(bool show) => Preferences.Set(CryptoPageKey, show);
    }
}
