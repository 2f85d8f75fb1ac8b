using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using GarmeNix.Responses;

using Xamarin.Forms;

namespace GarmeNix
{
    /// <summary>The history view's state: the rows the server sent, the lists shown, the period and date chosen.</summary>
    public partial class HistoryView
    {
        HistoryViewState state;
        HistoryViewState pageViewModel => state ?? (state = new HistoryViewState(this));
        readonly HistoryHelper helper = new HistoryHelper();
        readonly HistorySettings appSettings = new HistorySettings();

        ObservableCollection<AccountHistory> listAccountsReport = new ObservableCollection<AccountHistory>();
        ObservableCollection<AccountHistory> dataGeneratedReport;
        List<string> FilteringList = new List<string>();
        List<string> iconViewList = new List<string>();
        ObservableCollection<string> iconViewSource;
        bool isAlreadySet;

        /// <summary>Takes the rows of the chosen period (all rows for any other label) into the report list.</summary>
        void GetAccountHis()
        {
            int days;
            switch (pageViewModel.daysPeriod)
            {
                case "Last 24 hours": days = 1; break;
                case "One week": days = 7; break;
                case "One month": days = 30; break;
                default: days = 0; break;
            }
            var from = DateTime.Now.AddDays(-days);
            foreach (var row in pageViewModel.listHistoryPageData.Where(row => days == 0 || row.TransactionDateTime >= from))
                listAccountsReport.Add(row);
        }

        /// <summary>Shows the total profit of the rows listed.</summary>
        void PlatPLCal()
        {
            double total = listAccountsReport.Sum(row => double.TryParse(row.Profit, NumberStyles.Any, CultureInfo.InvariantCulture, out var profit) ? profit : 0);
            labelTotalPL.Text = helper.FormatNumber(total.ToString(CultureInfo.InvariantCulture), 2);
        }

        /// <summary>Passes the rows of the symbol chosen in the filter box ("All Symbols" passes every row).</summary>
        bool FilterRecords(object record)
        {
            var symbol = comFilterReport.SelectedItem as string;
            return symbol == null || symbol == "All Symbols" || (record as AccountHistory)?.Symbol == symbol;
        }

        /// <summary>Asks the server for the selected account's history, then shows the chosen period.</summary>
        void GetHistory()
        {
            App.TcpClient?.GetAccountHistory(App.TcpClient.LoginResponse?.SelectedAccount.ToString(), "", 0);
            segmentTimeRange_SelectionChanged(this, null);
        }

        Task OpenSideMenuDrawer()
        {
            if (!navigationDrawer.IsOpen)
                navigationDrawer.ToggleDrawer();
            return Task.CompletedTask;
        }

        void CloseSideMenuDrawer()
        {
            if (navigationDrawer.IsOpen)
                navigationDrawer.ToggleDrawer();
        }

        class HistoryViewState
        {
            readonly HistoryView view;

            public HistoryViewState(HistoryView view)
            {
                this.view = view;
                SelectedtionChangeCommand = new Command(view.GetHistory);
                // The kept history rows, and again at each reply to the history request (then the chosen period shown again).
                TakeRows();
                MessagingCenter.Subscribe<ClientSession>(this, "GetAccountHistory", s =>
                {
                    TakeRows();
                    view.segmentTimeRange_SelectionChanged(view, null);
                });
            }

            void TakeRows()
            {
                listHistoryPageData.Clear();
                foreach (var row in Cache.AccountHistory)
                    listHistoryPageData.Add(row);
            }

            public ObservableCollection<AccountHistory> listHistoryPageData { get; } = new ObservableCollection<AccountHistory>();

            public DateTime SelectedDate { get; set; } = DateTime.Now.Date;

            /// <summary>The label of the period segment selected.</summary>
            public string daysPeriod
            {
                get
                {
                    var segment = view.segmentTimeRange;
                    return segment.SelectedIndex >= 0 ? segment.Items[segment.SelectedIndex].Text : null;
                }
            }

            public ICommand SelectedtionChangeCommand { get; }
        }

        class HistorySettings
        {
            public bool newWatchListView => Xamarin.Essentials.Preferences.Get(nameof(newWatchListView), false);
        }

        /// <summary>Formats prices and names instrument images for the history rows.</summary>
        class HistoryHelper
        {
            public Dictionary<string, string> IdsToSymbol { get; } = new Dictionary<string, string>();

            public string FormatNumber(string value, int digits) =>
                double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var number)
                    ? number.ToString("F" + digits, CultureInfo.InvariantCulture) : value;

            public string GetCommaToDashInstrumentSymbol(string symbol) => symbol?.Replace(',', '-');

            public string GetSlashToPipeInstrumentSymbol(string symbol) => symbol?.Replace('/', '|');

            public string GetImageForCheckBox(bool isChecked) => isChecked ? "checkbox_checked" : "checkbox_unchecked";

            public string GetImageForInstrumentSymbol(string key) => IdsToSymbol.TryGetValue(key, out var image) ? image : "Milador";
        }
    }
}
