using System.Collections.ObjectModel;
using GarmeNix.Helpers;
using GarmeNix.Responses;

namespace GarmeNix
{
    public partial class AnalyticsViewModel
    {
        /// <summary>
        /// The closed history the server sent: kept as the charts' source and charted for the filter chosen.
        /// </summary>
        public void RecieveCallback(string json)
        {
            HistoryList = new ObservableCollection<AccountHistory>(JsonHelpers.DeserializeList<AccountHistory>(json?.Trim()));
            notFirstTime = true;
            LoadData(_selectedFilter);
        }
    }
}
