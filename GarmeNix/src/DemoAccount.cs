/*
 * Models one demo account record for Json.NET, pairing each C# property with the exact JSON name
 * it is read from and written to.
 */
namespace GarmeNix
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class DemoAccount
    {
        [JsonProperty("ClientID")]
        public long ClientId { get; set; }

        [JsonProperty("ParentID")]
        public long ParentId { get; set; }

        [JsonProperty("UserName")]
        public string UserName { get; set; }

        [JsonProperty("ClientType")]
        public long ClientType { get; set; }

        [JsonProperty("Password")]
        public string Password { get; set; }

        [JsonProperty("Phone")]
        public long Phone { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("Address")]
        public string Address { get; set; }

        [JsonProperty("Country")]
        public string Country { get; set; }

        [JsonProperty("FirstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Properties typed object accept any JSON token: null stays null, a plain value becomes
        /// its primitive, and an object or array becomes a Json.NET token tree.
        /// </summary>
        [JsonProperty("SecondName")]
        public object SecondName { get; set; }

        [JsonProperty("ThirdName")]
        public object ThirdName { get; set; }

        /// <summary>
        /// Written as lowercase-first lastName, unlike its neighbours; on reading, Json.NET also
        /// falls back to a case-insensitive name match.
        /// </summary>
        [JsonProperty("lastName")]
        public object LastName { get; set; }

        [JsonProperty("Mobile")]
        public object Mobile { get; set; }

        [JsonProperty("TelFax")]
        public object TelFax { get; set; }

        [JsonProperty("Pop")]
        public object Pop { get; set; }

        [JsonProperty("Fax")]
        public object Fax { get; set; }

        [JsonProperty("Demo")]
        public bool Demo { get; set; }

        /// <summary>
        /// The JSON name carries an underscore, so only this attribute links it to ReadOnly.
        /// </summary>
        [JsonProperty("Read_Only")]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// A number, not a bool, so any integer the JSON sends is kept as is.
        /// </summary>
        [JsonProperty("ForceChangePW")]
        public long ForceChangePw { get; set; }

        [JsonProperty("BOPercent")]
        public long BoPercent { get; set; }

        [JsonProperty("CommCalcType")]
        public long CommCalcType { get; set; }

        [JsonProperty("AccountsInfo")]
        public object AccountsInfo { get; set; }
    }
}
