/*
 * Defines a bindable group of MWSymbol items whose setters raise change notifications, and a set
 * of plain classes that Newtonsoft.Json fills from nested JSON objects: links made of href
 * entries, an amount, payment methods, a card and an authorization result. The data classes have
 * no logic, since each property only reads and writes its backing field. When a JSON key is
 * absent, its reference field stays null and its value field stays at its default. Only Links
 * renames keys explicitly, and the other classes rely on their property names matching the JSON
 * keys.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Shapes;
using System.Xml.Serialization;
using Syncfusion.XForms.ComboBox;
using MvvmHelpers;
using Newtonsoft.Json;
using GarmeNix.Responses;

namespace GarmeNix.Models
{
    /// <summary>
    /// Each setter goes through SetProperty, which stores the value and raises PropertyChanged only
    /// when it differs from the current one, so bound views refresh just on real changes.
    /// </summary>
    public class MWGroup : BaseViewModel
    {
        string _title;
        /// <summary>
        /// new hides BaseViewModel's own Title rather than overriding it, so code that reads Title
        /// through a BaseViewModel reference gets the base value, not this field.
        /// </summary>
        public new string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        long _id;
        public long ID
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        bool _hasError;
        public bool HasError
        {
            get { return _hasError; }
            set { SetProperty(ref _hasError, value); }
        }

        bool _isRefreshing;
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetProperty(ref _isRefreshing, value); }
        }

        /// <summary>
        /// Assigning a new collection raises one change for Symbols, while
        /// ObservableRangeCollection lets callers add many symbols with a single collection-changed
        /// event.
        /// </summary>
        ObservableRangeCollection<MWSymbol> _symbols;
        public ObservableRangeCollection<MWSymbol> Symbols
        {
            get { return _symbols; }
            set { SetProperty(ref _symbols, value); }
        }

    }



    /// <summary>
    /// Self, TenantBrand and MerchantBrand each wrap a single href, so a JSON object shaped like
    /// {"href": "..."} maps onto any of them.
    /// </summary>
    public class Self
    {
        private string _href;
        public string href
        {
            get { return this._href; }
            set { this._href = value; }
        }
    }

    public class TenantBrand
    {
        private string _href;
        public string href
        {
            get { return this._href; }
            set { this._href = value; }
        }
    }

    public class MerchantBrand
    {
        private string _href;
        public string href
        {
            get { return this._href; }
            set { this._href = value; }
        }
    }

    public class Links
    {
        private Self _self;
        private TenantBrand _tenantBrand;
        private MerchantBrand _merchantBrand;
        private List<Cury> _curies;

        public Self self
        {
            get { return this._self; }
            set { this._self = value; }
        }

        /// <summary>
        /// C# names cannot contain a hyphen, so these keys are mapped by JsonProperty while self
        /// and curies match by name.
        /// </summary>
        [JsonProperty("tenant-brand")]
        public TenantBrand TenantBrand
        {
            get { return this._tenantBrand; }
            set { this._tenantBrand = value; }
        }

        [JsonProperty("merchant-brand")]
        public MerchantBrand MerchantBrand
        {
            get { return this._merchantBrand; }
            set { this._merchantBrand = value; }
        }

        public List<Cury> curies
        {
            get { return this._curies; }
            set { this._curies = value; }
        }

    }

    /// <summary>
    /// Has no members, so Newtonsoft.Json drops every field of the matching JSON object when
    /// deserializing into it; the same holds for MerchantAttributes and FormattedOrderSummary.
    /// </summary>
    public class MerchantDefinedData
    {
    }




    /// <summary>
    /// Pairs a currency code string with an integer amount; neither is converted or checked here.
    /// </summary>
    public class Amount
    {
        private string _currencyCode;
        private int _value;

        public string currencyCode
        {
            get { return this._currencyCode; }
            set { this._currencyCode = value; }
        }

        public int value
        {
            get { return this._value; }
            set { this._value = value; }
        }
    }

    public class MerchantAttributes
    {
    }
    /// <summary>
    /// card stays null when the JSON omits it; otherwise it keeps each string in the order
    /// received, duplicates included.
    /// </summary>
    public class PaymentMethods
    {
        private List<string> _card;

        public List<string> card
        {
            get { return this._card; }
            set { this._card = value; }
        }
    }
    public class FormattedOrderSummary
    {
    }

    /// <summary>
    /// One element of Links.curies; templated is a plain bool, so it reads as false when the key is
    /// missing.
    /// </summary>
    public class Cury
    {
        private string _name;
        private string _href;
        private bool _templated;

        public string name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public string href
        {
            get { return this._href; }
            set { this._href = value; }
        }

        public bool templated
        {
            get { return this._templated; }
            set { this._templated = value; }
        }

    }


    /// <summary>
    /// expiry and pan are kept as raw strings, so their format is whatever the JSON carried and
    /// nothing here parses or checks them.
    /// </summary>
    public class PaymentMethod
    {
        private string _expiry;
        private string _cardholderName;
        private string _name;
        private string _pan;

        public string expiry
        {
            get { return this._expiry; }
            set { this._expiry = value; }
        }

        public string cardholderName
        {
            get { return this._cardholderName; }
            set { this._cardholderName = value; }
        }

        public string name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public string pan
        {
            get { return this._pan; }
            set { this._pan = value; }
        }
    }

    /// <summary>
    /// success defaults to false, so a response without that key reads as unsuccessful; resultCode
    /// and resultMessage stay raw strings for the caller to interpret.
    /// </summary>
    public class AuthResponse
    {
        private string _authorizationCode;
        private bool _success;
        private string _resultCode;
        private string _resultMessage;
        private string _mid;
        private string _rrn;

        public string authorizationCode
        {
            get { return this._authorizationCode; }
            set { this._authorizationCode = value; }
        }

        public bool success
        {
            get { return this._success; }
            set { this._success = value; }
        }

        public string resultCode
        {
            get { return this._resultCode; }
            set { this._resultCode = value; }
        }

        public string resultMessage
        {
            get { return this._resultMessage; }
            set { this._resultMessage = value; }
        }

        public string mid
        {
            get { return this._mid; }
            set { this._mid = value; }
        }

        public string rrn
        {
            get { return this._rrn; }
            set { this._rrn = value; }
        }
    }

}
