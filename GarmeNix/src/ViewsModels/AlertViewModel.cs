/*
 * Backs the page for creating or editing a price alert on an FX or PM symbol. The constructors
 * pick the symbol: the first tradable one, a given one, or the one matching an existing alert's
 * MWID. They also flag whether that symbol has a rate and fill the BID/MID/ASK lists. CreateAlert
 * deletes the edited alert locally and on the server. It then posts a new alert built from the
 * symbol, the chosen condition and the rounded price, stores it in SQLite with the server's ID and
 * closes the page. After OnCallBack, each symbol change reruns CheckPrices to colour the entered
 * price against the live rate.
 */
using Plugin.FirebasePushNotification;
using RestSharp;
using SqliteDB;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix.ViewsModels
{
    public class AlertViewModel : GarmeNix.ViewModels.BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Only symbols with a non-empty name and a Type of FX or PM are offered. The list is
        /// rebuilt from the client's portfolio on every read.
        /// </summary>
        public List<MWSymbol> Symbols => Client.getInstance().cliFile.portfolioData.symbols.Where(x => x.Name != "" && (x.Type == "FX" || x.Type == "PM")).ToList();
        public bool HasError { set => hasError = value; }

        public string ErrorText { set => errorText = value; }
        public System.Drawing.Color PriceColor { set => priceColor = value; }
        private bool hasError;
        private string errorText;
        private System.Drawing.Color priceColor;
        public int PipLocation
        {
            set => _PipLocation = value;
        }
        private int _PipLocation;
        public double StepValue
        {
            set => _StepValue = value;
        }
        private double _StepValue;

        private int selectedIndex;
        private int _AlertSelectedIndex;

        public ObservableCollection<string> Conditions;

        private MWSymbol symbol;

        public MWSymbol Symbol
        {
            get => symbol;
            // Assigning a different symbol resets selectedIndex to 1, the MID entry of Collection.
            // Assigning the same symbol changes nothing.
            set
            {
                if (symbol == value)
                {
                    return;
                }

                symbol = value;
                selectedIndex = 1;
            }
        }

        private string Condition;

        public Alert SelectedAlert;
        #endregion Properties

        #region Commands
        public ICommand CreateAlertCommand { get; }
        #endregion Commands

        #region Constructor
        public AlertViewModel(MWSymbol symbol) : this()
        {
            this.symbol = symbol;
            NewAlert = true;
            UpdatePage();
        }

        public void UpdatePage()
        {
            // New alerts take the first condition, BID. An existing alert maps Type 0 to BID, 1 to
            // MID and any other value to ASK. Conditions must already be filled, which the chained
            // parameterless constructor does before this runs.
            Condition = NewAlert ? Conditions[0] : (SelectedAlert.Type == 0) ? "BID" : (SelectedAlert.Type == 1) ? "MID" : "ASK";
        }

        public AlertViewModel()
        {
            // Defaults to the first tradable symbol and records an error state when that symbol
            // has no rate.
            symbol = Symbols.FirstOrDefault();
            SelectedAlert = null;
            if (symbol.Rate == null)
            {
                hasError = true;
                errorText = "This symbol does not have a rate!";
            }
            else
            {
                hasError = false;
                errorText = "";
            }
            PriceColor = System.Drawing.Color.White;

            CreateAlertCommand = new Command(CreateAlert);

            Collection = new ObservableCollection<String>() { "BID", "MID", "ASK" };
            Conditions = new ObservableCollection<string>()
            {
                "BID",
                "MID",
                "ASK"
            };
        }

        /// <summary>
        /// Builds the page for an existing alert by finding its symbol through MWID. FillData then
        /// copies the saved price and condition.
        /// </summary>
        public AlertViewModel(Alert alert)
        {
            if (alert == null)
            {
                this.Symbol = null;
            }
            else
            {
                this.Symbol = Symbols.Find(x => x.MWID == alert.MWID);
            }
            SelectedAlert = alert;
            // When alert is null, or its MWID matches no symbol, symbol is null and this check
            // reports an error.
            if (symbol?.Rate == null)
            {
                hasError = true;
                errorText = "This symbol does not have a rate!";
            }
            else
            {
                hasError = false;
                errorText = "";
            }
            PriceColor = System.Drawing.Color.White;

            CreateAlertCommand = new Command(CreateAlert);

            Collection = new ObservableCollection<String>() { "BID", "MID", "ASK" };
            Conditions = new ObservableCollection<string>()
            {
                "BID",
                "MID",
                "ASK"
            };
            FillData(alert);
        }

        public void FillData(Alert alert)
        {
            SelectedAlert = alert;
            if (alert != null)
            {
                PriceValue = (decimal)(alert.Value);
                // IndexOf gives -1 when the stored condition is none of BID, MID or ASK.
                SelectedIndex = Collection.IndexOf(alert.Condition);
            }
            else
            {
                SelectedIndex = 1;
            }
        }


        #endregion Constructor

        #region Properties

        public ObservableCollection<string> Collection { get; }
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                selectedIndex = value;
            }
        }

        public int AlertSelectedIndex
        {
            set
            {
                _AlertSelectedIndex = value;
            }
        }

        public decimal PriceValue { get; set; }

        private bool NewAlert;


        #endregion Properties


        #region Methods

        /// <summary>
        /// Replaces an edited alert or creates a new one. The old alert is removed from the local
        /// database and deleted on the server with the comm token. A new alert is then posted,
        /// saved locally under the ID the server returns, and the page is popped.
        /// </summary>
        private void CreateAlert()
        {
            if (SelectedAlert != null)
            {
                var dcalerts = new DataBaseManager();
                dcalerts.Delete(SelectedAlert);

                var deleteRequest = new RestRequest("/Base/api/Alerts?alertId=" + SelectedAlert.ID + "&token=" + Client.getInstance().cliFile.sessionData.commtoken, Method.DELETE);

                deleteRequest.OnBeforeDeserialization = resp => { resp.ContentType = "application/json"; };

                IRestResponse<Responses.SendResult> response = Client.Execute<Responses.SendResult>(deleteRequest);
            }

            IRestRequest request = new RestRequest("Base/api/Alerts?token=" + Client.getInstance().cliFile.sessionData.commtoken, Method.POST);

            // Rounds the price to _PipLocation decimals, then keeps only the digits after the
            // point. With _PipLocation 3 and 1.2, the string is "1.2", so index starts as "2" and
            // is padded with zeros to "200". With _PipLocation 7 and 1.23456789, rounding gives
            // 1.2345679 and index is cut to its first five digits, "23456". A string with no
            // point, such as "5", leaves index empty.
            decimal y = Math.Round(Convert.ToDecimal(PriceValue), Convert.ToInt32(_PipLocation));
            string x = y.ToString(System.Globalization.CultureInfo.InvariantCulture);

            string index = "";
            if (x.Contains('.'))
            {
                string[] kj = x.Split('.');
                if (kj.Length > 1)
                {
                    index = kj[1];
                    if (index.Length > 5)
                    {
                        index = index.Substring(0, 5);
                    }
                    else
                    {
                        for (int i = index.Length; i < Convert.ToInt32(_PipLocation); i++)
                        {
                            index = index + 0;
                        }
                    }
                }
                else
                {
                    for (int i = index.Length; i < Convert.ToInt32(_PipLocation); i++)
                    {
                        index = index + 0;
                    }
                }

            }

            // index carries only the fractional digits of the rounded price, not the whole number.
            var alert = new Alert(symbol, Collection[selectedIndex], index);

            SqliteDB.DataBaseManager dc = new SqliteDB.DataBaseManager();


            request.AddObject(alert);
            IRestResponse<SendResult> response1 = Client.Execute<SendResult>(request);
            SendResult result = response1.Data;

            // A transport error or an unparsable body becomes ResultCode 3, so the code below
            // always has a result to read.
            if (response1.ResponseStatus == ResponseStatus.Error || result == null)
            {
                result = new SendResult
                {
                    ResultCode = 3
                };
            }
            // The server ID is set before InsertOrReplace, so the stored row carries it.
            alert.ID = result.ResultTag;
            int result2 = dc.InsertOrReplace(alert);

            // The page closes whatever the outcome. Only ResultCode 0 triggers a fetch of updates
            // since the session's lastUpdates marker.
            Shell.Current.Navigation.PopAsync(true);

            if (result.ResultCode == 0)
            {
                _ = Client.getInstance().GetUpdates(Client.getInstance().cliFile.sessionData.lastUpdates);
            }
        }

        public void Symbol_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            CheckPrices();
        }

        /// <summary>
        /// Compares PriceValue with the symbol's current rate, picked by getMwTitleIndex. A higher
        /// price turns PriceColor green and a lower one turns it red; an equal price keeps the
        /// previous colour. A symbol without a rate sets the error state instead.
        /// </summary>
        private void CheckPrices()
        {
            if (Symbol.Rate == null)
            {
                hasError = true;
                errorText = "This symbol does not have a rate!";
            }
            else
            {
                hasError = false;
                errorText = "";
                var closeValue = (symbol == null) ? 0 : Convert.ToDecimal(Symbol.Rate.GetRateValue(Client.getInstance().getMwTitleIndex()));
                if ((decimal)PriceValue > closeValue)
                {
                    PriceColor = System.Drawing.Color.Green;
                }
                else if ((decimal)PriceValue < closeValue)
                {
                    PriceColor = System.Drawing.Color.Red;
                }
            }
        }

        public override void OnCallBack()
        {
            // Subscribes to the symbol's changes so every rate update reruns CheckPrices. Each
            // call adds the handler again.
            symbol.PropertyChanged += Symbol_PropertyChanged;
        }

        #endregion Methods

    }
}
