/*
 * Backs a trades screen with three lists (open positions, pending orders and fixed orders), each
 * filled by mapping records held in Session.MapLatestData or returned by gateway data requests,
 * and each filtered by a free-text search across many fields. Commands wired in the constructor
 * send UI gestures to methods that show action sheets or confirmations and then call IENV's
 * CloseTrade, PostMarketOrder, CancelOrder or ModifyOrder through DependencyService; rows are
 * removed only when a call reports ActionCompleted. The select-all label text also acts as the
 * mode flag that later decides whether close or cancel works on the checked rows or on every row.
 * The "With New Price" actions for inverse and double read their price from TemprefAskPrices or
 * TemprefBidPrices, which must be set to numeric text first.
 */
using Acr.UserDialogs;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using VFXConnections.ResponseMessages;
using VFXMobile.Views;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using OperationResult;
using VFXMobile.Repositories;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// Every bindable property's setter goes through BaseViewModel's SetProperty with its own
    /// backing field, and each command property is assigned once, in the constructor.
    /// </summary>
    public class TradeViewModel1111 : BaseViewModel
    {
        private string Result;
        private string refAskPrices;
        private string refBidPrices;

        /// <summary>
        /// Read by the "With New Price" branches of InversePosition and DoublePosition. An empty
        /// string stops them with an alert; any other value is parsed with Convert.ToInt32 and sent
        /// as the order price.
        /// </summary>
        public string TemprefAskPrices { get; private set; }
        public string TemprefBidPrices { get; private set; }
        /// <summary>
        /// Also serves as the positions' selection mode. "Select All" means close acts on checked
        /// rows; "Unselect All" means every row was selected. LoadTrades sets it to "" when no
        /// positions load, and CloseSelected treats "" like "Unselect All" because it only tests
        /// for "Select All".
        /// </summary>
        public string SelectUnselectText { get => _selectUnselectText; set => SetProperty(ref _selectUnselectText, value); }
        public long selectedIndex { get => _selectedIndex; set => SetProperty(ref _selectedIndex, value); }
        /// <summary>
        /// Same dual role as SelectUnselectText, for PendingOrders, and read by CancelSelected.
        /// </summary>
        public string OrdersSelectUnselectText { get => _ordersSelectUnselectText; set => SetProperty(ref _ordersSelectUnselectText, value); }
        public ObservableCollection<OpenPosition> Positions { get; } = new ObservableCollection<OpenPosition>();
        /// <summary>
        /// LoadTrades sets it to "Close" and LoadOrders sets it to "Cancel"; it is cleared when
        /// LoadTrades finds no positions.
        /// </summary>
        public string CloseButtonText { get => _closeButtonText; set => SetProperty(ref _closeButtonText, value); }
        public ObservableCollection<PendingOrder> PendingOrders { get; } = new ObservableCollection<PendingOrder>();
        public ObservableCollection<FixedOrder> FixedOrders { get; } = new ObservableCollection<FixedOrder>();
        public bool EnableCloseAll { get; }
        public OperationResult.Result<long, string> Res1 { get; private set; }
        /// <summary>
        /// Shared by ExecuteOrderSearch, ExecuteFixedSearch and LoadOrders, so whichever of them
        /// ran last decides the value.
        /// </summary>
        public bool IsOrderListEmpty { get => _isOrderListEmpty; set => SetProperty(ref _isOrderListEmpty, value); }
        public bool IsFixingEnabled { get => _isFixingEnabled; set => SetProperty(ref _isFixingEnabled, value); }
        /// <summary>
        /// Set by OnCallBack to a number from 2 to 4, depending on two stored preferences.
        /// </summary>
        public int SegmantItemsCount { get => _segmantItemsCount; set => SetProperty(ref _segmantItemsCount, value); }

        public bool IsAllPosSelected { get => _IsAllPosSelected; set => SetProperty(ref _IsAllPosSelected, value); }
        public bool IsAllOrdersSelected { get => _IsAllOrdersSelected; set => SetProperty(ref _IsAllOrdersSelected, value); }
        public bool IsTradeListEmpty { get => _isTradeListEmpty; set => SetProperty(ref _isTradeListEmpty, value); }

        public ICommand TradeSearchCommand { get; private set; }
        public ICommand ShowFixedDetailsCommand { get; private set; }
        public ICommand OrderSearchCommand { get; private set; }
        public ICommand SelectAll { get; private set; }
        public ICommand CloseSelectedCommand { get; private set; }
        public ICommand ShowDetailsCommand { get; private set; }
        public ICommand ShowOrderDetailsCommand { get; private set; }
        public ICommand CancelSelectedCommand { get; private set; }
        public ICommand DoublePositionCommand { get; private set; }
        public ICommand InversePositionsCommand { get; private set; }
        public ICommand FixedSearchCommand { get; private set; }
        /// <summary>
        /// Get-only. Like the other commands, it is bound once in the constructor and cannot be
        /// replaced afterwards.
        /// </summary>
        public ICommand SelectItemCommand { get; }
        public ICommand OrdersSelectAll { get; }
        /// <summary>
        /// The last search text for each list. A null query is stored as "" so the filters can call
        /// ToLower on it.
        /// </summary>
        private string tradesearch;
        private string orderSearch;
        private string fixsearch;
        /// <summary>
        /// Starts in "Select All" mode, so closing acts only on checked rows until the label is
        /// toggled.
        /// </summary>
        string _selectUnselectText = "Select All";
        long _selectedIndex;
        string _ordersSelectUnselectText = "Select All";
        string _closeButtonText;
        bool _isOrderListEmpty;
        bool _isFixingEnabled;
        int _segmantItemsCount;
        bool _IsAllPosSelected;
        bool _IsAllOrdersSelected;
        bool _isTradeListEmpty;

        /// <summary>
        /// The string fields start as "" rather than null, because the price checks and the filters
        /// compare against or call methods on them. The parameterised commands cast their argument,
        /// so a bound parameter of another type throws InvalidCastException when the command runs.
        /// </summary>
        public TradeViewModel1111()
        {
            // Each new instance replaces whatever App.Mainvm held before.
            App.Mainvm = this;
            tradesearch = "";
            orderSearch = "";
            fixsearch = "";
            Result = "";
            refAskPrices = "";
            TemprefAskPrices = "";
            refBidPrices = "";
            TemprefBidPrices = "";

            // Command<string> passes the search text straight through; each search method maps
            // null to "".
            TradeSearchCommand = new Command<string>(ExecuteTradeSearch);
            OrderSearchCommand = new Command<string>(ExecuteOrderSearch);
            FixedSearchCommand = new Command<string>(ExecuteFixedSearch);

            SelectAll = new Command(() => SelectAllCommand());
            ShowDetailsCommand = new Command(p => ShowDetails((OpenPosition)p));
            CloseSelectedCommand = new Command(() => CloseSelected());
            ShowFixedDetailsCommand = new Command((p) => ShowFixedDetails((FixedOrder)p));
            ShowOrderDetailsCommand = new Command(p => ShowOrderOptions((PendingOrder)p));
            OrdersSelectAll = new Command(() => OrderSelectAllCommand());
            CancelSelectedCommand = new Command(() => CancelSelected());
            DoublePositionCommand = new Command(p => DoublePosition((OpenPosition)p));
            InversePositionsCommand = new Command(p => InversePosition((OpenPosition)p));
            SelectItemCommand = new Command(p => SelectItemAsync((OpenPosition)p));
        }

        /// <summary>
        /// Flips the row's IsSelected flag. CloseSelected reads this flag when the mode is "Select
        /// All". A null argument throws NullReferenceException.
        /// </summary>
        public void SelectItemAsync(OpenPosition OpenPosition)
        {
            ((OpenPosition)OpenPosition).IsSelected = !((OpenPosition)OpenPosition).IsSelected;
        }

        /// <summary>
        /// Overrides the BaseViewModel hook to recount the segments and then call RefreshView.
        /// </summary>
        public override void OnCallBack()
        {
            // Base count of two, plus one for each of the "Show IBS" and "Show Algorithms"
            // preferences that is true (both default to false). With only "Show Algorithms" on,
            // the count is 3.
            SegmantItemsCount = 2;
            SegmantItemsCount = Preferences.Get("Show IBS", false) ? SegmantItemsCount + 1 : SegmantItemsCount;
            SegmantItemsCount = Preferences.Get("Show Algorithms", false) ? SegmantItemsCount + 1 : SegmantItemsCount;
            RefreshView();
        }

        /// <summary>
        /// Replaces Positions with the VTrades records whose fields, turned to lower-case strings,
        /// contain the lower-cased query. An empty query matches every record, since every string
        /// contains "". For example, "buy" matches a TradeType of "Buy".
        /// </summary>
        private void ExecuteTradeSearch(string query)
        {
            if (query == null)
            {
                this.tradesearch = "";
            }
            else
            {
                this.tradesearch = query;
            }
            // The LINQ query is deferred, so Count() below and the foreach each run the filter
            // over VTrades again.
            var tradeList = Session.MapLatestData.VTrades.Where(p =>
                (p.ProfitAmount).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.SymbolCommissions).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.FilledLots).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.SymbolCtrl.MWSymbol.sersym).ToLower().Contains(tradesearch.ToLower()) ||
                (p.EntryPrice).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.InitialStopLoss).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.StopLoss).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.SymbolCommissions).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.TakeProfit).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.TradeType).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.ExitPrice).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.ExpirationType).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.OrderType).ToString().ToLower().Contains(tradesearch.ToLower()) ||
                (p.TicketId).ToLower().Contains(tradesearch.ToLower()));
            // When nothing matches, only IsTradeListEmpty is set; Positions keeps its previous
            // rows because the method returns before Clear.
            if (tradeList.Count() <= 0)
            {
                IsTradeListEmpty = true;
                return;
            }
            IsTradeListEmpty = false;
            Positions.Clear();
            foreach (var item in tradeList)
            {
                Positions.Add(ToOpenPosition(item));
            }
        }

        /// <summary>
        /// Passes the position's symbol text to the platform ICallPhone service resolved through
        /// DependencyService.
        /// </summary>
        private void GoToMarketCall(OpenPosition pos)
        {
            DependencyService.Get<ICallPhone>().Call(pos.SymbolCtrl.MWSymbol.sersym);
        }

        /// <summary>
        /// Collects the opposite-side positions on the same symbol, in Positions order, and passes
        /// their tickets to closeBuyPos or closeSellPos. Positions with fewer integer lots are
        /// collected and the walk goes on; the first one with equal or more lots is collected and
        /// the walk stops. For a Sell of 5 lots against Buys of 2, 3 and 7, all three tickets are
        /// collected. Against Buys of 6 and 1, only the first is collected.
        /// </summary>
        private void CloseAllByHedge(OpenPosition pos)
        {
            // Threshold is the position's integer lots, the unit each candidate's lots are in.
            int PendingLots = Convert.ToInt32(pos.Lots);
            // Same threshold on the Ask side, compared against Sell positions further down.
            int posLots = Convert.ToInt32(pos.Lots);

            // Both lists match on exact symbol and exact TradeType strings, so only rows with
            // "Buy" or "Sell" take part.
            var PendingPos = Positions.Where(x => x.SymbolCtrl.MWSymbol.sersym == pos.SymbolCtrl.MWSymbol.sersym && x.TradeType == "Buy").ToList();
            var posPos = Positions.Where(x => x.SymbolCtrl.MWSymbol.sersym == pos.SymbolCtrl.MWSymbol.sersym && x.TradeType == "Sell").ToList();

            // Only "Sell" takes this branch; any other TradeType is hedged against the Sell list.
            if (pos.TradeType == "Sell")
            {
                List<HedgePosition> Tickets = new List<HedgePosition>();
                foreach (var p in PendingPos)
                {
                    HedgePosition H = new HedgePosition();
                    // All three branches record the ticket. They differ only in whether the walk
                    // stops.
                    if ((int)(Convert.ToInt32(p.Lots)) == PendingLots)
                    {
                        H.TicketID = p.TicketId;
                        Tickets.Add(H);
                        break;
                    }
                    else if ((int)(Convert.ToInt32(p.Lots)) > PendingLots)
                    {
                        H.TicketID = p.TicketId;
                        Tickets.Add(H);
                        break;
                    }
                    else if ((int)(Convert.ToInt32(p.Lots)) < PendingLots)
                    {
                        H.TicketID = p.TicketId;
                        Tickets.Add(H);
                    }
                }
                foreach (var item in Tickets)
                {
                    closeBuyPos(item.TicketID);
                }
            }
            else
            {
                List<HedgePosition> Tickets = new List<HedgePosition>();
                foreach (var p in posPos)
                {
                    HedgePosition H = new HedgePosition();
                    if (Convert.ToInt32(p.Lots) == posLots)
                    {
                        H.TicketID = p.TicketId;
                        Tickets.Add(H);
                        break;
                    }
                    else if (Convert.ToInt32(p.Lots) > posLots)
                    {
                        H.TicketID = p.TicketId;
                        Tickets.Add(H);
                        break;
                    }
                    else if (Convert.ToInt32(p.Lots) < posLots)
                    {
                        H.TicketID = p.TicketId;
                        Tickets.Add(H);
                    }
                }
                foreach (var item in Tickets)
                {
                    closeSellPos(item.TicketID);
                }
            }
        }
        /// <summary>
        /// One-field holder for the tickets gathered by CloseAllByHedge.
        /// </summary>
        private class HedgePosition
        {
            public string TicketID;
        }

        /// <summary>
        /// Reverses a position by closing it with CloseTrade and then posting an opposite-side
        /// market order for its FilledLots. The two awaited calls are sent in that order, and the
        /// second is sent whatever the first returned. The row leaves Positions only when both
        /// report ActionCompleted; otherwise the close's message is shown. A Sell closes at
        /// AskPrice and buys at BidPrice or TemprefBidPrices. A Buy closes at BidPrice and sells at
        /// AskPrice or TemprefAskPrices.
        /// </summary>
        private async void InversePosition(OpenPosition pos)
        {
            try
            {
                var Titles = new[] { "Inverse", "Inverse With New Price" };

                // The cancel label here and the comparison below use the same string. Changing one
                // without the other would let a cancel fall through to the order branches.
                var picked = await UserDialogs.Instance.ActionSheetAsync("Inverse Options", "Cancle", null, null, Titles);
                if (picked != "Cancle")
                {
                    var cancelPosition = pos;
                    if (cancelPosition.TradeType == "Sell")
                    {
                        if (picked == "Inverse")
                        {
                            var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, cancelPosition.TicketId, AskPrice, GenerateReqID(), Session.MapLatestData.VertexConnection);
                            var res1 = await DependencyService.Get<IENV>().PostMarketOrder(Session.MapLatestData.VertexConnection.GatewayIP, cancelPosition.SymbolCtrl.MWSymbol.sersym, "Buy", cancelPosition.FilledLots, BidPrice, GenerateReqID(), Session.MapLatestData.VertexConnection);

                            if (res.ActionCompleted && res1.ActionCompleted)
                            {
                                await App.Current.MainPage.DisplayAlert("Alert", "Inverse succussfully placed", "Ok");
                                // The row is looked up again by TicketId. First throws
                                // InvalidOperationException if no row has that ticket any more,
                                // for example after a refresh during the awaits; the catch below
                                // then tracks it.
                                var _pos = Positions.First(p => p.TicketId == pos.TicketId);
                                Positions.Remove(_pos);
                            }
                            else
                            {
                                await App.Current.MainPage.DisplayAlert("Error", res.Message, "Ok");
                            }
                        }
                        else
                        {
                            // Checked before any call is sent, so nothing is closed when no new
                            // price is set.
                            if (TemprefBidPrices == "")
                            {
                                await App.Current.MainPage.DisplayAlert("Alert", "PLease set new price", "Ok");
                                return;
                            }
                            var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, cancelPosition.TicketId, AskPrice, GenerateReqID(), Session.MapLatestData.VertexConnection);
                            // Convert.ToInt32 throws FormatException on non-numeric text, and that
                            // exception goes to the catch at the end.
                            var res1 = await DependencyService.Get<IENV>().PostMarketOrder(Session.MapLatestData.VertexConnection.GatewayIP, cancelPosition.SymbolCtrl.MWSymbol.sersym, "Buy", cancelPosition.FilledLots, Convert.ToInt32(TemprefBidPrices), GenerateReqID(), Session.MapLatestData.VertexConnection);
                            if (res.ActionCompleted && res1.ActionCompleted)
                            {
                                await App.Current.MainPage.DisplayAlert("Alert", "Inverse succussfully placed", "Ok");
                                var _pos = Positions.First(p => p.TicketId == pos.TicketId);
                                Positions.Remove(_pos);
                            }
                            else
                            {
                                await App.Current.MainPage.DisplayAlert("Error", res.Message, "Ok");
                            }
                        }
                    }
                    else
                    {
                        // Any TradeType other than "Sell" is inverted as a Buy.
                        if (picked == "Inverse")
                        {
                            var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, cancelPosition.TicketId, BidPrice, GenerateReqID(), Session.MapLatestData.VertexConnection);
                            var res1 = await DependencyService.Get<IENV>().PostMarketOrder(Session.MapLatestData.VertexConnection.GatewayIP, cancelPosition.SymbolCtrl.MWSymbol.sersym, "Sell", cancelPosition.FilledLots, AskPrice, GenerateReqID(), Session.MapLatestData.VertexConnection);

                            if (res.ActionCompleted && res1.ActionCompleted)
                            {
                                await App.Current.MainPage.DisplayAlert("Alert", "Inverse succussfully placed", "Ok");
                                var _pos = Positions.First(p => p.TicketId == pos.TicketId);
                                Positions.Remove(_pos);
                            }
                            else
                            {
                                await App.Current.MainPage.DisplayAlert("Error", res.Message, "Ok");
                            }
                        }
                        else
                        {
                            // Checked before either call is sent, as on the Sell side.
                            if (TemprefAskPrices == "")
                            {
                                await App.Current.MainPage.DisplayAlert("Alert", "PLease set new price", "Ok");
                                return;
                            }
                            var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, cancelPosition.TicketId, BidPrice, GenerateReqID(), Session.MapLatestData.VertexConnection);
                            var res1 = await DependencyService.Get<IENV>().PostMarketOrder(Session.MapLatestData.VertexConnection.GatewayIP, cancelPosition.SymbolCtrl.MWSymbol.sersym, "Sell", cancelPosition.FilledLots, Convert.ToInt32(TemprefAskPrices), GenerateReqID(), Session.MapLatestData.VertexConnection);
                            if (res.ActionCompleted && res1.ActionCompleted)
                            {
                                await App.Current.MainPage.DisplayAlert("Alert", "Inverse succussfully placed", "Ok");
                                var _pos = Positions.First(p => p.TicketId == pos.TicketId);
                                Positions.Remove(_pos);
                            }
                            else
                            {
                                await App.Current.MainPage.DisplayAlert("Error", res.Message, "Ok");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Track();
            }
        }

        /// <summary>
        /// Posts one more market order on the same side and symbol for the position's FilledLots,
        /// at the side's live price or at the stored new price, and then reports the result.
        /// Positions is not changed. A TradeType other than "Sell" or "Buy" does nothing after the
        /// sheet. Exceptions are not caught here.
        /// </summary>
        private async void DoublePosition(OpenPosition pos)
        {
            var Titles = new[] { "Double Position", "Double With New Price" };

            var picked = await UserDialogs.Instance.ActionSheetAsync("Double Options", "Cancle", null, null, Titles);
            if (picked != "Cancle")
            {
                var DoublePosition = pos;
                // A Sell is doubled at AskPrice, or at TemprefAskPrices for the new-price option.
                if (DoublePosition.TradeType == "Sell")
                {
                    if (picked == "Double Position")
                    {
                        var Res = await DependencyService.Get<IENV>().PostMarketOrder(Session.MapLatestData.VertexConnection.GatewayIP, DoublePosition.SymbolCtrl.MWSymbol.sersym, "Sell", DoublePosition.FilledLots, AskPrice, GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (Res.ActionCompleted == true)
                        {
                            await App.Current.MainPage.DisplayAlert("Success", "Double Position succussfully placed", "Ok");
                        }
                        else
                        {
                            await App.Current.MainPage.DisplayAlert("Error", Res.Message, "Ok");
                        }
                    }
                    else
                    {
                        // An empty stored price stops the action before any order is sent.
                        if (TemprefAskPrices == "")
                        {
                            await App.Current.MainPage.DisplayAlert("Alert", "PLease set new price", "Ok");
                            return;
                        }
                        var Res = await DependencyService.Get<IENV>().PostMarketOrder(Session.MapLatestData.VertexConnection.GatewayIP, DoublePosition.SymbolCtrl.MWSymbol.sersym, "Sell", DoublePosition.FilledLots, Convert.ToInt32(TemprefAskPrices), GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (Res.ActionCompleted == true)
                        {
                            await App.Current.MainPage.DisplayAlert("Alert", "Double Position succussfully placed", "Ok");
                        }
                        else
                        {
                            await App.Current.MainPage.DisplayAlert("Error", Res.Message, "Ok");
                        }
                    }
                }
                else if (DoublePosition.TradeType == "Buy")
                {
                    if (picked == "Double Position")
                    {
                        var Res = await DependencyService.Get<IENV>().PostMarketOrder(Session.MapLatestData.VertexConnection.GatewayIP, DoublePosition.SymbolCtrl.MWSymbol.sersym, "Buy", DoublePosition.FilledLots, BidPrice, GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (Res.ActionCompleted == true)
                        {
                            await App.Current.MainPage.DisplayAlert("Success", "Double Position succussfully placed", "Ok");
                        }
                        else
                        {
                            await App.Current.MainPage.DisplayAlert("Error", Res.Message, "Ok");
                        }
                    }
                    else
                    {
                        if (TemprefBidPrices == "")
                        {
                            await App.Current.MainPage.DisplayAlert("Alert", "PLease set new price", "Ok");
                            return;
                        }
                        var Res = await DependencyService.Get<IENV>().PostMarketOrder(Session.MapLatestData.VertexConnection.GatewayIP, DoublePosition.SymbolCtrl.MWSymbol.sersym, "Buy", DoublePosition.FilledLots, Convert.ToInt32(TemprefBidPrices), GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (Res.ActionCompleted == true)
                        {
                            await App.Current.MainPage.DisplayAlert("Alert", "Double Position succussfully placed", "Ok");
                        }
                        else
                        {
                            await App.Current.MainPage.DisplayAlert("Error", Res.Message, "Ok");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles between checking and unchecking every position. If the label is "Select All",
        /// every row is checked and the label becomes "Unselect All". If it is "Unselect All" or
        /// "", every row is unchecked and the label becomes "Select All".
        /// </summary>
        private void SelectAllCommand()
        {
            // Must read the label before the next line flips it, or the flag would take the
            // opposite value.
            IsAllPosSelected = SelectUnselectText == "Select All" ? true : false;
            SelectUnselectText = SelectUnselectText == "Select All" ? "Unselect All" : "Select All";
            foreach (var pos in Positions)
            {
                pos.IsSelected = IsAllPosSelected;
            }
        }

        /// <summary>
        /// Confirms, then closes positions one at a time, awaiting each CloseTrade and showing one
        /// alert per row. In "Select All" mode only checked rows are closed; in any other mode
        /// every row is closed. Sells close at AskPrice and all other rows at BidPrice. Rows that
        /// fail stay in the list.
        /// </summary>
        private async void CloseSelected()
        {
            // The confirmation wording follows the same mode test as the branch below.
            var onMassege = SelectUnselectText == "Select All" ? "Close Selected Trades?" : "Close All Trades?";
            var res = await App.Current.MainPage.DisplayAlert("", onMassege, "Yes", "Cancel");
            if (res == false)
            {
                return;
            }

            if (SelectUnselectText == "Select All")
            {
                // ToList takes a snapshot, because removing from the ObservableCollection while
                // enumerating it directly would throw InvalidOperationException.
                foreach (var item in Positions.Where(p => p.IsSelected == true).ToList())
                {
                    var res1 = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, (item.TradeType == "Sell" ? AskPrice : BidPrice), GenerateReqID(), Session.MapLatestData.VertexConnection);
                    if (res1.ActionCompleted)
                    {

                        Positions.Remove(item);
                        await App.Current.MainPage.DisplayAlert("", "Position closed successfully", "Ok");
                    }
                    else
                    {
                        await App.Current.MainPage.DisplayAlert("Error", res1.Message, "Ok");
                    }
                }
            }
            else
            {
                // A snapshot of every row, so Remove inside the loop is allowed.
                foreach (var item in Positions.ToList())
                {
                    var res1 = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, (item.TradeType == "Sell" ? AskPrice : BidPrice), GenerateReqID(), Session.MapLatestData.VertexConnection);
                    if (res1.ActionCompleted)
                    {
                        Positions.Remove(item);
                        await App.Current.MainPage.DisplayAlert("Success", "Position closed successfully", "Ok");
                    }
                    else
                    {
                        await App.Current.MainPage.DisplayAlert("Error", res1.Message, "Ok");
                    }
                }
            }
        }

        /// <summary>
        /// Among checked rows, closes a Buy when AskPrice minus its integer EntryPrice is above
        /// zero, and any other row when that difference is below zero. Each close uses the row's
        /// CalcPrice converted to UInt64. A Buy entered at "100" with AskPrice 105 gives 5 and is
        /// closed; a Sell at "100" with AskPrice 95 gives -5 and is closed.
        /// </summary>
        private async void CloseProfitSelected()
        {
            foreach (var item in Positions.Where(p => p.IsSelected == true).ToList())
            {
                if (item.TradeType == "Buy")
                {
                    var value = (AskPrice - Convert.ToInt32(item.EntryPrice));
                    if (value > 0)
                    {
                        // The close is awaited, and the row is removed only when it succeeds.
                        var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, Convert.ToUInt64(item.CalcPrice), GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (res.ActionCompleted)
                        {
                            Positions.Remove(item);
                        }
                    }
                }
                else
                {
                    // Non-Buy rows use the same AskPrice difference as Buys, with the opposite
                    // sign test.
                    var value = (AskPrice - Convert.ToInt32(item.EntryPrice));
                    if (value < 0)
                    {
                        var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, Convert.ToUInt64(item.CalcPrice), GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (res.ActionCompleted)
                        {
                            Positions.Remove(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Among checked rows, closes a Buy when AskPrice minus its entry is below zero, and any
        /// other row when it is above zero. A difference of exactly zero closes nothing. A Buy at
        /// "100" with AskPrice 98 gives -2 and is closed.
        /// </summary>
        private async void CloseUnProfitSelected()
        {
            foreach (var item in Positions.Where(p => p.IsSelected == true).ToList())
            {
                if (item.TradeType == "Buy")
                {
                    var value = (AskPrice - Convert.ToInt32(item.EntryPrice));
                    if (value < 0)
                    {
                        var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, Convert.ToUInt64(item.CalcPrice), GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (res.ActionCompleted)
                        {
                            Positions.Remove(item);
                        }
                    }
                }
                else
                {
                    var value = (AskPrice - Convert.ToInt32(item.EntryPrice));
                    if (value > 0)
                    {
                        var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, Convert.ToUInt64(item.CalcPrice), GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (res.ActionCompleted)
                        {
                            Positions.Remove(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Goes over every row, not only checked ones. A Buy counts as profitable when AskPrice is
        /// above its entry; any other row when its entry is above BidPrice. Only profitable rows
        /// are closed at CalcPrice, and each one is removed when its close succeeds.
        /// </summary>
        private async void CloseProfitablePositions()
        {
            foreach (var item in Positions.ToList())
            {
                if (item.TradeType == "Buy")
                {
                    // Commas are stripped before parsing, because Convert.ToInt32 rejects
                    // thousands separators. So "1,250" is read as 1250.
                    var value = (AskPrice - Convert.ToInt32(item.EntryPrice.Replace(",", "")));
                    if (value > 0)
                    {
                        var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, Convert.ToUInt64(item.CalcPrice), GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (res.ActionCompleted)
                        {
                            Positions.Remove(item);
                        }
                    }
                }
                else
                {
                    // A Sell entered at "1,250" with BidPrice 1240 gives 10 and is closed.
                    var value = (Convert.ToInt32(item.EntryPrice.Replace(",", "")) - BidPrice);
                    if (value > 0)
                    {
                        var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, Convert.ToUInt64(item.CalcPrice), GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (res.ActionCompleted)
                        {
                            Positions.Remove(item);
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Goes over every row. A Buy is closed when AskPrice is below its entry, and any other row
        /// when AskPrice is above its entry. Equal prices are skipped. Each close uses CalcPrice as
        /// the price.
        /// </summary>
        private async void CloseUnProfitablePositions()
        {
            foreach (var item in Positions.ToList())
            {
                if (item.TradeType == "Buy")
                {
                    var value = (AskPrice - Convert.ToInt32(item.EntryPrice));
                    if (value < 0)
                    {
                        var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, Convert.ToUInt64(item.CalcPrice), GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (res.ActionCompleted)
                        {
                            Positions.Remove(item);
                        }
                    }
                }
                else
                {
                    var value = (AskPrice - Convert.ToInt32(item.EntryPrice));
                    if (value > 0)
                    {
                        var res = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, Convert.ToUInt64(item.CalcPrice), GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (res.ActionCompleted)
                        {
                            Positions.Remove(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same filter as ExecuteTradeSearch, applied to Session.MapLatestData.VOrders, with
        /// matches mapped through ToPendingOrder into PendingOrders.
        /// </summary>
        private void ExecuteOrderSearch(string query)
        {
            if (query == null)
            {
                this.orderSearch = "";
            }
            else
            {
                this.orderSearch = query;
            }
            // Deferred query, evaluated once by Count() and again by the foreach.
            var orderList = Session.MapLatestData.VOrders.Where(p =>
                (p.ProfitAmount).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.SymbolCommissions).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.SymbolCtrl.MWSymbol.sersym).ToLower().Contains(orderSearch.ToLower()) ||
                (p.FilledLots).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.EntryPrice).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.InitialStopLoss).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.StopLoss).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.SymbolCommissions).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.TakeProfit).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.TradeType).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.ExitPrice).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.ExpirationType).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.OrderType).ToString().ToLower().Contains(orderSearch.ToLower()) ||
                (p.TicketId).ToLower().Contains(orderSearch.ToLower()));
            // With no matches, PendingOrders keeps its old rows and only the empty flag changes.
            if (orderList.Count() <= 0)
            {
                IsOrderListEmpty = true;
                return;
            }
            IsOrderListEmpty = false;
            PendingOrders.Clear();
            foreach (var item in orderList)
            {
                PendingOrders.Add(ToPendingOrder(item));
            }
        }

        /// <summary>
        /// Filters Session.MapLatestData.FixedOrders, the list LoadFixedOrders refills, into
        /// FixedOrders. It sets the same IsOrderListEmpty flag as the order search.
        /// </summary>
        private void ExecuteFixedSearch(string query)
        {
            if (query == null)
            {
                this.fixsearch = "";
            }
            else
            {
                this.fixsearch = query;
            }
            var fixList = Session.MapLatestData.FixedOrders.Where(p =>
                (p.ProfitAmount).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.SymbolCommissions).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.SymbolCtrl.MWSymbol.sersym).ToLower().Contains(fixsearch.ToLower()) ||
                (p.FilledLots).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.EntryPrice).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.InitialStopLoss).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.StopLoss).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.SymbolCommissions).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.TakeProfit).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.TradeType).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.ExitPrice).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.ExpirationType).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.OrderType).ToString().ToLower().Contains(fixsearch.ToLower()) ||
                (p.TicketId).ToLower().Contains(fixsearch.ToLower()));
            if (fixList.Count() <= 0)
            {
                IsOrderListEmpty = true;
                return;
            }
            IsOrderListEmpty = false;
            // If ToFixedOrder throws part way through, FixedOrders keeps the rows added before the
            // failure and the exception is tracked.
            try
            {
                FixedOrders.Clear();
                foreach (var item in fixList)
                {
                    FixedOrders.Add(ToFixedOrder(item));
                }
            }
            catch (Exception ex)
            {
                ex.Track();
            }
        }

        /// <summary>
        /// Same toggle as SelectAllCommand, applied to PendingOrders and OrdersSelectUnselectText.
        /// </summary>
        private void OrderSelectAllCommand()
        {
            IsAllOrdersSelected = OrdersSelectUnselectText == "Select All" ? true : false;
            OrdersSelectUnselectText = OrdersSelectUnselectText == "Select All" ? "Unselect All" : "Select All";
            foreach (var item in PendingOrders)
            {
                item.IsSelected = IsAllOrdersSelected;
            }
        }

        /// <summary>
        /// Confirms, then cancels orders one at a time with CancelOrder, which also takes the
        /// order's symbol. The mode rule is the same as in CloseSelected: "Select All" cancels
        /// checked orders, and any other label cancels all of them. Successful orders are removed,
        /// and each result gets its own alert.
        /// </summary>
        private async void CancelSelected()
        {
            var onMassege = OrdersSelectUnselectText == "Select All" ? "Confirm to cancel selected orders?" : "Confirm to cancel all orders?";
            var res = await App.Current.MainPage.DisplayAlert("", onMassege, "Yes", "Cancel");
            if (res == false)
            {
                return;
            }
            if (OrdersSelectUnselectText == "Select All")
            {
                // Snapshot so removal during the loop is allowed.
                foreach (var item in PendingOrders.Where(p => p.IsSelected == true).ToList())
                {
                    var res1 = await DependencyService.Get<IENV>().CancelOrder(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, item.SymbolCtrl.MWSymbol.sersym, GenerateReqID(), Session.MapLatestData.VertexConnection);
                    if (res1.ActionCompleted)
                    {
                        PendingOrders.Remove(item);
                        await App.Current.MainPage.DisplayAlert("", "Order cancelled successfully", "Ok");
                    }
                    else
                    {
                        await App.Current.MainPage.DisplayAlert("Error", res1.Message, "Ok");
                    }
                }
            }
            else
            {
                foreach (var item in PendingOrders.ToList())
                {
                    var res1 = await DependencyService.Get<IENV>().CancelOrder(Session.MapLatestData.VertexConnection.GatewayIP, item.TicketId, item.SymbolCtrl.MWSymbol.sersym, GenerateReqID(), Session.MapLatestData.VertexConnection);
                    if (res1.ActionCompleted)
                    {
                        PendingOrders.Remove(item);
                        await App.Current.MainPage.DisplayAlert("", "Order cancelled successfully", "Ok");
                    }
                    else
                    {
                        await App.Current.MainPage.DisplayAlert("Error", res1.Message, "Ok");
                    }
                }
            }
        }

        /// <summary>
        /// Opens FixedTradeDetails modally, with a view model built from the order and this
        /// instance.
        /// </summary>
        async void ShowFixedDetails(FixedOrder order)
        {
            FixedTradeDetails fixedTradeDetails = new FixedTradeDetails();
            fixedTradeDetails.BindingContext = new FixedTradeDetailsViewModel(order, this);
            await App.Current.MainPage.Navigation.PushModalAsync(fixedTradeDetails);
        }

        /// <summary>
        /// Clears Positions, requests "TradingData" for the selected account over the selected
        /// environment's DataConn, and inserts each record whose PaidIn is not "BONUS" at index 0.
        /// A response of A, B, C therefore shows as C, B, A. The query argument is not used.
        /// </summary>
        async void LoadTrades(string query)
        {
            try
            {
                ActivityIndicator = true;
                Positions.Clear();
                var traDataReq = new DataRequest(this.Session.MapLatestData.SelectedMWAccountName, "TradingData");
                    // If no environment has the name App.SELECTEDENV, the next line throws on a
                    // null reference and the catch tracks it.
                    var _moneyString = Session.MapLatestData.Environments.Find(p => p.Name == App.SELECTEDENV);
                    // The flag is set on the environment's connection object itself, so it stays
                    // set for later requests that use the same DataConn.
                    _moneyString.DataConn.UseSSL = true;
                    // The request is awaited, so its result is ready when it is read.
                    var res =  DependencyService.Get<IENV>().GetMarketWatchData(_moneyString.DataConn, traDataReq);
                    await res;
                    if (res.IsCompleted)
                    {
                        var temp = Newtonsoft.Json.JsonConvert.DeserializeObject<TradingDataMessage>(res.Result);
                        if (temp.TradingData != null)
                        {
                            foreach (var _pos in temp.TradingData.Where(t => t.PaidIn != "BONUS"))
                            {
                                // A record that fails to map is tracked and skipped, and the rest
                                // still load.
                                try
                                {
                                    if (_pos.PaidIn != "BONUS")
                                    {
                                        Positions.Insert(0, ToOpenPosition(_pos));
                                    }
                                }
                                catch (Exception exMap) { exMap.Track(); }
                            }

                        }
                        else if (temp.Status != "OK")
                        {
                        // The same request is repeated once when the first reply has no
                        // TradingData and a Status other than "OK". The second reply's Status is
                        // not checked, and there is no further retry.
                        _moneyString.DataConn.UseSSL = true;
                        var res1 =  DependencyService.Get<IENV>().GetMarketWatchData(_moneyString.DataConn, traDataReq);
                        await res1;
                        if (res1.IsCompleted)
                        {
                            var temp1 = Newtonsoft.Json.JsonConvert.DeserializeObject<TradingDataMessage>(res1.Result);
                            if (temp1.TradingData != null)
                            {
                                foreach (var _pos in temp1.TradingData.Where(t => t.PaidIn != "BONUS"))
                                {
                                    try
                                    {
                                        if (_pos.PaidIn != "BONUS")
                                        {
                                            Positions.Insert(0, ToOpenPosition(_pos));
                                        }
                                    }
                                    catch (Exception exMap) { exMap.Track(); }
                                }

                            }
                        }
                    }
                    }
                    // The labels are set from whatever Positions holds after the requests.
                    ActivityIndicator = false;
                this.CloseButtonText = "Close";
                // With no positions, the close and select labels are cleared. An empty
                // SelectUnselectText then puts CloseSelected in all-rows mode.
                if (Positions.Count <= 0)
                {
                    CloseButtonText = "";
                    SelectUnselectText = "";
                    OrdersSelectUnselectText = "";
                }
                else
                {
                    SelectUnselectText = "Select All";
                }

            }
            catch (Exception ex)
            {
                ex.Track();
            }
        }

        /// <summary>
        /// Requests "OrdersData" over the environment's TLSConn, fills placeholders for missing
        /// stop and target values, and inserts each order at index 0, which reverses the response
        /// order. When OrdersData is null, the list is flagged empty and the select label is
        /// cleared.
        /// </summary>
        async void LoadOrders(string query)
        {
            try
            {
                PendingOrders.Clear();
                var odrDataReq = new DataRequest(this.Session.MapLatestData.SelectedMWAccountName, "OrdersData");
                var _moneyString = Session.MapLatestData.Environments.Find(p => p.Name == App.SELECTEDENV);
                var res =  DependencyService.Get<IENV>().GetMarketWatchData(_moneyString.TLSConn, odrDataReq);
                await res;
                if (res.IsCompleted)
                {
                    var temp = Newtonsoft.Json.JsonConvert.DeserializeObject<OrderDataMessage>(res.Result);
                    {
                        if (temp.OrdersData != null)
                        {
                            foreach (var order in temp.OrdersData)
                            {
                                // The placeholders are written onto the response objects before
                                // ToPendingOrder maps them: five dashes for InitialStopLoss and
                                // TakeProfit, seven for StopLoss.
                                if (order.InitialStopLoss == null)
                                {
                                    order.InitialStopLoss = "-----";
                                }
                                if (order.StopLoss == null)
                                {
                                    order.StopLoss = "-------";
                                }
                                if (order.TakeProfit == null)
                                {
                                    order.TakeProfit = "-----";

                                }
                                PendingOrders.Insert(0, ToPendingOrder(order));
                            }
                            IsOrderListEmpty = false;
                        }
                        else
                        {
                            IsOrderListEmpty = true;
                            OrdersSelectUnselectText = "";
                        }
                    }
                    
                }
                // Set only when no exception was thrown above.
                this.CloseButtonText = "Cancel";
            }
            catch (Exception ex)
            {
                ex.Track();
                // The alert is not awaited, so the method returns while it is still showing.
                App.Current.MainPage.DisplayAlert("Error", ex.Message, "Ok");
            }
        }

        /// <summary>
        /// Refills Session.MapLatestData.FixedOrders from the "FixedData" response;
        /// ExecuteFixedSearch reads that list afterwards.
        /// </summary>
        async void LoadFixedOrders(string query)
        {
            // The view's FixedOrders is cleared here, and Session.MapLatestData.FixedOrders is
            // cleared before the response is added to it.
            FixedOrders.Clear();
            ActivityIndicator = true;
            var fordataReq = new DataRequest(this.Session.MapLatestData.SelectedMWAccountName, "FixedData");
            var _moneyString = Session.MapLatestData.Environments.Find(p => p.Name == App.SELECTEDENV);
            var res =  DependencyService.Get<IENV>().GetMarketWatchData(_moneyString.DataConn, fordataReq);
            // WhenAny over the single task waits for it to finish without rethrowing its
            // exception. The status check then skips faulted or cancelled requests, which leaves
            // the session list unchanged.
            await System.Threading.Tasks.Task.WhenAny(res);
            if (res.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
            {
                var temp = Newtonsoft.Json.JsonConvert.DeserializeObject<FixedOrderDataMessage>(res.Result);
                Session.MapLatestData.FixedOrders.Clear();


                // A null TradingData leaves the session list empty, because it was cleared just
                // above.
                if (temp.TradingData != null)
                {
                    foreach (var fo in temp.TradingData)
                    {
                        Session.MapLatestData.FixedOrders.Add(fo);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Opens TradeDetails modally for the tapped position.
        /// </summary>
        async void ShowDetails(OpenPosition position)
        {
            TradeDetails tradeDetails = new TradeDetails();
            tradeDetails.BindingContext = new TradeDetailsViewModel(position, this);
            await App.Current.MainPage.Navigation.PushModalAsync(tradeDetails);
        }

        /// <summary>
        /// Uses the same view model type as ShowDetails, with PositionDetailsPage as the page.
        /// </summary>
        async void ShowPositionDetails(OpenPosition position)
        {
            PositionDetailsPage positionDetails = new PositionDetailsPage();
            positionDetails.BindingContext = new TradeDetailsViewModel(position, this);
            await App.Current.MainPage.Navigation.PushModalAsync(positionDetails);
        }

        /// <summary>
        /// Builds three action sheet options for a position. "Close" closes at AskPrice for a Sell
        /// and at BidPrice otherwise; "Close With New Price" takes a typed price; "View Detail"
        /// opens PositionDetailsPage. Successful closes remove the row by TicketId.
        /// </summary>
        async void ShowPositionOptions(OpenPosition pos1111)
        {
            try
            {
                var Options = new System.Collections.Generic.List<ActionSheetOption>
                {
                    new ActionSheetOption("Close", async () =>
                    {
                        // The close is awaited, and the row is removed only when it succeeds.
                        var res2 = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, pos1111.TicketId, (pos1111.TradeType == "Sell" ? AskPrice : BidPrice), GenerateReqID(), Session.MapLatestData.VertexConnection);
                    // First throws if the row has already left Positions.
                    if (res2.ActionCompleted)
                        {
                            var _position = Positions.First(p => p.TicketId == pos1111.TicketId);
                            Positions.Remove(_position);
                        }
                    }),
                    new ActionSheetOption("Close With New Price", async () =>
                    {
                        // A dismissed prompt is ignored, and an empty or non-numeric entry is
                        // rejected. The callback runs outside the surrounding try.
                        var NewPrice = await UserDialogs.Instance.PromptAsync("Enter New Price", "", "Okay");
                        if (!NewPrice.Ok)
                        {
                            return;
                        }
                        // ulong.TryParse accepts digits only, so "1250" passes, while "12.5" or
                        // "-3" gets the alert.
                        if (NewPrice.Value == "" || !ulong.TryParse(NewPrice.Value, out ulong newPriceValue))
                        {
                            await App.Current.MainPage.DisplayAlert("Alert", "PLease set new price", "Ok");
                            return;
                        }
                        var res1 = await DependencyService.Get<IENV>().CloseTrade(Session.MapLatestData.VertexConnection.GatewayIP, pos1111.TicketId, newPriceValue, GenerateReqID(), Session.MapLatestData.VertexConnection);
                        if (res1.ActionCompleted)
                        {
                            var _position = Positions.First(p => p.TicketId == pos1111.TicketId);
                            Positions.Remove(_position);
                        }

                    }),
                    new ActionSheetOption("View Detail", () =>
                    {
                        ShowPositionDetails(pos1111);
                    })
                };

                // ActionSheet is not awaited, so the method returns right away and the options run
                // later.
                UserDialogs.Instance.ActionSheet(new ActionSheetConfig
                {
                    Title = "Options",
                    Cancel = new ActionSheetOption("Cancle"),
                    Options = Options
                });

            }
            catch (Exception ex)
            {
                ex.Track();
            }
        }

        /// <summary>
        /// Shows Cancel, Cancel With New Price and Modify for a pending order. The work runs in an
        /// async lambda handed to InvokeOnMainThread, so exceptions raised after the lambda's first
        /// await do not reach this catch.
        /// </summary>
        async void ShowOrderOptions(PendingOrder order)
        {
            try
            {
                InvokeOnMainThread(async () =>
                {
                    var Titles = new[] { "Cancel", "Cancel With New Price", "Modify" };
                    // Any result other than the three titles, including the cancel label, matches
                    // no case and does nothing.
                    var picked = await UserDialogs.Instance.ActionSheetAsync("Options", "Cancle", null, null, Titles);
                    switch (picked)
                    {
                        case "Cancel":
                            {
                                var res2 = await DependencyService.Get<IENV>().CancelOrder(Session.MapLatestData.VertexConnection.GatewayIP, order.TicketId, order.SymbolCtrl.MWSymbol.sersym, GenerateReqID(), Session.MapLatestData.VertexConnection);
                                if (res2.ActionCompleted)
                                {
                                    // Removed by the object passed in, not looked up by TicketId
                                    // as positions are.
                                    PendingOrders.Remove(order);
                                    return;
                                }
                                else
                                {
                                    await App.Current.MainPage.DisplayAlert("Error", res2.Message, "Ok");
                                    return;
                                }
                            }
                        case "Cancel With New Price":
                            {
                                var NewPrice = await UserDialogs.Instance.PromptAsync("Enter New Price", "", "Okay");
                                // Only an empty entry is rejected. The text goes to ModifyOrder
                                // unparsed, with the order's other fields unchanged.
                                if (NewPrice.Value == "")
                                {
                                    await App.Current.MainPage.DisplayAlert("Alert", "PLease set new price", "Ok");
                                    return;
                                }

                                // The environment name comes from Session.MapLatestData.env, not
                                // from App.SELECTEDENV.
                                var orderModRes = await DependencyService.Get<IENV>().ModifyOrder(Session.MapLatestData.VertexConnection.GatewayIP, order.SymbolCtrl.MWSymbol.sersym, order.TradeType, order.FilledLots, NewPrice.Value, order.StopLoss, order.TakeProfit, order.OrderType, order.ExpirationType, order.ExpiredTime, GenerateReqID(), Session.MapLatestData.env.Name, Session.MapLatestData.VertexConnection);
                                if (orderModRes.ActionCompleted == true)
                                {
                                    // The list is refreshed before the success alert is shown.
                                    RefreshOrders();
                                    await App.Current.MainPage.DisplayAlert("Alert", "Order Modified successfully", "Ok");
                                    return;
                                }
                                else
                                {
                                    await App.Current.MainPage.DisplayAlert("Error", orderModRes.Message, "Ok");
                                    return;
                                }
                            }
                        case "Modify":
                            {
                                // The PushModalAsync task completes once the page is shown, not
                                // when it closes, so RefreshOrders runs straight after the page
                                // opens.
                                await App.Current.MainPage.Navigation.PushModalAsync(new ModifyOrder(order));
                                RefreshOrders();
                                return;
                            }
                    }
                });

            }
            catch (Exception ex)
            {
                ex.Track();
            }

        }
    }
}
