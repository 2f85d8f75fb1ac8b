using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarmeNix.Enums;
using GarmeNix.Requests;
using GarmeNix.Responses;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    public partial class QuoteViewModel
    {
        /// <summary>Whether the watch list is shown (it follows quotes then), and whether its quotes have come.</summary>
        bool _isViewModelActive;
        bool _isModelLoaded;

        /// <summary>The quotes the watch list groups: every symbol the app keeps.</summary>
        public static Syncfusion.DataSource.Extensions.GroupResult source =>
            new Syncfusion.DataSource.Extensions.GroupResult { Key = "All", Items = Cache.Symbols };

        public bool ContextActionsMayVary { get; set; }
        public object SelectedItem { get; set; }

        /// <summary>
        /// Asks the server for every symbol's quote; once they come the list holds them, and each
        /// callback (OnCallBack) merges the quotes the app keeps into it. A row's tap opens its
        /// details again (once) from here.
        /// </summary>
        public async void GetValue()
        {
            _isViewModelActive = true;
            EnableClick = true;
            var reply = await App.TcpClient.GetSymbolPrices("-1");
            if (reply == null || reply.ResultCode < 0)
                return;
            var values = Newtonsoft.Json.Linq.JArray.Parse(App.TcpClient.ReadReply(reply));
            Device.BeginInvokeOnMainThread(() =>
            {
                Symbols.Clear();
                foreach (var quote in QuoteSearchDC.Instance.QuoteList.Where(q => values.Any(v => (long?)v["ID"] == q.Value.SymbolID)))
                    Symbols.Add(quote);
                IsListEmpty = Symbols.Count == 0;
                _isModelLoaded = true;
            });
        }

        /// <summary>The toolbar's icons, the grouping, one-click trading and the mode as the settings have them.</summary>
        void UpdateView()
        {
            _isGroupingListEnabled = Settings.IsGroupingListEnabled;
            _isOneClickTradingEnabled = Settings.OneClickTrading == "true";
            _isAdvancedModeEnabled = Settings.IsAdvanceTradingMode;
            UpdateMWView();
        }

        void ExecuteClickMenu() => OpenMenuAsync();

        /// <summary>An error (an exception) is shown to the user; anything else has nothing to show.</summary>
        Task ErrorDetailsDisplay(object detail) =>
            detail is Exception e ? Application.Current.MainPage.DisplayAlert("Error", e.Message, "OK") : Task.CompletedTask;

        /// <summary>Choosing "All" shows every symbol again.</summary>
        void OnSelectedItemChanged(object item)
        {
            SymbolSearchText = "";
            IsListEmpty = !Symbols.Any(s => s.Value != null);
        }

        ModalBuilder GetModalBuilder() => new ModalBuilder();

        ConfirmPositionRequest CreateConfirmPositionRequest(MWSymbol symbol) =>
            new ConfirmPositionRequest { Symbol = symbol.Symbol, Price = symbol.Sell };

        /// <summary>Sends the one-click position as a market order on the side given, through the session.</summary>
        Task ProcessOneClickTradingPosition(OpenPosition position, DealingType side)
        {
            var symbol = Cache.Symbols.FirstOrDefault(s => s.Symbol == position.symbol);
            if (symbol == null)
                return ErrorDetailsDisplay(new InvalidOperationException("No quote for " + position.symbol));
            App.TcpClient.MarketOrder(symbol, side == DealingType.BUY, (decimal)position.volume);
            return Task.CompletedTask;
        }
    }
}
