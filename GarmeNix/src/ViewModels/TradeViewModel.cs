/*
 * The view model behind a trades screen, holding open positions, pending orders and fixed orders
 * in observable collections and turning taps into selection changes, close requests, order
 * cancellations and detail pages. The constructor wires each command to its handler, subscribes to
 * ClientSession messages so position, order and history updates refresh the view, and then fills
 * the lists once. Selection lives on each item's IsSelected flag. The "Select All"/"Unselect All"
 * and "Close All"/"Close Selected" texts are recomputed after every toggle and read back by
 * SelectAllCommand and CloseSelected, so these texts act as state as well as labels.
 */
using Acr.UserDialogs;
using CSharp.OperationResult;
using Newtonsoft.Json;
using Plugin.Fingerprint;
using RestSharp;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using VFXConnections;
using GarmeNix.Responses;
using GarmeNix.Views;
using GarmeNix.ViewsModels;
using Xamarin.Forms;
using Syncfusion.XForms.Buttons;

namespace GarmeNix.ViewModels
{
    public partial class TradeViewModel : BaseViewModel
    {
        string Result = "";
        String btw;
        String btx;
        string tradesearch;
        string orderSearch;
        string fixsearch;
        public string TemprefAskPrices { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; } = "0";
        public string TemprefBidPrices { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; } = "0";
        public string TicketIDs = "";
        public string SelectedOrderIDs = "";
        public string SelectedManagedIDs = "";

        private ObservableCollection<SfSegmentItem> _segmantItemsWithFixed;
        public ObservableCollection<SfSegmentItem> segmantItemsWithFixed { [MethodImpl(MethodImplOptions.NoInlining)] set => _segmantItemsWithFixed = value; }
        private ObservableCollection<SfSegmentItem> _segmantItems;
        public ObservableCollection<SfSegmentItem> segmantItems { [MethodImpl(MethodImplOptions.NoInlining)] set => _segmantItems = value; }

        /// <summary>
        /// Starts as "Select All" because nothing is selected yet. SelectAllCommand compares
        /// against this exact string, so any change of wording must be made in both places or the
        /// toggle stops working.
        /// </summary>
        private string _selectUnselectText = "Select All";
        public string SelectUnselectText
        { [MethodImpl(MethodImplOptions.NoInlining)] get => _selectUnselectText; [MethodImpl(MethodImplOptions.NoInlining)] set { _selectUnselectText = value; OnPropertyChanged(); } }
        private long _selectedIndex;
        public long selectedIndex
        { [MethodImpl(MethodImplOptions.NoInlining)] set => _selectedIndex = value; }
        private string _ordersSelectUnselectText;
        public string OrdersSelectUnselectText
        { [MethodImpl(MethodImplOptions.NoInlining)] set => _ordersSelectUnselectText = value; }
        /// <summary>
        /// Get-only, so the collection object is assigned only at construction; its contents change
        /// in place, which keeps the bindings on the one instance.
        /// </summary>
        public ObservableCollection<OpenPosition> Positions { [MethodImpl(MethodImplOptions.NoInlining)] get; } = new ObservableCollection<OpenPosition>();

        /// <summary>
        /// Starts as "Close All" to match an empty selection. CloseSelected also shows this text as
        /// the action sheet title, so the title always matches the button.
        /// </summary>
        private string _closeButtonText = "Close All";
        public string CloseButtonText
        { [MethodImpl(MethodImplOptions.NoInlining)] get => _closeButtonText; [MethodImpl(MethodImplOptions.NoInlining)] set { _closeButtonText = value; OnPropertyChanged(); } }
        public ObservableCollection<PendingOrder> PendingOrders { [MethodImpl(MethodImplOptions.NoInlining)] get; } = new ObservableCollection<PendingOrder>();
        public ObservableCollection<FixedOrder> FixedOrders { [MethodImpl(MethodImplOptions.NoInlining)] get; } = new ObservableCollection<FixedOrder>();

        public bool EnableCloseAll { [MethodImpl(MethodImplOptions.NoInlining)] get; } = true;
        public OperationResult.Result<long, string> Res1 { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }

        private bool _isOrderListEmpty = false;
        public bool IsOrderListEmpty
        { [MethodImpl(MethodImplOptions.NoInlining)] set => _isOrderListEmpty = value; }
        private bool _isFixingEnabled = false;
        public bool IsFixingEnabled
        { [MethodImpl(MethodImplOptions.NoInlining)] set => _isFixingEnabled = value; }
        private int _segmantItemsCount = 0;
        public int SegmantItemsCount
        { [MethodImpl(MethodImplOptions.NoInlining)] set => _segmantItemsCount = value; }
        /// <summary>
        /// Starts true. SelectItemAsync keeps it true while at least one position is unselected and
        /// sets it false once every position is selected.
        /// </summary>
        private bool _IsAllPosSelected = true;
        public bool IsAllPosSelected
        { [MethodImpl(MethodImplOptions.NoInlining)] set => _IsAllPosSelected = value; }

        /// <summary>
        /// Same rule as IsAllPosSelected, applied to PendingOrders by SelectOrderItemAsync.
        /// </summary>
        private bool _IsAllOrdersSelected = true;
        public bool IsAllOrdersSelected
        { [MethodImpl(MethodImplOptions.NoInlining)] set => _IsAllOrdersSelected = value; }

        private bool _isTradeListEmpty = false;
        public bool IsTradeListEmpty
        { [MethodImpl(MethodImplOptions.NoInlining)] set => _isTradeListEmpty = value; }

        private bool _busyIndicatorVisible = false;
        public bool BusyIndicatorVisible
        { [MethodImpl(MethodImplOptions.NoInlining)] set => _busyIndicatorVisible = value; }
        private bool _busyIndicatorOrdersVisible = false;
        public bool BusyIndicatorOrdersVisible
        { [MethodImpl(MethodImplOptions.NoInlining)] set => _busyIndicatorOrdersVisible = value; }
        #region Commands
        public Command TradeSearchCommand { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command ShowFixedDetailsCommand { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }

        public Command OrderSearchCommand { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command SelectAll { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command CloseSelectedCommand { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command ShowDetailsCommand { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command ShowOrderDetailsCommand { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command CancelSelectedCommand { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command DoublePositionCommand { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command InversePositionsCommand { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command FixedSearchCommand { [MethodImpl(MethodImplOptions.NoInlining)] private set; [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command SelectItemCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command SelectOrderItemCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public Command OrdersSelectAll { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        #endregion

        /// <summary>
        /// Commands are created before the message subscriptions and the first ShowPositions and
        /// ShowOrders calls, so a binding that reads them during the first refresh finds them set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TradeViewModel()
        {
            Title = "Trades";

            #region CommandInitialize

            TradeSearchCommand = new Command<string>(ExecuteTradeSearch);
            OrderSearchCommand = new Command<string>(ExecuteOrderSearch);
            FixedSearchCommand = new Command<string>(ExecuteFixedSearch);
            ShowDetailsCommand = new Command<OpenPosition>(GoToMarketCall);
            ShowFixedDetailsCommand = new Command<FixedOrder>(GoToFixed);
            ShowOrderDetailsCommand = new Command<string>(ExecuteOrderSearch);

            SelectAll = new Command(SelectAllCommand);
            CloseSelectedCommand = new Command(CloseSelected);
            CancelSelectedCommand = new Command(CancelSelected);
            DoublePositionCommand = new Command<OpenPosition>(DoublePosition);
            InversePositionsCommand = new Command<OpenPosition>(InversePosition);

            SelectItemCommand = new Command<OpenPosition>(SelectItemAsync);
            SelectOrderItemCommand = new Command<PendingOrder>(SelectOrderItemAsync);
            OrdersSelectAll = new Command(OrderSelectAllCommand);
            // Each subscription listens only for messages sent by a ClientSession under that exact
            // name. The sender argument is ignored, and the handler simply re-runs the matching
            // refresh.
            MessagingCenter.Subscribe<ClientSession>(this, "GetOpenPositions", s => ShowPositions());
            MessagingCenter.Subscribe<ClientSession>(this, "GetActiveOrders", s => ShowOrders());
            // Account history is not copied here. Raising PropertyChanged for History makes bound
            // views read the property again.
            MessagingCenter.Subscribe<ClientSession>(this, "GetAccountHistory", s => OnPropertyChanged(nameof(History)));
            // These first calls fill the lists before any ClientSession message has arrived, so
            // the screen is not empty while it waits for the first update.
            ShowPositions();
            ShowOrders();
            #endregion
        }

        /// <summary>
        /// Selects the trade item.
        /// </summary>
        /// <param name="OpenPosition">The open position.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectItemAsync(OpenPosition OpenPosition)
        {
            // The tap is toggled first, and all derived state is then computed from the whole
            // list. For example, with three positions and two already selected, tapping the third
            // selects all three: no position is unselected, so the text becomes "Unselect All",
            // IsAllPosSelected becomes false and the count of 3 gives "Close Selected".
            OpenPosition.IsSelected = !OpenPosition.IsSelected;
            SelectUnselectText = Positions.Any(i => !i.IsSelected) ? "Select All" : "Unselect All";
            IsAllPosSelected = Positions.Any(i => !i.IsSelected) ? true : false;
            // The count is taken after the toggle, so it includes the item just tapped.
            long count = Positions.Count(i => i.IsSelected == true);
            selectedIndex = count;
            // When nothing is selected the button falls back to "Close All", which CloseSelected
            // also uses as its sheet title.
            CloseButtonText = count == 0 ? "Close All" : "Close Selected";
        }

        /// <summary>
        /// Selects the order item.
        /// </summary>
        /// <param name="order">The order.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectOrderItemAsync(PendingOrder order)
        {
            // Orders only update the select-all text and flag. Unlike positions, no count or
            // close-button text is derived for them.
            order.IsSelected = !order.IsSelected;
            OrdersSelectUnselectText = PendingOrders.Any(i => !i.IsSelected) ? "Select All" : "Unselect All";
            IsAllOrdersSelected = PendingOrders.Any(i => !i.IsSelected) ? true : false;
        }

        /// <summary>
        /// Override of the base callback that restarts the timer on MainPage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnCallBack()
        {
            // With no trade view set, this throws NullReferenceException.
            MainPage.StartTimer();
        }


        #region Commands' Functionality
        /// <summary>
        /// Executes the trade search.
        /// </summary>
        /// <param name="query">The query.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExecuteTradeSearch(string query)
        {

        }
        /// <summary>
        /// Opens market call page
        /// </summary>
        /// <param name="pos"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GoToMarketCall(OpenPosition pos)
        {
            // Passing the position straight through works even for a cleared selection, because
            // OpenDetail returns early on null.
            OpenDetail(pos);
        }
        /// <summary>
        /// This will close trade by hedging 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void CloseAllByHedge(OpenPosition pos)
        {

        }
        /// <summary>
        /// This will inverse the selected Positions
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void InversePosition(OpenPosition pos)
        {

        }
        /// <summary>
        /// Doubles the position.
        /// </summary>
        /// <param name="pos"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void DoublePosition(OpenPosition pos)
        {

        }
        /// <summary>
        /// Selects the all command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SelectAllCommand()
        {
            // The text offers the action: "Select All" selects every position, "Unselect All"
            // clears them all.
            var select = SelectUnselectText == "Select All";
            foreach (var position in Positions)
                position.IsSelected = select;
            // Both texts are flipped together so they match what SelectItemAsync would compute
            // after every item was set the same way. With an empty Positions list the texts still
            // flip, although nothing is selected.
            SelectUnselectText = select ? "Unselect All" : "Select All";
            CloseButtonText = select ? "Close Selected" : "Close All";
        }
        /// <summary>
        /// Closes the selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void CloseSelected()
        {
            // The selected positions (every one while none is selected, as the button says) close
            // all, or only the profitable or the losing ones.
            switch (await Application.Current.MainPage.DisplayActionSheet(CloseButtonText, "Cancel", null, "All", "Profitable", "Losing"))
            {
                // Choosing "Cancel" or dismissing the sheet returns a value that matches no case,
                // so nothing closes. "All" passes a predicate that accepts every position, leaving
                // the choice of positions entirely to the selection.
                case "All": ClosePositions(p => true); break;
                // The profit filter is applied on top of the selection, never in place of it.
                case "Profitable": CloseProfitSelected(); break;
                case "Losing": CloseUnProfitSelected(); break;
            }
        }
        /// <summary>
        /// Closes the profit selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseProfitSelected()
        {
            // The test is strictly greater than zero, so a position at exactly 0 profit is closed
            // neither here nor by the losing filter, only by "All".
            ClosePositions(p => p.ProfitLoss > 0);
        }
        /// <summary>
        /// Closes the un profit selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseUnProfitSelected()
        {
            // Strictly below zero. For example, a position at -0.01 is closed here, while one at
            // 0.00 is skipped.
            ClosePositions(p => p.ProfitLoss < 0);
        }

        /// <summary>
        /// Closes the profitable positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseProfitablePositions()
        {

        }
        /// <summary>
        /// Closes the unprofitable positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseUnProfitablePositions()
        {

        }
        /// <summary>
        /// Execute Order search
        /// </summary>
        /// <param name="query"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteOrderSearch(string query)
        {

        }
        /// <summary>
        /// Execute Fixed search
        /// </summary>
        /// <param name="query"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteFixedSearch(string query)
        {

        }
        /// <summary>
        /// Orders the select all command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OrderSelectAllCommand()
        {

        }
        /// <summary>
        /// Cancels the selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelSelected()
        {
            // The Ids of the selected orders are joined with commas and no spaces. For example,
            // orders 12 and 15 selected give "12,15". The cancel request is sent first and the
            // order list is requested afterwards, so the fresh list can reflect the cancellation.
            App.TcpClient.CancelSelectedLimits(string.Join(",", Chosen(PendingOrders, o => o.IsSelected).Select(o => o.Id)));
            // The view lists are not edited here. Fresh order data comes back from the client
            // instead.
            App.TcpClient.GetOrders();
        }
        /// <summary>
        /// Goes to fixed.
        /// </summary>
        /// <param name="order">The order.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void GoToFixed(FixedOrder order)
        {

        }
        /// <summary>
        /// Searches the fixed orders.
        /// </summary>
        /// <param name="query"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FixedSearch(string query)
        {

        }
        /// <summary>
        /// Searches the trades.
        /// </summary>
        /// <param name="query"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TradeSearch(string query)
        {

        }
        /// <summary>
        /// Searches the orders.
        /// </summary>
        /// <param name="query"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OrderSearch(string query)
        {

        }
        /// <summary>
        /// Closes the position.
        /// </summary>
        /// <param name="position"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClosePosition(OpenPosition position)
        {

        }
        /// <summary>
        /// Opens the position details.
        /// </summary>
        /// <param name="position"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void OpenDetail(OpenPosition position)
        {
            // A cleared selection passes no position. Close by hedge is offered where its view
            // model finds the symbol can be hedged.
            if (position == null)
                return;
            // The hedge view model is built before the sheet is shown so its command can be asked
            // whether close by hedge applies. The same instance later becomes the hedge page's
            // BindingContext, so the check and the page share one state.
            var hedge = new CloseByHedgeViewModel(position);
            // The sheet offers two or three actions. "Close by hedge" is added only when
            // IncreaseAmountCommand can execute with a null parameter.
            var actions = hedge.IncreaseAmountCommand.CanExecute(null) ? new[] { "Partial close", "Manage", "Close by hedge" } : new[] { "Partial close", "Manage" };
            // The position's description is the sheet title. Cancel or dismissal matches no case
            // and the method simply ends.
            switch (await Application.Current.MainPage.DisplayActionSheet(position.PosDesc, "Cancel", null, actions))
            {
                case "Partial close":
                    // A new view model is created for every tap, so no values carry over from an
                    // earlier partial close.
                    var partialClose = new PartialCloseViewModel();
                    // FillData runs before the page is pushed, so the page binds to values that
                    // are already filled.
                    partialClose.FillData(position);
                    await App.NavigatePage.PushAsync(new PartialClosePage(position) { BindingContext = partialClose });
                    break;
                case "Manage":
                    // This view model gets the position both in its constructor and through
                    // FillData. Both happen before navigation, so the page opens with the data in
                    // place.
                    var manage = new ManageOrderViewModel(position);
                    manage.FillData(position);
                    await App.NavigatePage.PushAsync(new ManagePage(position) { BindingContext = manage });
                    break;
                case "Close by hedge":
                    // No new view model is created here. The instance already checked by
                    // CanExecute is passed in as the page's BindingContext.
                    await App.NavigatePage.PushAsync(new CloseByHedgePage(position) { BindingContext = hedge });
                    break;
            }
        }
        class HedgePosition
        {
            public string TicketID;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        async void MultiHedgeCall(OpenPosition position)
        {



        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        async void CloseMyFixedPosition(PendingOrder order)
        {




        }


        #endregion
    }
}
