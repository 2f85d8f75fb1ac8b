/*
 * Hosts a web view running a local chart page and drives it entirely through JavaScript calls
 * built from App.PortfolioViewModel data: open positions and pending orders become order labels,
 * bid changes move order lines, and chart settings are pushed as serialized strings. The chart
 * talks back through a registered "Tunnel" callback whose text is matched by substring to pick an
 * action. IsReady gates the flow: it stays false until SetSymbol's chart path sees the web view
 * resize and a 500 ms timer fires, and until then the collection and price handlers, Init, Init2
 * and SetLiveBar do nothing. Every script argument passes through JsLiteral so it cannot break out
 * of its quoted string.
 */
using Acr.UserDialogs;
using Plugin.XamarinFormsSaveOpenPDFPackage;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using GarmeNix.Helpers;
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.ViewsModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix
{
    public partial class WebChartPage : ContentPage
    {
        /// <summary>
        /// In this class it is set to true only by the timer in SetSymbol, and while false
        /// SetSymbol takes the subscription path rather than sending UpdateSymbol.
        /// </summary>
        public bool IsReady { set; get; } = false; //Use for Syncing On Demand

        /// <summary>
        /// Builds only the XAML; no chart page, subscriptions or callback are set up.
        /// </summary>
        public WebChartPage()
        {
            InitializeComponent();
        }

        public WebChartPage(MWSymbol Symbol)
        {
            // DrawGUI runs before SetSymbol, and since IsReady is still false here, SetSymbol
            // always subscribes the handlers and registers the JavaScript callback.
            InitializeComponent();
            DrawGUI();
            SetSymbol(Symbol);
        }

        //UI
        public void DrawGUI()
        {
            // None of the EvaluateJavaScriptAsync calls in this class are awaited, so their
            // results and any errors they raise go unobserved.
            chart_web.Uri = "Chart.html";
            // Labels for pending orders are sent through ReturnOrder, which does not check
            // IsReady.
            for (int i = 0; i < App.PortfolioViewModel.AllPendingOrders.Count; i++)
            {
                var pos = App.PortfolioViewModel.AllPendingOrders[i];
                ReturnOrder(pos);
            }

            // Setup Symbol Element
            if (App.PortfolioViewModel.CurrentSymbol == null && App.PortfolioViewModel.AllOpenPositions.Count > 0 || App.PortfolioViewModel.CurrentSymbol == null && App.PortfolioViewModel.AllPendingOrders.Count > 0) // Set Element to First Available Symbol
            {
                // Reached only when CurrentSymbol is null and there is at least one position or
                // pending order, since && binds tighter than ||; open positions win, so a position
                // on one symbol and an order on another picks the position's symbol.
                if (App.PortfolioViewModel.AllOpenPositions.Count > 0)
                {
                    var symbl = App.PortfolioViewModel.AllOpenPositions[0].Symbol;
                    chart_web.EvaluateJavaScriptAsync("ChangeSymbol('" + JsLiteral(symbl) + "')");
                    App.PortfolioViewModel.SelectedSymbol = symbl;
                }
                else if (App.PortfolioViewModel.AllPendingOrders.Count > 0)
                {
                    var symbl = App.PortfolioViewModel.AllPendingOrders[0].Symbol;
                    chart_web.EvaluateJavaScriptAsync("ChangeSymbol('" + JsLiteral(symbl) + "')");
                    App.PortfolioViewModel.SelectedSymbol = symbl;
                }
            }
            else if (App.PortfolioViewModel.CurrentSymbol != null) // Update Current Symbol Element
            {
                // This branch is chosen by CurrentSymbol but sends SelectedSymbol.
                chart_web.EvaluateJavaScriptAsync("ChangeSymbol('" + JsLiteral(App.PortfolioViewModel.SelectedSymbol) + "')");
            }

            // Setup Interval Element
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () => // Wait until right time to set chart interval
            {
                // Returning false makes the timer fire once, 500 ms after it was started.
                chart_web.EvaluateJavaScriptAsync("ChangeInterval('" + JsLiteral(App.PortfolioViewModel.ChartInterval) + "')");
                return false;
            });

            // Setup Symbol Element
            if (App.PortfolioViewModel.CurrentSymbol == null) // Set Element to First Available Symbol
            {
                // The symbol and interval setup runs a second time; this pass sends
                // CurrentSymbol.Symbol instead of SelectedSymbol, so when both are set the chart
                // gets both names, this one after the first.
                if (App.PortfolioViewModel.AllOpenPositions.Count > 0)
                {
                    var symbl = App.PortfolioViewModel.AllOpenPositions[0].Symbol;
                    chart_web.EvaluateJavaScriptAsync("ChangeSymbol('" + JsLiteral(symbl) + "')");
                    App.PortfolioViewModel.SelectedSymbol = symbl;
                }
                else if (App.PortfolioViewModel.AllPendingOrders.Count > 0)
                {
                    var symbl = App.PortfolioViewModel.AllPendingOrders[0].Symbol;
                    chart_web.EvaluateJavaScriptAsync("ChangeSymbol('" + JsLiteral(symbl) + "')");
                    App.PortfolioViewModel.SelectedSymbol = symbl;
                }
            }
            else // Update Current Symbol Element
            {
                chart_web.EvaluateJavaScriptAsync("ChangeSymbol('" + JsLiteral(App.PortfolioViewModel.CurrentSymbol.Symbol) + "')");
            }

            // Setup Interval Element
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () => // Wait until right time to set chart interval
            {
                chart_web.EvaluateJavaScriptAsync("ChangeInterval('" + JsLiteral(App.PortfolioViewModel.ChartInterval) + "')");
                return false;
            });
        }

        private static string JsLiteral(object value) // Encodes a value for use inside a single-quoted JavaScript string
        {
            // Backslashes are doubled first so the backslashes added by later steps stay single:
            // it's becomes it\'s, while doing quotes first would turn ' into \' and then into \\',
            // which closes the string. U+2028 and U+2029 are escaped because older JavaScript
            // treats them as line terminators inside string literals.
            return (Convert.ToString(value) ?? string.Empty)
                .Replace("\\", "\\\\")
                .Replace("'", "\\'")
                .Replace("\"", "\\\"")
                .Replace("\r", "\\r")
                .Replace("\n", "\\n")
                .Replace("\u2028", "\\u2028")
                .Replace("\u2029", "\\u2029");
        }
        protected override void OnDisappearing()
        {
            // Each -= removes one subscription, so if SetSymbol added the same handler more than
            // once, copies remain attached.
            App.PortfolioViewModel.AllPendingOrders.CollectionChanged -= PendingOrdersBuffer_CollectionChanged;
            App.PortfolioViewModel.SymbolPricesChanged -= SymbolPricesChanged;
            base.OnDisappearing();
        }
        /// <summary>
        /// async void, so exceptions here are not seen by the caller: a failed capture or write
        /// is shown to the user, and the loading dialog is hidden either way.
        /// </summary>
        public async void SaveChart()
        {
            var pop = UserDialogs.Instance.Loading("Please Wait...");
            try
            {
                // The returned bytes are written as they are by File.WriteAllBytes, so despite its
                // name the variable holds raw PDF bytes.
                var base64 = await chart_web.CaptureAsStreamPdfByte();

                // On platforms other than Android the suffix is joined as plain text, so a
                // documentsPath of "/docs" gives "/docs_vertexchart", a sibling folder rather than
                // a subfolder.
                var filePath = Device.RuntimePlatform == Device.Android
                    ? DependencyService.Get<IPathService>().DownloadFolder
                    : App.documentsPath + "_vertexchart";
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(filePath);

                // The name only changes once a day, so a second save on the same day overwrites
                // the earlier file.
                var path = Path.Combine(filePath, "chart_" + DateTime.Today.ToString("yyyyMMdd") + ".pdf");
                File.WriteAllBytes(path, base64);

                PdfFile.OpenPdf(path);
            }
            catch (Exception e)
            {
                await DisplayAlert("Error", e.Message, "OK");
            }
            finally
            {
                pop.Hide();
            }
        }
        protected override void OnAppearing()
        {
            // CallbackHelper is set only by SetSymbol's chart path, so a page used with IsReady
            // already true never gets these handlers here; removing before adding keeps a single
            // copy after each appearance.
            if (CallbackHelper != null) // Chart page: the handlers OnDisappearing removed come back, once
            {
                App.PortfolioViewModel.AllPendingOrders.CollectionChanged -= PendingOrdersBuffer_CollectionChanged;
                App.PortfolioViewModel.AllPendingOrders.CollectionChanged += PendingOrdersBuffer_CollectionChanged;
                App.PortfolioViewModel.SymbolPricesChanged -= SymbolPricesChanged;
                App.PortfolioViewModel.SymbolPricesChanged += SymbolPricesChanged;
            }
            // Sent on every appearance, whether or not the chart setup has finished.
            chart_web.EvaluateJavaScriptAsync("RefreshChart()");
        }

        /// <summary>
        /// Pushes the serialized TamperSymbols list and the price-line text to the chart, doing
        /// nothing until IsReady is true.
        /// </summary>
        public void Init() // Tamper Symbol List
        {
            try
            {
                if (IsReady == true)
                {
                    var serialized_symbols = DependencyService.Get<ISerializer>().Serialize(App.PortfolioViewModel.TamperSymbols);
                    chart_web.EvaluateJavaScriptAsync("ChangeSymbolList('" + JsLiteral(serialized_symbols) + "')");
                    chart_web.EvaluateJavaScriptAsync("ChangePriceLines('" + JsLiteral(moo) + "')");
                    // moo is emptied once sent, so later calls send an empty string unless it is
                    // filled again.
                    moo = "";
                }
            }
            catch { }
        }

        /// <summary>
        /// Same as Init, except the interval is sent first so the chart switches interval before it
        /// receives the symbol list and price lines.
        /// </summary>
        public void Init2(string interval) // Tamper Symbol List
        {
            try
            {
                if (IsReady == true)
                {
                    var serialized_symbols = DependencyService.Get<ISerializer>().Serialize(App.PortfolioViewModel.TamperSymbols);
                    chart_web.EvaluateJavaScriptAsync("ChangeInterval('" + JsLiteral(interval) + "')");
                    chart_web.EvaluateJavaScriptAsync("ChangeSymbolList('" + JsLiteral(serialized_symbols) + "')");
                    chart_web.EvaluateJavaScriptAsync("ChangePriceLines('" + JsLiteral(moo) + "')");
                    moo = "";
                }
            }
            catch { }
        }

        /// <summary>
        /// When ready, only the serialized symbol is pushed to the chart. Otherwise this subscribes
        /// to order and price changes, registers the JavaScript callback and waits for the web view
        /// to be laid out before finishing setup.
        /// </summary>
        public void SetSymbol(MWSymbol Symbol, bool ForceRebuild = true)
        {
            if (IsReady == true) // Symbol Details Page
            {
                var serialized_symbol = DependencyService.Get<ISerializer>().Serialize(Symbol);
                chart_web.EvaluateJavaScriptAsync("UpdateSymbol('" + JsLiteral(serialized_symbol) + "')");
            }
            else // Chart Page
            {
                // OnDisappearing removes these subscriptions and OnAppearing puts them back; each
                // not-ready call adds another set of handlers.
                App.PortfolioViewModel.AllPendingOrders.CollectionChanged += PendingOrdersBuffer_CollectionChanged;
                App.PortfolioViewModel.SymbolPricesChanged += SymbolPricesChanged;

                // Stored in a field so OnAppearing can tell that this path has run.
                CallbackHelper = CallbackFromJS;

                chart_web.RegisterLocalResource("Tunnel", "apptochart", CallbackHelper);
                // SizeChanged can fire more than once, and each time the whole block runs again,
                // starting another timer.
                chart_web.SizeChanged += (sender, e) => // Finish Setup after UI rendered
                {
                    // With a null symbol name the view model keeps its current symbol.
                    if (Symbol.Symbol != null)
                    {
                        App.PortfolioViewModel.CurrentSymbol = Symbol;
                        App.PortfolioViewModel.SelectedSymbol = Symbol.Symbol;
                    }

                    // This first Init does nothing unless an earlier SizeChanged already set
                    // IsReady.
                    this.Init();
                    Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
                    {
                        // IsReady is set before SetLiveBar and Init, since both return at once
                        // while it is false.
                        IsReady = true;
                        SetLiveBar();
                        this.Init();
                        chart_web.EvaluateJavaScriptAsync("RefreshChart()");
                        return false;
                    });
                };
            }
        }

        private void PendingOrdersBuffer_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsReady == true)
            {
                // The action is compared by name; Remove has no NewItems, so only added or
                // replaced orders reach the drawing code.
                if (e.Action.ToString() != "Reset" && e.Action.ToString() != "Move")
                {
                    if (e.NewItems != null)
                    {
                        foreach (PendingOrder pos in e.NewItems)
                        {
                            // Check status
                            if (pos.Status.ToLower().Contains("trigger"))
                            {
                                var seconds = (pos.ExpiryDate.ToUniversalTime() - DateTime.Now.ToUniversalTime()).TotalSeconds; // Get the total seconds remaining on the position
                                chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--Countdown_" + pos.Symbol) + "','" + JsLiteral("Activate in " + seconds) + "')");
                            }
                            else
                            {
                                // Send to chart
                                var str = "CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol) + "','" + JsLiteral(pos.Volume + " " + pos.Symbol + " @ " + pos.OpenPrice) + "')";
                                chart_web.EvaluateJavaScriptAsync(str);

                                // SL and TP Labels
                                if (!pos.SL.Equals("-") && !pos.SL.Equals("-1")) chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol + "--SL") + "','" + JsLiteral("SL " + pos.SL) + "')");
                                if (!pos.TP.Equals("-") && !pos.TP.Equals("-1")) chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol + "--TP") + "','" + JsLiteral("TP " + pos.TP) + "')");
                            }
                        }
                    }
                }
            }
        }
        private void PositionsBuffers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsReady == true)
            {
                // Unlike the pending-order handler, Move is not filtered out, so moved items are
                // sent again under the same ids.
                if (e.Action.ToString() != "Reset")
                {
                    if (e.NewItems != null) // Position added
                    {
                        foreach (OpenPosition pos in e.NewItems)
                        {
                            // Send Market Order To Chart
                            var str = "CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol) + "','" + JsLiteral(pos.Volume + " " + pos.Symbol + " @ " + pos.OpenPrice) + "')";
                            chart_web.EvaluateJavaScriptAsync(str);

                            // SL and TP Labels
                            if (!pos.SL.Equals("-") && !pos.SL.Equals("-1")) chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol + "--SL") + "','" + JsLiteral("SL " + pos.SL) + "')");
                            if (!pos.TP.Equals("-") && !pos.TP.Equals("-1")) chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol + "--TP") + "','" + JsLiteral("TP " + pos.TP) + "')");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears every label on the chart and redraws all of them, so calling it repeatedly leaves
        /// no stale labels.
        /// </summary>
        public void SetLiveBar()
        {
            if (IsReady == true)
            {
                ResetBarParameteres(); // Clear Old Bar Values
                foreach (PendingOrder pos in App.PortfolioViewModel.AllPendingOrders)
                {
                    // Each trigger-status order starts a new one-second countdown timer in
                    // ReturnOrder on every call.
                    ReturnOrder(pos);
                }
                foreach (OpenPosition pos in App.PortfolioViewModel.AllOpenPositions)
                {
                    // An open position is drawn only if its symbol is in SymbolsBuffer, once for
                    // each matching entry there.
                    for (int i = 0; i < App.PortfolioViewModel.SymbolsBuffer.Count; i++)
                    {
                        if (pos.Symbol.Equals(App.PortfolioViewModel.SymbolsBuffer[i].Symbol))
                        {
                            var str = "CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol) + "','" + JsLiteral(pos.Volume + " " + pos.Symbol + " @ " + pos.OpenPrice) + "')";
                            chart_web.EvaluateJavaScriptAsync(str);

                            if (!pos.SL.Equals("-") && !pos.SL.Equals("-1")) chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol + "--SL") + "','" + JsLiteral("SL " + pos.SL) + "')");
                            if (!pos.TP.Equals("-") && !pos.TP.Equals("-1")) chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol + "--TP") + "','" + JsLiteral("TP " + pos.TP) + "')");
                        }
                    }
                }
            }
        }

        private void ResetBarParameteres() // Clear Bar Parameters
        {
            // JavaScript Interface
            chart_web.EvaluateJavaScriptAsync("ClearAllOrders()"); // Clear All Orders
        }

        /// <summary>
        /// Finds the first open position with the ticket and stores the whole dropped text, e.g.
        /// "SL 1.2345", as its formatted stop or target; text with both markers counts as SL, and
        /// text with neither leaves the search going.
        /// </summary>
        public void NewSLTPOrder(string ticketId, string newPrice) // Callback After Order Dropped Into Orderzone
        {
            foreach (OpenPosition openPos in App.PortfolioViewModel.AllOpenPositions)
            {
                if (openPos.TicketId.Equals(ticketId))
                {
                    if (newPrice.Contains("SL"))
                    {
                        openPos.FormattedStopLoss = newPrice;
                        break;
                    }
                    else if (newPrice.Contains("TP"))
                    {
                        openPos.FormattedTakeProfit = newPrice;
                        break;
                    }
                }
            }
        }

        public void UpdateOrder(string ticketId, string newPrice) // Callback After Order Dropped Into Orderzone
        {
            // These flags change before the search, so they are set even when no pending order has
            // the ticket.
            App.PortfolioViewModel.MainConfiger.PendingOrderConfigerVisible = true;
            App.PortfolioViewModel.OpenPositionConfigerVisible = false;
            App.PortfolioViewModel.MainConfiger.configerType = "edit";

            for (int i = 0; i < App.PortfolioViewModel.AllPendingOrders.Count; i++)
            {
                var pos = App.PortfolioViewModel.AllPendingOrders[i];
                if (pos != null)
                {
                    if (pos.TicketId.Equals(ticketId))
                    {
                        // All three branches send the same message; the text is passed whole with
                        // the "edit" marker and the receiver reads it.
                        if (newPrice.Contains("SL"))
                        {
                            MessagingCenter.Send<string[]>(new string[2] { newPrice, "edit" }, "SetInformationFromGraph");
                        }
                        else if (newPrice.Contains("TP"))
                        {
                            MessagingCenter.Send<string[]>(new string[2] { newPrice, "edit" }, "SetInformationFromGraph");
                        }
                        else
                        {
                            MessagingCenter.Send<string[]>(new string[2] { newPrice, "edit" }, "SetInformationFromGraph");
                        }
                        // The matched order is sent after the price text.
                        MessagingCenter.Send<PendingOrder>(pos, "SetPendingOrderForOperation");
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the main, SL and TP labels for one pending order and, for a trigger-status order,
        /// keeps its countdown label up to date.
        /// </summary>
        private void ReturnOrder(PendingOrder pos) // Callback After Order Dropped Into Orderzone
        {
            chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol) + "','" + JsLiteral(pos.Volume + " " + pos.Symbol + " @ " + pos.OpenPrice) + "')");

            if (!pos.SL.Equals("-") && !pos.SL.Equals("-1")) chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol + "--SL") + "','" + JsLiteral("SL " + pos.SL) + "')");
            if (!pos.TP.Equals("-") && !pos.TP.Equals("-1")) chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol + "--TP") + "','" + JsLiteral("TP " + pos.TP) + "')");

            if (pos.Status.ToLower().Contains("trigger"))
            {
                // Repeats every second while it returns true; it stops on the first tick where the
                // expiry has passed, e.g. an expiry 30 s ahead gives about 29, 28 and so on, then
                // stops.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    // Both times go through ToUniversalTime, so the difference is taken on one
                    // clock.
                    var seconds = (pos.ExpiryDate.ToUniversalTime() - DateTime.Now.ToUniversalTime()).TotalSeconds; // Get the total seconds remaining on the position
                    if (pos == null) { return false; }
                    if (seconds > 0)
                    {
                        chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--Countdown_" + pos.Symbol) + "','" + JsLiteral("Activate in " + seconds) + "')");
                    }
                    else
                    {
                        return false;
                    }

                    return true;
                });
            }
        }
        /// <summary>
        /// Removes the SL and TP labels under the stored order's ticket and symbol, then redraws
        /// them from pos, which carries the new values.
        /// </summary>
        private void ReturnSLTPOrder(PendingOrder pos, string ticketId) // Callback After Order Dropped Into Orderzone
        {
            foreach (PendingOrder posOrg in App.PortfolioViewModel.AllPendingOrders)
            {
                if (posOrg.TicketId.Equals(ticketId))
                {
                    chart_web.EvaluateJavaScriptAsync("RemoveOrderLabel('" + JsLiteral(posOrg.TicketId + "--" + posOrg.Symbol + "--SL") + "')");
                    chart_web.EvaluateJavaScriptAsync("RemoveOrderLabel('" + JsLiteral(posOrg.TicketId + "--" + posOrg.Symbol + "--TP") + "')");

                    if (!pos.SL.Equals("-") && !pos.SL.Equals("-1")) chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol + "--SL") + "','" + JsLiteral("SL " + pos.SL) + "')");
                    if (!pos.TP.Equals("-") && !pos.TP.Equals("-1")) chart_web.EvaluateJavaScriptAsync("CreateOrderLabel('" + JsLiteral(pos.TicketId + "--" + pos.Symbol + "--TP") + "','" + JsLiteral("TP " + pos.TP) + "')");
                    break;
                }
            }
        }

        public void CancelOrder(string ticketId)
        {
            // Only asks the chart to show a confirmation; no order state changes here.
            chart_web.EvaluateJavaScriptAsync("CreateConfirmation('" + JsLiteral(ticketId) + "')");
        }
        public void ClosePosition(string ticketId)
        {
            chart_web.EvaluateJavaScriptAsync("CreateCloseConfirmation('" + JsLiteral(ticketId) + "')");
        }

        private void SymbolPricesChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the view model triggers this, whatever its name, and each
            // pending order is matched against every SymbolsBuffer entry.
            if (IsReady == true)
            {
                foreach (PendingOrder pos in App.PortfolioViewModel.AllPendingOrders)
                {
                    for (int i = 0; i < App.PortfolioViewModel.SymbolsBuffer.Count; i++)
                    {
                        // Bid goes through ToString and double.Parse in the current culture, and into
                        // the script in the invariant one, so a comma decimal separator cannot split it.
                        if (pos.Symbol.Equals(App.PortfolioViewModel.SymbolsBuffer[i].Symbol)) chart_web.EvaluateJavaScriptAsync("MoveOrderLine('" + JsLiteral(pos.TicketId + "--" + pos.Symbol) + "', " + double.Parse(App.PortfolioViewModel.SymbolsBuffer[i].Bid.ToString()).ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
                    }
                }
            }
        }

        private void CallbackFromJS(string data)
        {
            // The payload is parsed into a symbol before the action is known, so even a save
            // request goes through Json2Mw.
            var mw = App.PortfolioViewModel.CreateSymbolFromJson(DependencyService.Get<IJsonService>().Json2Mw(data)); // Create Symbol From Tamper Symbol

            // Actions are chosen by substring in this order, so data holding "saveChart" always
            // saves, whatever else it holds.
            if (data.ToString().Contains("saveChart"))
            {
                SaveChart();
            }
            else
            {
                // The branches below run only for a symbol not yet in TamperSymbols; known symbols
                // can only be replaced in the list or used to look up a pending order.
                if (!App.PortfolioViewModel.TamperSymbols.Contains(mw)) // Existing Symbol Cant Be Tampered
                {
                    if (data.ToString().Contains("addToCart")) // Buy
                    {
                        App.PortfolioViewModel.MainConfiger.configerVisible = true;
                    }
                    else if (data.ToString().Contains("securedOrder")) // Sell
                    {
                        MessagingCenter.Send<object, MWSymbol>(this, "SecureOrderFromGraph", mw); // Send Tamper Symbol To Menu
                        MessagingCenter.Send(this, "OpenMenu"); // Launch Menu Page
                    }
                    else if (data.ToString().Contains("displayAlert")) // Add Alert
                    {
                        MessagingCenter.Send<object, MWSymbol>(this, "AddAlertFromGraph", mw); // Send Tamper Symbol To Menu
                        MessagingCenter.Send(this, "OpenMenu"); // Launch Menu Page
                    }
                    else if (data.ToString().Contains("displayAnalytics")) // Display Analytics
                    {
                    }
                    else if (data.ToString().Contains("chartTampered") || data.ToString().Contains("changeSymbol")) // Update Tamper Symbol
                    {
                        // The view model is told about the new symbol after both fields are set.
                        App.PortfolioViewModel.SelectedSymbol = mw.Symbol;
                        App.PortfolioViewModel.CurrentSymbol = mw;
                        App.PortfolioViewModel.NotifySymbol();
                    }
                }
                else if (data.ToString().Contains("chartTampered") || data.ToString().Contains("changeSymbol")) // Update Tamper Symbol
                {
                    // Contains was true just above, so the symbol is found and its slot is
                    // replaced by the newly parsed one.
                    int index_sym = App.PortfolioViewModel.TamperSymbols.IndexOf(mw);
                    App.PortfolioViewModel.TamperSymbols[index_sym] = mw;
                }
                else if (data.ToString().Contains("SetPendingOrderForOperation")) // find pending order by ticket id
                {
                    for (int i = 0; i < App.PortfolioViewModel.AllPendingOrders.Count; i++)
                    {
                        // For this action the parsed symbol's Entry carries the ticket id to look
                        // up.
                        if (App.PortfolioViewModel.AllPendingOrders[i].TicketId.Equals(mw.Entry.ToString()))
                        {
                            Device.InvokeOnMainThreadAsync(() =>
                            {
                                try
                                {
                                    // The order is looked up again on the main thread; if it has
                                    // gone by then, First throws, the catch swallows it, and no
                                    // message is sent.
                                    var index = App.PortfolioViewModel.AllPendingOrders.IndexOf(App.PortfolioViewModel.AllPendingOrders.First(o => o.TicketId == mw.Entry.ToString()));
                                    MessagingCenter.Send<object, PendingOrder>(this, "SetPendingOrderForOperationFromGraph", App.PortfolioViewModel.AllPendingOrders[index]);
                                }
                                catch { }
                            });
                            break;
                        }
                    }

                }
            }
        }
    }
}
