/*
 * Holds an account statement date range and the rows returned for it. The constructor sets both
 * dates to today and subscribes to GetStatementReport messages from ClientSession. Each message
 * replaces the contents of History with the delivered rows. OnCallBack only sends the request over
 * App.TcpClient, so History changes when the reply message arrives, not when OnCallBack returns.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarmeNix.Common;
using GarmeNix.Responses;
using GarmeNix.Services;

namespace GarmeNix.ViewsModels
{
    public class StatementsViewModel: ViewModels.BaseViewModel
    {
        private string result;
        private DateTime _FDate;
        private DateTime _TDate;
        private ObservableCollection<OpenPosition> _Positions;

        private bool _WithCanclledOrders;
		public event PropertyChangedEventHandler PropertyChanged;
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		/// <summary>
		/// Neither date setter raises a change notification, so bindings do not see changes made
		/// from code.
		/// </summary>
		public DateTime FDate
		{
            get { return _FDate; }
            set
            {
                if (_FDate != value)
                {
                    _FDate = value;    
                }
            }
        }
        public DateTime TDate
        {
            get { return _TDate; }
            set
            {
                if (_TDate != value)
                {
                    _TDate = value;
                }
            }
        }
        public StatementsViewModel()
        {
            History = new ObservableCollection<AccountHistory>();
            // The default range covers only the current day.
            _FDate = _TDate = DateTime.Today;
            Xamarin.Forms.MessagingCenter.Subscribe<ClientSession, System.Collections.Generic.List<AccountHistory>>(this, "GetStatementReport", (s, rows) =>
            {
                // Clears, then adds one row at a time, so an empty reply leaves History empty and
                // bindings see a reset followed by single adds.
                History.Clear();
                foreach (var row in rows)
                    History.Add(row);
            });
        }
       
        public ObservableCollection<OpenPosition> Positions {
            get { return this._Positions; }
			set
            {
				if (this._Positions != value)
				{
					this._Positions = value;
				}

            }
        }

        public ObservableCollection<AccountHistory> History { get; }

        public bool WithCanclledOrders
        {
            get { return _WithCanclledOrders; }
            set
            {
                if (_WithCanclledOrders != value)
                {
                    _WithCanclledOrders = value;
                    OnPropertyChanged("WithCanclledOrders");
                    OnPropertyChanged("Col3Title");
                    OnPropertyChanged("Col4Title");
                    OnPropertyChanged("History");
                    PropChange();
                }
            }
        }

        /// <summary>Asks for the statement of the selected account from FDate to TDate; the reply fills History.</summary>
        public override async void OnCallBack()
        {
            // With no login response the user id converts to 0, and with no selected account the
            // account id is null. Both dates are sent in yyyy-MM-dd form.
            App.TcpClient.GetStatementReport(Convert.ToInt64(App.TcpClient.LoginResponse?.UserId), VFXClientSession.SelectedAccount?.AccID.ToString(), FDate.ToString("yyyy-MM-dd"), TDate.ToString("yyyy-MM-dd"));
        }

        #region INotifyPropertyChanged Implementation
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction) => CollectionChanged?.Invoke(this, changeAction);
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        #endregion
    }
}
