/*
 * Backs the net position list: NetTrades holds one OpenPosition per symbol, a search box filters
 * it in place, and a detail modal offers hedge and close actions. The constructor subscribes to
 * "GetOpenPositions" messages from ClientSession so ShowNetTrades runs again whenever positions
 * arrive, and it also runs ShowNetTrades once at startup. OnCallBack refreshes prices and gross
 * profit on every second callback tick. After a search or a successful hedge, the command of
 * NetMain.LasTapedNetbtn is executed again.
 */
using OperationResult;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using GarmeNix.Bases;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.ViewModels

{
    public partial class NetTradeViewModel : BaseViewModel
    {
        public NetTradeView NetTradePage { get; internal set; }
        /// <summary>
        /// The same collection object for the view model's whole life; filtering clears it and
        /// re-adds items rather than replacing it, so bindings stay attached.
        /// </summary>
        public ObservableCollection<OpenPosition> NetTrades
        {
            get;
        }
        string searchText;

        bool _isListEmpty;
        public bool IsListEmpty
        {
            get
            {
                return _isListEmpty;
            }
            set
            {
                _isListEmpty = value;
                OnPropertyChanged("IsListEmpty");
            }
        }

        readonly ICommand ShowDetails;

        readonly ICommand Search;

        public ICommand ShowDetailsCommand { get; }

        public ICommand SearchCommand { get; }

        /// <summary>
        /// The argument must be a TextChangedEventArgs, or search is null and reading NewTextValue
        /// throws. Empty text re-runs the last tapped net button's command. Other text keeps
        /// positions whose Symbol contains it in any case, e.g. "usd" keeps "EURUSD". An empty list
        /// is left as it is.
        /// </summary>
        private void ExecuteSearch(object obj)
        {

            var search = obj as TextChangedEventArgs;



            if (string.IsNullOrEmpty(search.NewTextValue))
            {
                if (NetMain.LasTapedNetbtn != null)
                {

                    NetMain.LasTapedNetbtn.Command.Execute(null);

                }

            }
            else
            {
                if (NetTrades.Count > 0)
                {
                    var items = NetTrades.Where((OpenPosition arg) =>

                                (arg.Symbol.IndexOf(search.NewTextValue, StringComparison.CurrentCultureIgnoreCase) >= 0)
                                ).ToList();

                    if (items != null && items.Count() > 0)
                    {
                        NetTrades.Clear();

                        foreach (var item in items)
                        {
                            NetTrades.Add(item);

                        }

                        IsListEmpty = false;

                        if (NetMain.LasTapedNetbtn != null)
                        {

                            NetMain.LasTapedNetbtn.Command.Execute(null);

                        }

                    }
                    else
                    {
                        // With no match the list keeps its items, the last tapped button's command
                        // runs and IsListEmpty is set to true.
                        NetMain.LasTapedNetbtn.Command.Execute(null);
                        IsListEmpty = true;


                    }

                }


            }



        }

        /// <summary>A deal on the side given (BUY or SELL) closes the symbol's positions of the other side.</summary>
        private void CloseSelected(long symID, int buySell)
        {
            App.TcpClient.ClosePositions(Cache.Positions.Where(p => p.SymbolId == symID && p.IsBuy == (buySell == SELL)));
        }

        /// <summary>
        /// Branches on the sign of NetPosition, and each branch asks for confirmation first. Zero
        /// squares the symbol: with BuyQty 2 and SellQty 2 the difference is not above zero, so BUY
        /// is chosen and CloseSelected closes the sell positions. A negative value hedges with a
        /// BUY of its size, e.g. −1.5 buys 1.5, and a positive value hedges with a SELL. After a
        /// hedge reports success, the last net button's command runs again.
        /// </summary>
        private async void HedgeNetPos(OpenPosition NetTrade)
        {
            // FirstOrDefault gives null for an unlisted symbol, and reading sym.SymbolCode then
            // throws.
            var sym = SymbolList.Where((x) => x.SymbolID == NetTrade.SymSymbolID).FirstOrDefault();


            //close netposition
            if (NetTrade.NetPosition == 0)
            {
                bool result = await App.Current.MainPage.DisplayAlert(GarmeNix.Resources.LangResources.Alert, string.Format(GarmeNix.Resources.LangResources.msgSquare, sym.SymbolCode), GarmeNix.Resources.LangResources.OK, GarmeNix.Resources.LangResources.Cancel);

                if (result)
                {
                    int buySell = (int)((NetTrade.BuyQty - NetTrade.SellQty) > 0 ? SELL : BUY);
                    CloseSelected(NetTrade.SymSymbolID, buySell);
                }


            }
            //net position is sell
            else if (NetTrade.NetPosition < 0)
            {
                bool result = await App.Current.MainPage.DisplayAlert(GarmeNix.Resources.LangResources.Alert, string.Format(GarmeNix.Resources.LangResources.msgHedge, sym.SymbolCode, (-NetTrade.NetPosition).ToString("0.###") + "Sell"), GarmeNix.Resources.LangResources.OK, GarmeNix.Resources.LangResources.Cancel);

                if (result)
                {
                    int buySell = (int)BUY;
                    bool res = await OrderFunctions.HeadgeNetPosition((uint)BUY, (int)sym.ProtocolSource, (double)(-NetTrade.NetPosition), NetTrade.SymSymbolID);

                    if (res)
                    {
                        if (NetMain.LasTapedNetbtn != null)
                        {

                            NetMain.LasTapedNetbtn.Command.Execute(null);

                        }

                    }
                }


            }
            //net position is buy
            else
            {
                bool result = await App.Current.MainPage.DisplayAlert(GarmeNix.Resources.LangResources.Alert, string.Format(GarmeNix.Resources.LangResources.msgHedge, sym.SymbolCode, (NetTrade.NetPosition).ToString("0.###") + "Buy"), GarmeNix.Resources.LangResources.OK, GarmeNix.Resources.LangResources.Cancel);

                if (result)
                {

                    bool res = await OrderFunctions.HeadgeNetPosition((uint)SELL, (int)sym.ProtocolSource, (double)(NetTrade.NetPosition), NetTrade.SymSymbolID);

                    if (res)
                    {
                        if (NetMain.LasTapedNetbtn != null)
                        {

                            NetMain.LasTapedNetbtn.Command.Execute(null);

                        }
                    }
                }


            }
        }



        /// <summary>
        /// Details open as a modal on the main thread; its HedgeRequest event leads to HedgeNetPos
        /// and its CloseRequest event to CloseNet for the chosen position.
        /// </summary>
        public NetTradeViewModel()
        {

            IsListEmpty = false;
            NetTrades = new ObservableCollection<OpenPosition>();

            ShowDetails = new Command<OpenPosition>(position =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {


                    var NetDetailDialog = new NetTradeDetails(position);

                    NetDetailDialog.HedgeRequest += delegate (object sender, NetPositionSelected req)
                    {
                        HedgeNetPos(req.OpenPosition);
                    };
                    NetDetailDialog.CloseRequest += (sender, req) => CloseNet(req.OpenPosition);

                    await App.Current.MainPage.Navigation.PushModalAsync(NetDetailDialog);

                });

            });
            ShowDetailsCommand = ShowDetails;



            SearchCommand = new Command(ExecuteSearch);
            MessagingCenter.Subscribe<ClientSession>(this, "GetOpenPositions", s => ShowNetTrades());
            ShowNetTrades();


        }

        /// <summary>
        /// Runs only on even values of BaseVM.CallBackCounter, so it works on every second
        /// callback. It copies ask and bid from ClosePriceService.ClosePrices when the symbol has a
        /// tick, and it takes GrossPL and its text from GetOpenPosition. An exception stops the
        /// loop for this tick and is ignored.
        /// </summary>
        public override void OnCallBack()
        {
            if (BaseVM.CallBackCounter % 2 == 0)
            {
                if (NetTrades.Count > 0)
                {
                    try
                    {
                        for (int i = 0; i < NetTrades.Count; i++)
                        {


                            if (ClosePriceService.ClosePrices.TryGetValue(NetTrades[i].SymSymbolID, out var tick))
                            {
                                NetTrades[i].AskPrice = tick.Ask;
                                NetTrades[i].BidPrice = tick.Bid;
                            }

                            OpenPosition ord = GetOpenPosition(NetTrades[i]);
                            NetTrades[i].GrossPL = ord.GrossPL;
                            NetTrades[i].GrossPLstring = ord.GrossPLstring;

                        }

                    }
                    catch (Exception e)
                    {
                    }

                }

            }


        }
    }
}
