using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xamarin.Forms;

namespace GarmeNix
{
    public partial class TradeView
    {
        bool isAdvanced => Settings.IsAdvanceTradingMode;
        bool timerStarted;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is TradeViewModel viewModel)
                viewModel.MainPage = this;
        }

        /// <summary>Asks the server for the account's closed trades of the last days.</summary>
        public void GetTradingHistoryPositions(int lastDays = 30) =>
            App.TcpClient.GetAccountHistory(App.TcpClient.LoginResponse?.SelectedAccount.ToString(), "", lastDays);

        /// <summary>
        /// Once the trades have come, re-prices the open positions at the live quotes every second
        /// while the view is shown.
        /// </summary>
        internal void StartTimer()
        {
            if (timerStarted)
                return;
            timerStarted = true;
            Device.StartTimer(System.TimeSpan.FromSeconds(1), () =>
            {
                if (BindingContext is TradeViewModel viewModel)
                    foreach (OpenPosition position in viewModel.Positions)
                        position.updateFormattedValues();
                timerStarted = IsVisible && Parent != null;
                return timerStarted;
            });
        }
    }
}
