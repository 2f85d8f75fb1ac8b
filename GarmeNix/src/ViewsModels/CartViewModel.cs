/*
 * Holds the state of the delivery cart page: the position and order being delivered, the chosen
 * department, a comment and lists of delivery items. ExecuteSubmit stamps the position and fills
 * the order's type, time type and validity date. It then posts the order with the department ID
 * and comment to the delivery endpoint and reads a SendResult from the reply. SendDelivery follows
 * the same posting path, but first registers the order in the client's fixed-orders file. On
 * success it marks the position pending and notifies CREATED handlers. ExecuteSearch fills
 * SearchResults from the local database.
 */
using Acr.UserDialogs;
using MvvmHelpers;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix.ViewsModels
{

    public class CartViewModel : GarmeNix.ViewModels.BaseViewModel, System.ComponentModel.INotifyPropertyChanged, INotifyCollectionChanged
    {

        #region Properties
        public CartPage CartPage { get; internal set; }

        public CartPage2 CartPage2 { get; internal set; }

        private string query;

        public OpenPosition Position
        {
            get => _position;
            set => _position = value;
        }

        private OpenPosition _position;

        public FixedOrder Order
        {
            get => _order;
            set => _order = value;
        }

        private FixedOrder _order;

        public string Comment
        {
            set
            {
                _Comment = value;
                OnPropertyChanged(nameof(Order));
            }
        }

        private string _Comment;

        public decimal PortfolioHoldings { get; set; }

        public decimal DeliveryTotal { get; set; }

        public decimal RemaningBalance { get; set; }

        public Departement SelectedDepartment
        {
            get => _selectedDepartment;
            // Any assignment, null included, sets IsDepartmentSelected to true.
            set
            {
                _selectedDepartment = value;
                IsDepartmentSelected = true;
            }
        }

        private Departement _selectedDepartment;

        public bool IsDepartmentSelected
        {
            set => _isDepartmentSelected = value;
        }

        private bool _isDepartmentSelected;

        public List<DeliveryItem> DeliveryItems
        {
            get => _deliveryItems;
            set => _deliveryItems = value;
        }

        private List<DeliveryItem> _deliveryItems;

        public List<DeliveryItem> BucketList
        {
            get => _bucketList;
            set => _bucketList = value;
        }

        private List<DeliveryItem> _bucketList;

        public ObservableCollection<Departement> Departments
        {
            get => _departments;
            set => _departments = value;
        }

        private ObservableCollection<Departement> _departments;

        public ICommand SubmitCommand { get; private set; }

        public ICommand SearchCommand { get; private set; }

        public SqliteDB.SymbolDB DBsymbol;

        #endregion Properties

        #region Constructor

        public CartViewModel()
        {
            SubmitCommand = new Command(ExecuteSubmit);
            SearchCommand = new Command<string>(ExecuteSearch);
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Posts the cart's order to the delivery endpoint with the comm token and elapsedTime 0.
        /// Before sending, it rounds the position amount and fills the order from GetOrderType,
        /// OnTradeReceived and GetRightDate. getSendResult then turns the reply into a SendResult.
        /// </summary>
        private void ExecuteSubmit()
        {
            if (_selectedDepartment == null)
                return;


            IRestRequest request = new RestRequest("Base/api/delivery?token=" + Client.getInstance().cliFile.sessionData.commtoken + "&elapsedTime=0", Method.POST);

            // OpenTime is written twice and the later assignment wins. The position leaves this
            // method holding UTC ticks as text, not the short time string.
            _position.OpenTime = DateTime.Now.ToShortTimeString();
            // AssetAmount is rounded to four decimal places, so 1.23456 becomes 1.2346.
            _position.AssetAmount = Math.Round(Position.AssetAmount, 4);
            Order._Type = GetOrderType();
            Order._TimeType = OnTradeReceived();
            Order._ValidityDate = GetRightDate();
            Position.OpenTime = DateTimeOffset.UtcNow.Ticks.ToString();
            // Needs a selected department; the method returns early when none is selected.
            request.AddParameter("departmentId", _selectedDepartment.DepartmentId);
            request.AddParameter("comment", _Comment);
            request.AddObject(Order);
            IRestResponse<IRestResponse> response = Client.Execute<IRestResponse>(request);
            SendResult result1 = Client.getInstance().getSendResult(response);

            // On ResultCode 0 the delivery popup opens and Shell navigates back one level. Any
            // other code leaves the page as it is.
            if (result1.ResultCode == 0)
            {
                PopupDisplay.OpenDelivery();
                Shell.Current.GoToAsync("..");
            }
        }

        /// <summary>
        /// Makes the same delivery post as ExecuteSubmit. Before it, the order is filled from the
        /// position with action type 0 and an absolute amount, then registered in the fixed-orders
        /// file. After it, on ResultCode 0, an alert is shown and the position and any transfer
        /// source order are updated.
        /// </summary>
        private void SendDelivery()
        {
            // Both order IDs are built from OpenTime before it is overwritten below, so they carry
            // the position's earlier value. Id is that value prefixed with otI.
            Order.OrigOrderId = Convert.ToString(Position.OpenTime);
            Order.Id = "otI" + Position.OpenTime;
            Order.FixedOrderActionType = 0;
            Order.Amount = Math.Abs(Position.AssetAmount);

            // The order is registered under the position's OrderID before the request is sent, so
            // it stays registered even if the server rejects the delivery.
            Client.getInstance().cliFile.FixedOrdersFile.Orders.Add(Position.OrderID, Order);

            IRestRequest request = new RestRequest("Base/api/delivery?token=" + Client.getInstance().cliFile.sessionData.commtoken + "&elapsedTime=0", Method.POST);

            _position.OpenTime = DateTime.Now.ToShortTimeString();
            _position.AssetAmount = Math.Round(Position.AssetAmount, 4);
            Order._Type = GetOrderType();
            Order._TimeType = OnTradeReceived();
            Order._ValidityDate = GetRightDate();
            _position.OpenTime = DateTimeOffset.UtcNow.Ticks.ToString();
            request.AddParameter("departmentId", _selectedDepartment.DepartmentId);
            request.AddParameter("comment", _Comment);
            request.AddObject(Order);
            IRestResponse<IRestResponse> response = Client.Execute<IRestResponse>(request);
            SendResult result1 = Client.getInstance().getSendResult(response);

            if (result1.ResultCode == 0)
            {
                UserDialogs.Instance.AlertAsync("PopupDisplayPage2", Client.connector.Localize("AppResourceMobile", "LBL_PENDING_DEL"), Client.connector.Localize("AppResourceMobile", "BTN_OK"), null);

                // Success leaves the position open but pending, with close time "Pending!", a zero
                // close rate and the localised delivery label as reason.
                Position.IsClosing = false;
                Position.IsClosed = false;
                Position.CloseTime = "Pending!";
                Position.CloseRate = 0;
                Position.CloseReason = Client.connector.Localize("AppResourceMobile", "LBL_DELIVERY");

                // For a transferred position, the source order looked up by SourcePosID gets this
                // position as its transfer destination.
                if (Position.TransferSourceData != null)
                {
                    TransferData tData = Position.TransferSourceData as TransferData;
                    FixedOrder order = Client.getInstance().cliFile.FixedOrdersFile.Orders[tData.SourcePosID] as FixedOrder;

                    if (order != null)
                    {
                        order.TransferDestData = Position;
                    }
                }

                // IndexOf of the matched symbol gives -1 when no symbol has the position's MWID.
                // That index is passed to the CREATED handlers.
                int index = Client.getInstance().cliFile.portfolioData.symbols.IndexOf(Client.getInstance().cliFile.portfolioData.symbols.Find(x => x.MWID == Position.MWID));
                Client.getInstance().callHandlers(ENUMCallType.CREATED, index);
            }
        }

        public List<DeliveryItem> SearchResults
        {
            get => searchResults;
            set
            {
                searchResults = value;
                OnPropertyChanged(nameof(SearchResults));
            }
        }

        private List<DeliveryItem> searchResults;

        /// <summary>
        /// Searches only when the text differs from the last query, and null counts as empty. The
        /// stored query keeps its case while the database receives it lowercased. Typing "Shirt"
        /// after "shirt" therefore searches again with the same "shirt", while repeating "Shirt"
        /// does not.
        /// </summary>
        private void ExecuteSearch(string SearchText)
        {
            query = query ?? "";
            SearchText = SearchText ?? "";
            if (SearchText != query)
            {
                query = SearchText;

                string v = query.ToLower();

                SearchResults = Client.getInstance().cliFile.DB.CartSearch(v);
            }
        }

        #endregion Methods

        #region PropertyBind

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction)
        {
            CollectionChanged?.Invoke(this, changeAction);
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion

        public override void OnCallBack()
        {

        }
    }

}
