using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarmeNix.Helpers;
using GarmeNix.Responses;
using GarmeNix.Views;
using VertexAPI.Connector;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// The analytics cards (one a slice of the pie), the history the server sends, and the card a
    /// user taps.
    /// </summary>
    public partial class VertexAnalyticsViewModel
    {
        /// <summary>
        /// Set by a card tap and cleared by a chart selection, for the whole screen.
        /// </summary>
        public static bool hasCardBeenTapped;

        public AnalyticsCards AnalyticsList => new AnalyticsCards(m_PieChartSeries ?? Enumerable.Empty<KeyPair>());

        public ObservableCollection<KeyPair> TradeHeadersList => Filters;

        /// <summary>
        /// The closed history the server sent: the filters are set and the first one is charted.
        /// </summary>
        public void ReceiveAnalytics(string json)
        {
            var history = JsonHelpers.DeserializeList<AccountHistory>(json?.Trim());
            CacheStore.HasBeenTrumped = history.Any(h => h.Clients.Count > 1);
            HistoryList = new ObservableCollection<AccountHistory>(history);
            OnCallBack();
            SelectedFilter = Filters.FirstOrDefault();
        }

        /// <summary>
        /// A card opens the history of what it stands for.
        /// </summary>
        public void OnTransactionSummaryPressed(KeyPair card)
        {
            Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new AnalyticsHistoryPage(card.Description)));
        }
    }

    /// <summary>
    /// The cards in the order shown, each found by its index.
    /// </summary>
    public class AnalyticsCards : List<KeyPair>
    {
        public AnalyticsCards(IEnumerable<KeyPair> cards) : base(cards) { }

        public int Length => Count;

        public KeyPair GetItem(int index) => this[index];
    }
}
