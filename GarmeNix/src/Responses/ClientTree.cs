/*
 * Holds one client record read from JSON with Newtonsoft.Json. Each [JsonProperty] name maps a key
 * onto a set-only property, and the setter stores the value in a private field unchanged.
 * ChildClients nests further ClientTree objects keyed by a long, so a whole hierarchy of clients
 * is built in one deserialization pass. Keys absent from the JSON leave their fields at the
 * defaults: null, 0 or false.
 */
using System.Xml.Serialization;

namespace GarmeNix.Responses
{
    using Newtonsoft.Json;


    public partial class ClientTree
    {
        /// <summary>
        /// Stays null when the JSON has no Accounts key, while an empty JSON array gives a
        /// zero-length array instead.
        /// </summary>
        private Account[] accountsField;

        /// <summary>
        /// Typed object, like ClientParams, Parent, SymbolParam and AccountsInfo, so
        /// Newtonsoft.Json stores a nested JSON object or array here as a JObject or JArray token,
        /// and a plain value as its primitive type.
        /// </summary>
        private object alertsField;

        /// <summary>
        /// Each value is another ClientTree, so the JSON can nest clients to any depth. Nothing
        /// here checks that the long key matches the child's own ClientID.
        /// </summary>
        private ObservableDictionary<long, ClientTree> childClientsField;

        private bool enableInterestField;

        private string fullNameField;

        /// <summary>
        /// As with the other long and bool fields, a JSON null for this key makes Newtonsoft.Json
        /// throw, since a non-nullable value type cannot hold it. A missing key leaves 0.
        /// </summary>
        private long liqPointField;

        private long liqTypeField;

        private object clientParamsField;

        /// <summary>
        /// Filled from the "Parent" key as a raw JSON value, while parentIDField comes from
        /// "ParentID" as a number. The two are not linked or cross-checked here.
        /// </summary>
        private object parentField;

        private object symbolParamField;

        /// <summary>
        /// Filled from "ComCalcType". commCalcTypeField comes from the separate "CommCalcType" key,
        /// and the two are stored independently, so either can be set without the other.
        /// </summary>
        private long comCalcTypeField;

        private long clientIDField;


        private long parentIDField;


        private string userNameField;

        private long clientTypeField;

        private string passwordField;

        private string phoneField;

        private string emailField;

        private string addressField;

        private string countryField;

        private string firstNameField;

        private string secondNameField;

        private string thirdNameField;

        private string lastNameField;

        private string mobileField;

        private string telFaxField;

        private string popField;

        private string faxField;

        private bool demoField;

        private bool readOnlyField;

        /// <summary>
        /// Held as a long, not a bool, so whatever number the JSON sends is kept as is. The same
        /// goes for bOPercentField below.
        /// </summary>
        private long forceChangePWField;

        private long bOPercentField;

        private long commCalcTypeField;

        private object accountsInfoField;

        /// <summary>
        /// Assigns the deserialized array reference directly, with no copy or filtering in the
        /// setter.
        /// </summary>
        [JsonProperty("Accounts")]
        public Account[] Accounts
        {
            set
            {
                this.accountsField = value;
            }
        }

        [JsonProperty("Alerts")]
        public object Alerts
        {
            set
            {
                this.alertsField = value;
            }
        }

        /// <summary>
        /// Replaces the whole dictionary reference on each set, so children from an earlier
        /// assignment are not merged with the new ones.
        /// </summary>
        [JsonProperty("ChildClients")]
        public ObservableDictionary<long, ClientTree> ChildClients
        {
            set
            {
                this.childClientsField = value;
            }
        }

        [JsonProperty("EnableInterest")]
        public bool EnableInterest
        {
            set
            {
                this.enableInterestField = value;
            }
        }

        [JsonProperty("FullName")]
        public string FullName
        {
            set
            {
                this.fullNameField = value;
            }
        }

        [JsonProperty("LiqPoint")]
        public long LiqPoint
        {
            set
            {
                this.liqPointField = value;
            }
        }

        [JsonProperty("LiqType")]
        public long LiqType
        {
            set
            {
                this.liqTypeField = value;
            }
        }

        [JsonProperty("ClientParams")]
        public object ClientParams
        {
            set
            {
                this.clientParamsField = value;
            }
        }

        [JsonProperty("Parent")]
        public object Parent
        {
            set
            {
                this.parentField = value;
            }
        }

        [JsonProperty("SymbolParam")]
        public object SymbolParam
        {
            set
            {
                this.symbolParamField = value;
            }
        }

        [JsonProperty("ComCalcType")]
        public long ComCalcType
        {
            set
            {
                this.comCalcTypeField = value;
            }
        }

        /// <summary>
        /// The C# name differs in casing from the "ClientID" key. The attribute, not the property
        /// name, decides which key fills it, as with ParentId and ForceChangePw.
        /// </summary>
        [JsonProperty("ClientID")]
        public long ClientId
        {
            set
            {
                this.clientIDField = value;
            }
        }

        [JsonProperty("ParentID")]
        public long ParentId
        {
            set
            {
                this.parentIDField = value;
            }
        }

        [JsonProperty("UserName")]
        public string UserName
        {
            set
            {
                this.userNameField = value;
            }
        }

        [JsonProperty("ClientType")]
        public long ClientType
        {
            set
            {
                this.clientTypeField = value;
            }
        }

        /// <summary>
        /// Stored exactly as it arrives in the JSON string, with no transformation in the setter.
        /// </summary>
        [JsonProperty("Password")]
        public string Password
        {
            set
            {
                this.passwordField = value;
            }
        }


        [JsonProperty("Phone")]
        public string Phone
        {
            set
            {
                this.phoneField = value;
            }
        }


        [JsonProperty("Email")]
        public string Email
        {
            set
            {
                this.emailField = value;
            }
        }


        [JsonProperty("Address")]
        public string Address
        {
            set
            {
                this.addressField = value;
            }
        }


        [JsonProperty("Country")]
        public string Country
        {
            set
            {
                this.countryField = value;
            }
        }


        [JsonProperty("FirstName")]
        public string FirstName
        {
            set
            {
                this.firstNameField = value;
            }
        }


        [JsonProperty("SecondName")]
        public string SecondName
        {
            set
            {
                this.secondNameField = value;
            }
        }


        [JsonProperty("ThirdName")]
        public string ThirdName
        {
            set
            {
                this.thirdNameField = value;
            }
        }


        /// <summary>
        /// Mapped from "lastName" with a lower-case l, unlike the capitalised keys around it. Keep
        /// the attribute as written if the property is renamed.
        /// </summary>
        [JsonProperty("lastName")]
        public string LastName
        {
            set
            {
                this.lastNameField = value;
            }
        }


        [JsonProperty("Mobile")]
        public string Mobile
        {
            set
            {
                this.mobileField = value;
            }
        }

        [JsonProperty("TelFax")]
        public string TelFax
        {
            set
            {
                this.telFaxField = value;
            }
        }


        [JsonProperty("Pop")]
        public string Pop
        {
            set
            {
                this.popField = value;
            }
        }


        [JsonProperty("Fax")]
        public string Fax
        {
            set
            {
                this.faxField = value;
            }
        }


        [JsonProperty("Demo")]
        public bool Demo
        {
            set
            {
                this.demoField = value;
            }
        }


        /// <summary>
        /// The JSON key carries an underscore ("Read_Only"), and the attribute maps it onto
        /// ReadOnly.
        /// </summary>
        [JsonProperty("Read_Only")]
        public bool ReadOnly
        {
            set
            {
                this.readOnlyField = value;
            }
        }


        [JsonProperty("ForceChangePW")]
        public long ForceChangePw
        {
            set
            {
                this.forceChangePWField = value;
            }
        }

        [JsonProperty("BOPercent")]
        public long BoPercent
        {
            set
            {
                this.bOPercentField = value;
            }
        }

        [JsonProperty("CommCalcType")]
        public long CommCalcType
        {
            set
            {
                this.commCalcTypeField = value;
            }
        }

        [JsonProperty("AccountsInfo")]
        public object AccountsInfo
        {
            set
            {
                this.accountsInfoField = value;
            }
        }


    }
}
