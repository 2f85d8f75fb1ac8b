/*
 * Holds bindable state for a chart screen: a list of filter choices and the selected one,
 * key/value series for a pie chart and a bar chart, an account history list, and flags telling
 * whether each chart has data. Every public property setter goes through the base class's
 * SetProperty, so views that bind to these properties get new values when code assigns them.
 */
using System.Collections.ObjectModel;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using KeyPair = GarmeNix.ViewModels.KeyPair;
using Xamarin.Forms;

namespace GarmeNix
{
    public partial class AnalyticsViewModel : BaseViewModel
    {
        #region Properties

        ObservableCollection<KeyPair> _filters; public ObservableCollection<KeyPair> Filters { get => _filters; set => SetProperty(ref _filters, value); }
        KeyPair _selectedFilter; public KeyPair SelectedFilter { get => _selectedFilter; set => SetProperty(ref _selectedFilter, value); }
        ObservableCollection<KeyPair> _pieChartSeries; public ObservableCollection<KeyPair> PieChartSeries { get => _pieChartSeries; set => SetProperty(ref _pieChartSeries, value); }
        ObservableCollection<KeyPair> _barChartSeries; public ObservableCollection<KeyPair> BarChartSeries { get => _barChartSeries; set => SetProperty(ref _barChartSeries, value); }


        /// <summary>
        /// The backing field _historyList is public too, so writing it directly skips SetProperty
        /// and the HistoryList setter.
        /// </summary>
        public ObservableCollection<AccountHistory> _historyList; public ObservableCollection<AccountHistory> HistoryList { get => _historyList; set => SetProperty(ref _historyList, value); }

        bool _noPieChartData; public bool NoPieChartData { get => _noPieChartData; set => SetProperty(ref _noPieChartData, value); }
        bool _noBarChartData; public bool NoBarChartData { get => _noBarChartData; set => SetProperty(ref _noBarChartData, value); }
        bool notFirstTime = false;
        
        /// <summary>
        /// AccountID is a plain public field that starts at 0; assigning it does not go through
        /// SetProperty.
        /// </summary>
        public long AccountID = 0;

        #endregion

        public AnalyticsViewModel()
        {
        }

        public void LoadData(KeyPair _SelectedFilter)
        {
        }

        public override void OnCallBack()
        {

        }
    }
}
