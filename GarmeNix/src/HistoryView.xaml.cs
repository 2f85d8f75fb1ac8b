/*
 * Loads account history rows into a Syncfusion data grid for a chosen time range, and builds a
 * symbol list for the comFilterReport picker from the rows the grid shows. A change on the segment
 * control switches on pageViewModel.daysPeriod and calls one of four reload methods. Each reload
 * shows indicatorHistoryView, clears iconViewList, FilteringList and listAccountsReport, and calls
 * GetAccountHis to refill listAccountsReport. It then formats and tags each row, binds
 * dataGridHistory, fills the picker, switches between the content and no-content views, calls
 * PlatPLCal, clears sorting and hides the indicator. Picking a date saves it to Preferences and
 * runs the view model's selection command again, while SetDateTimeDefaultValue and SetDateTime
 * attach FilterRecords as the grid's filter. The remaining handlers open or close the side menu
 * drawer and log analytics events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

using Plugin.XamarinFormsSaveOpenPDFPackage;

using Syncfusion.XForms.Buttons;

using GarmeNix.Responses;
using GarmeNix.ViewsModels;

using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryView : ContentView, INotifyPropertyChanged
    {

        public HistoryView()
        {
            // InitializeComponent builds the XAML tree, so named controls such as dataGridHistory
            // and navigationDrawer exist only after it returns.
            InitializeComponent();

        }


        /// <summary>
        /// Handles the drawer's Closing event by toggling the drawer. The event args are never
        /// touched, so nothing here sets Cancel.
        /// </summary>
        private void navigationDrawer_Closing(object sender, Syncfusion.SfNavigationDrawer.XForms.CancelEventArgs e)
        {
            navigationDrawer.ToggleDrawer();

        }

        /// <summary>
        /// Refreshes the grid's view when the source collection reports a change, so added or
        /// removed rows show without rebinding ItemsSource.
        /// </summary>
        private void DataSource_SourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            dataGridHistory.View.Refresh();
        }

        /// <summary>
        /// This property is write-only. Assigning any value, true or false, runs GetHistory, and
        /// the value itself is thrown away.
        /// </summary>
        public bool SelectedAccountChanged { set => GetHistory(); }

        /// <summary>
        /// This public reload is the only one that also reformats SL and TP and flips the side of
        /// closed trades. The segment handler at the end of this class calls GetLastDayHistory
        /// instead.
        /// </summary>
        public void LastDayHistory()
        {

            // The task returned by Show is discarded, so loading goes on at once while the
            // indicator appears.
            _ = indicatorHistoryView.Show();

            // All three lists are emptied before GetAccountHis, so no rows, filter entries or
            // icons from the range shown before are left behind.
            iconViewList.Clear();
            FilteringList.Clear();
            listAccountsReport.Clear();

            GetAccountHis();
            if (listAccountsReport.Count > 0)
            {
                string instrSymbol;
                foreach (var item in listAccountsReport)
                {
                    item.OpenPrice = helper.FormatNumber(item.OpenPrice, 5);
                    item.Profit = helper.FormatNumber(item.Profit, 2);
                    item.SL = !string.IsNullOrEmpty(item.SL) && Convert.ToDouble(item.SL) > 0 ? helper.FormatNumber(item.SL, 5) : string.Empty;
                    // TP follows the same rule as SL: empty, zero or negative values show as
                    // blank.
                    item.TP = !string.IsNullOrEmpty(item.TP) && Convert.ToDouble(item.TP) > 0 ? helper.FormatNumber(item.TP, 5) : string.Empty;

                    // A row with a ClosedTime has its side flipped, so "Buy" is shown as "Sell"
                    // and any other value as "Buy". Calling this twice on the same item flips the
                    // side back.
                    if (!string.IsNullOrEmpty(item.ClosedTime))
                    {
                        item.TradeType = item.TradeType.Contains("Buy") ? "Sell" : "Buy";
                    }


                    // The image key is Digit, a dot, then the symbol with commas changed to
                    // dashes, and with slashes changed to pipes too when newWatchListView is set.
                    // For example, Digit 5 and symbol "EUR/USD" give the key "5.EUR/USD", or
                    // "5.EUR|USD" under the new watch list.
                    instrSymbol = helper.GetCommaToDashInstrumentSymbol(item.Symbol);

                    if (appSettings.newWatchListView)
                    {
                        instrSymbol = helper.GetSlashToPipeInstrumentSymbol(instrSymbol);
                    }

                    // The try covers only the image lookup. If the lookup throws, ImageInstrument
                    // keeps whatever value the row already had.
                    try
                    {
                        // Digit.ToString() and the char '.' join into the key string. That key is
                        // built twice, once for ContainsKey and once for the indexer.
                        if (helper.IdsToSymbol.ContainsKey(item.Digit.ToString() + '.' + instrSymbol))
                        {
                            item.ImageInstrument = helper.IdsToSymbol[item.Digit.ToString() + '.' + instrSymbol];
                        }
                        else
                        {
                            item.ImageInstrument = "Milador";
                        }
                    }
                    catch (Exception e)
                    {

                    }
                    // The checkbox image is reset with the false argument on every reload,
                    // whatever it was before.
                    item.imgCheckBoxOption = helper.GetImageForCheckBox(false);

                    // TranslationX goes back to 0, so each reload starts every row with no
                    // horizontal offset.
                    item.TranslationX = 0;

                    // Swap rows replace both the image and the symbol after the lookup above, so
                    // the grid filter groups every swap row under one "SWAP" entry.
                    if (item.AccTypeName.ToLower() == "swap")
                    {
                        // ToLower makes the test case-insensitive, so "Swap" and "SWAP" both
                        // match. A null AccTypeName throws on ToLower before this point, outside
                        // the try.
                        item.ImageInstrument = "Swap";
                        item.Symbol = "SWAP";
                    }
                }
            }

            // Resetting to null first means that when there is no page data, the grid is bound to
            // null rather than to the rows of the range shown before.
            dataGeneratedReport = null;
            // The grid shows data only when pageViewModel.listHistoryPageData has rows. Otherwise
            // ItemsSource is null and the symbol filter stays empty.
            if (pageViewModel.listHistoryPageData.Count > 0)
            {
                // Rows are sorted newest first by TransactionDateTime into a new collection, so
                // later changes to listAccountsReport do not reach the grid.
                dataGeneratedReport = new ObservableCollection<AccountHistory>(listAccountsReport.OrderByDescending(ord => ord.TransactionDateTime).ToList());
            }

            // A new six-entry icon list replaces the previous instance on every reload; it is
            // never updated in place.
            iconViewSource = new ObservableCollection<string>() { "Icon_forex_default_icon_2_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_2_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_1_2" };

            // The symbol loop below reads dataGridHistory.View.Records, so it has to run after
            // this bind.
            dataGridHistory.ItemsSource = dataGeneratedReport;
            dataGridHistory.SelectedItem = -1;
            if (FilteringList == null)
            {
                FilteringList = new List<string>();
            }
            else { FilteringList.Clear(); }


            if (dataGridHistory.ItemsSource != null)
            {
                // "All Symbols" is always the first entry, so FirstOrDefault below selects it.
                // Each symbol is then added once, in the order the grid's records come.
                FilteringList.Add("All Symbols");
                // For records with symbols EURUSD, GBPUSD, EURUSD in that order, the list ends as
                // "All Symbols", "EURUSD", "GBPUSD".
                foreach (var item in dataGridHistory.View.Records)
                {

                    // Symbol is read by reflection from each record's Data. A row whose Symbol is
                    // null throws a NullReferenceException on ToString.
                    if (!FilteringList.Contains(((Syncfusion.Data.RecordEntry)item).Data.GetType().GetProperty("Symbol").GetValue(((Syncfusion.Data.RecordEntry)item).Data, null).ToString()))
                    {
                        FilteringList.Add((((Syncfusion.Data.RecordEntry)item).Data.GetType().GetProperty("Symbol").GetValue(((Syncfusion.Data.RecordEntry)item).Data, null).ToString()));
                    }
                }
            }
            // FilteringList is a plain List, which sends no change notifications, so it is
            // assigned to the picker only after it is fully built.
            comFilterReport.ItemsSource = FilteringList;
            // When the grid has no source, FilteringList is empty, FirstOrDefault returns null and
            // the picker has no selection.
            comFilterReport.SelectedItem = FilteringList.FirstOrDefault();


            // Visibility is decided by pageViewModel.listHistoryPageData, not by
            // listAccountsReport. So if the view model has rows while listAccountsReport is empty,
            // the content view shows an empty grid.
            if (pageViewModel.listHistoryPageData.Count > 0)
            {

                noContentCornerView.IsVisible = false;
                stackLayoutContent.IsVisible = true;
            }
            else
            {

                noContentCornerView.IsVisible = true;
                stackLayoutContent.IsVisible = false;
            }

            // PlatPLCal runs after the rebind and the visibility switch, and every reload path
            // calls it at this same point.
            PlatPLCal();

            // Sorting is cleared after the rebind, so rows appear in collection order rather than
            // in any sort the user left on the grid.
            dataGridHistory.View.ClearSorting();


            // Hide is reached only if nothing above throws. There is no finally, so an exception
            // leaves the indicator showing.
            indicatorHistoryView.Hide();

        }

        /// <summary>
        /// This does the same reload as LastDayHistory, except it never reformats SL and TP and
        /// never flips the side of closed trades. The segment control calls this one for "Last 24
        /// hours".
        /// </summary>
        public void GetLastDayHistory()
        {
            _ = indicatorHistoryView.Show();

            iconViewList.Clear();
            FilteringList.Clear();
            listAccountsReport.Clear();
            GetAccountHis();
            if (listAccountsReport.Count > 0)
            {
                string instrSymbol;

                foreach (var item in listAccountsReport)
                {
                    item.OpenPrice = helper.FormatNumber(item.OpenPrice, 5);
                    item.Profit = helper.FormatNumber(item.Profit, 2);

                    // The image key is built exactly as in LastDayHistory, including the
                    // newWatchListView step.
                    instrSymbol = helper.GetCommaToDashInstrumentSymbol(item.Symbol);

                    if (appSettings.newWatchListView)
                    {
                        instrSymbol = helper.GetSlashToPipeInstrumentSymbol(instrSymbol);
                    }

                    try
                    {
                        if (helper.IdsToSymbol.ContainsKey(item.Digit.ToString() + '.' + instrSymbol))
                        {
                            item.ImageInstrument = helper.IdsToSymbol[item.Digit.ToString() + '.' + instrSymbol];
                        }
                        else
                        {
                            item.ImageInstrument = "Milador";
                        }
                    }
                    catch (Exception e)
                    {

                    }
                    item.imgCheckBoxOption = helper.GetImageForCheckBox(false);

                    item.TranslationX = 0;

                    if (item.AccTypeName.ToLower() == "swap")
                    {
                        item.ImageInstrument = "Swap";
                        item.Symbol = "SWAP";
                    }
                }
            }
            dataGeneratedReport = null;
            if (pageViewModel.listHistoryPageData.Count > 0)
            {
                // As in LastDayHistory, the rows are sorted newest first into a new collection,
                // unlike the week, month and all-time reloads.
                dataGeneratedReport = new ObservableCollection<AccountHistory>(listAccountsReport.OrderByDescending(ord => ord.TransactionDateTime).ToList());
            }

            iconViewSource = new ObservableCollection<string>() { "Icon_forex_default_icon_2_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_2_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_1_2" };

            dataGridHistory.ItemsSource = dataGeneratedReport;
            dataGridHistory.SelectedItem = -1;
            if (FilteringList == null)
            {
                FilteringList = new List<string>();
            }
            else { FilteringList.Clear(); }


            if (dataGridHistory.ItemsSource != null)
            {
                FilteringList.Add("All Symbols");
                foreach (var item in dataGridHistory.View.Records)
                {

                    if (!FilteringList.Contains(((Syncfusion.Data.RecordEntry)item).Data.GetType().GetProperty("Symbol").GetValue(((Syncfusion.Data.RecordEntry)item).Data, null).ToString()))
                    {
                        FilteringList.Add((((Syncfusion.Data.RecordEntry)item).Data.GetType().GetProperty("Symbol").GetValue(((Syncfusion.Data.RecordEntry)item).Data, null).ToString()));
                    }
                }
            }
            comFilterReport.ItemsSource = FilteringList;
            comFilterReport.SelectedItem = FilteringList.FirstOrDefault();


            if (pageViewModel.listHistoryPageData.Count > 0)
            {
                noContentCornerView.IsVisible = false;
                stackLayoutContent.IsVisible = true;
            }
            else
            {
                noContentCornerView.IsVisible = true;
                stackLayoutContent.IsVisible = false;
            }
            PlatPLCal();

            dataGridHistory.View.ClearSorting();

            indicatorHistoryView.Hide();

        }

        /// <summary>
        /// Follows the same steps as GetLastDayHistory, with three differences. The image comes
        /// from helper.GetImageForInstrumentSymbol using the symbol as stored, without the comma or
        /// newWatchListView steps. The checkbox image is not reset. Rows keep the order
        /// GetAccountHis produced.
        /// </summary>
        void LastWeekHistory()
        {
            _ = indicatorHistoryView.Show();

            iconViewList.Clear();
            FilteringList.Clear();
            listAccountsReport.Clear();

            GetAccountHis();
            if (listAccountsReport.Count > 0)
            {

                foreach (var item in listAccountsReport)
                {
                    item.OpenPrice = helper.FormatNumber(item.OpenPrice, 5);
                    item.Profit = helper.FormatNumber(item.Profit, 2);

                    // For Digit 5 and symbol "EURUSD" the key passed to
                    // GetImageForInstrumentSymbol is "5.EURUSD". There is no "Milador" fallback
                    // here; the helper's return value is used as it comes.
                    try
                    {
                        // Digit, a dot and the symbol are joined as strings to build the key.
                        item.ImageInstrument = helper.GetImageForInstrumentSymbol(item.Digit + "." + item.Symbol);
                    }
                    catch (Exception e)
                    {

                    }

                    item.TranslationX = 0;

                    if (item.AccTypeName.ToLower() == "swap")
                    {
                        item.ImageInstrument = "Swap";
                        item.Symbol = "SWAP";
                    }
                }
            }

            dataGeneratedReport = null;
            if (pageViewModel.listHistoryPageData.Count > 0)
            {
                // The week, month and all-time views bind listAccountsReport itself, without
                // sorting, so the grid and the report list share one instance.
                dataGeneratedReport = listAccountsReport;
            }

            iconViewSource = new ObservableCollection<string>() { "Icon_forex_default_icon_2_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_2_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_1_2" };

            // The grid is bound to listAccountsReport itself, so the Clear at the start of the
            // next reload empties what the grid shows before the new rows arrive.
            dataGridHistory.ItemsSource = dataGeneratedReport;
            dataGridHistory.SelectedItem = -1;
            if (dataGridHistory.ItemsSource != null)
            {
                FilteringList.Add("All Symbols");
                // When ItemsSource is null, FilteringList keeps only what the earlier Clear left,
                // which is nothing, so the SelectedItem set below is null.
                foreach (var item in dataGridHistory.View.Records)
                {

                    if (!FilteringList.Contains(((Syncfusion.Data.RecordEntry)item).Data.GetType().GetProperty("Symbol").GetValue(((Syncfusion.Data.RecordEntry)item).Data, null).ToString()))
                    {
                        FilteringList.Add((((Syncfusion.Data.RecordEntry)item).Data.GetType().GetProperty("Symbol").GetValue(((Syncfusion.Data.RecordEntry)item).Data, null).ToString()));
                    }
                }
            }
            comFilterReport.ItemsSource = FilteringList;
            comFilterReport.SelectedItem = FilteringList.FirstOrDefault();

            if (pageViewModel.listHistoryPageData.Count > 0)
            {

                noContentCornerView.IsVisible = false;
                stackLayoutContent.IsVisible = true;
            }
            else
            {

                noContentCornerView.IsVisible = true;
                stackLayoutContent.IsVisible = false;
            }

            // ClearSorting runs even though this method never sorts, so any sort the user put on
            // the grid is dropped on reload.
            PlatPLCal();
            dataGridHistory.View.ClearSorting();

            indicatorHistoryView.Hide();
        }

        /// <summary>
        /// Nothing in this method picks a period: it runs the same steps as LastWeekHistory, so any
        /// difference in its rows comes from GetAccountHis.
        /// </summary>
        void LastMonthHistory()
        {
            _ = indicatorHistoryView.Show();

            iconViewList.Clear();
            FilteringList.Clear();
            listAccountsReport.Clear();

            GetAccountHis();
            if (listAccountsReport.Count > 0)
            {

                foreach (var item in listAccountsReport)
                {
                    item.OpenPrice = helper.FormatNumber(item.OpenPrice, 5);
                    item.Profit = helper.FormatNumber(item.Profit, 2);

                    try
                    {
                        item.ImageInstrument = helper.GetImageForInstrumentSymbol(item.Digit + "." + item.Symbol);
                    }
                    catch (Exception e)
                    {

                    }

                    item.TranslationX = 0;

                    if (item.AccTypeName.ToLower() == "swap")
                    {
                        item.ImageInstrument = "Swap";
                        item.Symbol = "SWAP";
                    }
                }
            }
            dataGeneratedReport = null;


            if (pageViewModel.listHistoryPageData.Count > 0)
            {
                // As in LastWeekHistory, the grid and listAccountsReport share one instance.
                dataGeneratedReport = listAccountsReport;
            }

            iconViewSource = new ObservableCollection<string>() { "Icon_forex_default_icon_2_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_2_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_1_2" };

            dataGridHistory.ItemsSource = dataGeneratedReport;
            dataGridHistory.SelectedItem = -1;
            if (dataGridHistory.ItemsSource != null)
            {
                FilteringList.Add("All Symbols");
                foreach (var item in dataGridHistory.View.Records)
                {

                    if (!FilteringList.Contains(((Syncfusion.Data.RecordEntry)item).Data.GetType().GetProperty("Symbol").GetValue(((Syncfusion.Data.RecordEntry)item).Data, null).ToString()))
                    {
                        FilteringList.Add((((Syncfusion.Data.RecordEntry)item).Data.GetType().GetProperty("Symbol").GetValue(((Syncfusion.Data.RecordEntry)item).Data, null).ToString()));
                    }
                }
            }
            comFilterReport.ItemsSource = FilteringList;
            comFilterReport.SelectedItem = FilteringList.FirstOrDefault();
            if (pageViewModel.listHistoryPageData.Count > 0)
            {

                noContentCornerView.IsVisible = false;
                stackLayoutContent.IsVisible = true;
            }
            else
            {

                noContentCornerView.IsVisible = true;
                stackLayoutContent.IsVisible = false;
            }

            PlatPLCal();

            dataGridHistory.View.ClearSorting();
            indicatorHistoryView.Hide();

        }

        /// <summary>
        /// All-time reload, reached through the segment handler's default case. Its steps match
        /// LastMonthHistory.
        /// </summary>
        void AllHistory()
        {
            // Show's result is neither discarded with _ = nor awaited here, so the loading goes on
            // at once, the same as in the other reloads.
            indicatorHistoryView.Show();

            iconViewList.Clear();
            FilteringList.Clear();
            listAccountsReport.Clear();
            GetAccountHis();
            if (listAccountsReport.Count > 0)
            {

                foreach (var item in listAccountsReport)
                {
                    item.OpenPrice = helper.FormatNumber(item.OpenPrice, 5);
                    item.Profit = helper.FormatNumber(item.Profit, 2);

                    try
                    {
                        item.ImageInstrument = helper.GetImageForInstrumentSymbol(item.Digit + "." + item.Symbol);
                    }
                    catch (Exception e)
                    {

                    }

                    item.TranslationX = 0;

                    if (item.AccTypeName.ToLower() == "swap")
                    {
                        item.ImageInstrument = "Swap";
                        item.Symbol = "SWAP";
                    }
                }
            }

            dataGeneratedReport = null;
            if (pageViewModel.listHistoryPageData.Count > 0)
            {
                dataGeneratedReport = listAccountsReport;
            }

            iconViewSource = new ObservableCollection<string>() { "Icon_forex_default_icon_2_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_2_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_1_2", "Icon_forex_default_icon_1_2" };

            dataGridHistory.ItemsSource = dataGeneratedReport;
            dataGridHistory.SelectedItem = -1;
            if (dataGridHistory.ItemsSource != null)
            {
                FilteringList.Add("All Symbols");
                foreach (var item in dataGridHistory.View.Records)
                {

                    if (!FilteringList.Contains(((Syncfusion.Data.RecordEntry)item).Data.GetType().GetProperty("Symbol").GetValue(((Syncfusion.Data.RecordEntry)item).Data, null).ToString()))
                    {
                        FilteringList.Add((((Syncfusion.Data.RecordEntry)item).Data.GetType().GetProperty("Symbol").GetValue(((Syncfusion.Data.RecordEntry)item).Data, null).ToString()));
                    }
                }
            }
            comFilterReport.ItemsSource = FilteringList;
            comFilterReport.SelectedItem = FilteringList.FirstOrDefault();

            if (pageViewModel.listHistoryPageData.Count > 0)
            {

                noContentCornerView.IsVisible = false;
                stackLayoutContent.IsVisible = true;
            }
            else
            {

                noContentCornerView.IsVisible = true;
                stackLayoutContent.IsVisible = false;
            }

            PlatPLCal();
            dataGridHistory.View.ClearSorting();
            indicatorHistoryView.Hide();

        }

        /// <summary>
        /// The cast runs before CustomTapped, so a sender that is not an IndicatorView throws and
        /// the drawer does not open. The cast result is not used otherwise.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            IndicatorView indicator = (IndicatorView)sender;
            CustomTapped();
        }

        /// <summary>
        /// The drawer is closed before the event is logged, so an exception from
        /// CloseSideMenuDrawer means the close event is never tracked.
        /// </summary>
        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            CloseSideMenuDrawer();
            ControlAnalyticsHelper.TrackEvent(MyConstant.PL.CLOSE_LEFT_SITE_MENU_1);

        }

        /// <summary>
        /// Calling Focus on a Xamarin.Forms DatePicker opens its picker dialog, and the
        /// calendar-open event is logged right after.
        /// </summary>
        private void DatePickerImage_Clicked(object sender, EventArgs e)
        {
            datePicker.Focus();
            ControlAnalyticsHelper.TrackEvent(MyConstant.PL.OPEN_CALENDAR_SEC);
        }

        /// <summary>
        /// The method is async but awaits nothing. The task from OpenSideMenuDrawer is discarded,
        /// so the analytics event is logged without waiting for the drawer to open.
        /// </summary>
        private async void CustomTapped()
        {
            _ = OpenSideMenuDrawer();
            ControlAnalyticsHelper.TrackEvent(MyConstant.PL.OPEN_LEFT_SITE_MENU_1);

        }

        private void OnDateSelected(object sender, DateChangedEventArgs e)
        {
            // The chosen date is saved as "yyyy-MM-dd" together with a flag, and then the view
            // model's selection command runs again.
            Xamarin.Essentials.Preferences.Set(MyConstant.PreferenceConstants.IsDateSelected, true);
            // The stored date is read from pageViewModel.SelectedDate, not from e.NewDate, so this
            // relies on the binding having already updated the view model. The "yyyy-MM-dd" format
            // gives a four-digit year and two-digit month and day, with no time part.
            Xamarin.Essentials.Preferences.Set(MyConstant.PreferenceConstants.SelectedDate, pageViewModel.SelectedDate.ToString("yyyy-MM-dd"));

            ControlAnalyticsHelper.TrackEvent(MyConstant.PL.SELECTED_DATE);

            // Both preferences are written before the command runs, so anything it reads from
            // Preferences already sees the new date.
            pageViewModel.SelectedtionChangeCommand.Execute(null);
        }

        /// <summary>
        /// On the first call this sets the date to today and installs FilterRecords as the grid
        /// filter. Later calls only reset the date, because the filter is already attached.
        /// </summary>
        private void SetDateTimeDefaultValue()
        {
            if (!isAlreadySet)
            {

                // DateTime.Now.Date is the local date with the time cut to midnight.
                pageViewModel.SelectedDate = DateTime.Now.Date;
                // The filter is set before RefreshFilter so that the refresh evaluates
                // FilterRecords.
                _ = dataGridHistory.View.Filter = FilterRecords;
                dataGridHistory.View.RefreshFilter();
                // The flag is set only after RefreshFilter returns, so if attaching or refreshing
                // the filter throws, the next call tries again.
                isAlreadySet = true;
            }
            else
            {
                pageViewModel.SelectedDate = DateTime.Now.Date;
            }
        }

        /// <summary>
        /// Unlike SetDateTimeDefaultValue, this reattaches FilterRecords and refreshes the filter
        /// on every call. It also sets isAlreadySet, so a later SetDateTimeDefaultValue only resets
        /// the date.
        /// </summary>
        private void SetDateTime()
        {
            pageViewModel.SelectedDate = DateTime.Now.Date;
            // The _ = discards the value of the assignment expression, and the Filter property is
            // still set.
            _ = dataGridHistory.View.Filter = FilterRecords;
            dataGridHistory.View.RefreshFilter();
            isAlreadySet = true;
        }


        /// <summary>
        /// This hides the PropertyChanged inherited from BindableObject. Bindings that subscribe
        /// through the base class are not raised by OnPropertyChanged here.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling member's name, so a call from a
        /// property setter raises the event for that property. With no subscribers, the
        /// null-conditional skips the call.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void segmentTimeRange_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            // This switches on pageViewModel.daysPeriod rather than on the event args, so it
            // depends on that value already being updated when the segment selection changes. Any
            // label that matches no case loads all history.
            switch (pageViewModel.daysPeriod)
            {
                // The labels must match exactly, including case: "One Week" would fall through to
                // the default and load all history.
                case "Last 24 hours":
                    GetLastDayHistory();
                    // Each case logs its analytics event only after its reload returns, so a
                    // reload that throws logs nothing.
                    ControlAnalyticsHelper.TrackEvent(MyConstant.PL.LAST_24_HOURS);
                    break;
                case "One week":
                    LastWeekHistory();
                    ControlAnalyticsHelper.TrackEvent(MyConstant.PL.ONE_WEEK);
                    break;
                case "One month":
                    LastMonthHistory();
                    ControlAnalyticsHelper.TrackEvent(MyConstant.PL.ONE_MONTH);
                    break;
                default:
                    AllHistory();
                    ControlAnalyticsHelper.TrackEvent(MyConstant.PL.ALL);
                    break;
            }
        }
    }
}
