/*
 * Models the login reply as Json.NET sees it: session and gateway identifiers, user and company
 * details, settings flags and the selected client, each property tied to its JSON key. Several
 * flags arrive as strings, and three numeric fields go through ParseStringConverter instead of
 * default number handling. The empty partial Client declared alongside is the type of both Client
 * and SelectedAccountObject.
 */
namespace GarmeNix
{
    using System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class LoginResponse
    {
        /// <summary>
        /// A public field with no attribute, so Json.NET maps it under its own name, ClientTree.
        /// </summary>
        public Responses.ClientTree ClientTree;

        [JsonProperty("SymbolsTicks")]
        public object[] SymbolsTicks { get; set; }

        [JsonProperty("sessionid")]
        public string Sessionid { get; set; }

        [JsonProperty("VersionInfo")]
        public VersionInfo VersionInfo { get; set; }

        [JsonProperty("SystemLockInfo")]
        public SystemLockInfo SystemLockInfo { get; set; }

        [JsonProperty("FirstWhiteLabel")]
        public string FirstWhiteLabel { get; set; }

        [JsonProperty("WLID")]
        public string Wlid { get; set; }

        [JsonProperty("CheckWhiteLabel")]
        public bool CheckWhiteLabel { get; set; }

        [JsonProperty("Password")]
        public string Password { get; set; }

        [JsonProperty("Username")]
        public string Username { get; set; }

        /// <summary>
        /// Under Converter.Settings this DateTime is filled by IsoDateTimeConverter, and a time
        /// with no offset is taken as UTC.
        /// </summary>
        [JsonProperty("LastTickTime")]
        public DateTime LastTickTime { get; set; }

        [JsonProperty("SelectedAccount")]
        public int SelectedAccount { get; set; }

        [JsonProperty("SelectedAccountObject")]
        public Client SelectedAccountObject { get; set; }

        [JsonProperty("Name")]
        public long Name { get; set; }

        [JsonProperty("ServicePath")]
        public string ServicePath { get; set; }

        [JsonProperty("GWSessionID")]
        public string GwSessionId { get; set; }

        [JsonProperty("IP")]
        public string Ip { get; set; }

        /// <summary>
        /// Kept as a string, so the session start is not turned into a date.
        /// </summary>
        [JsonProperty("SessionDateStart")]
        public string SessionDateStart { get; set; }

        [JsonProperty("CompanyName")]
        public string CompanyName { get; set; }

        [JsonProperty("UserType")]
        public long UserType { get; set; }

        [JsonProperty("Client")]
        public Client Client { get; set; }

        [JsonProperty("AlreadyLoggedOn")]
        public bool AlreadyLoggedOn { get; set; }

        [JsonProperty("UserId")]
        public string UserId { get; set; }

        [JsonProperty("DemoClient")]
        public string DemoClient { get; set; }

        [JsonProperty("FName")]
        public string FName { get; set; }

        [JsonProperty("SName")]
        public string SName { get; set; }

        [JsonProperty("TName")]
        public string TName { get; set; }

        [JsonProperty("LName")]
        public string LName { get; set; }

        [JsonProperty("Sms")]
        public string Sms { get; set; }

        /// <summary>
        /// Unlike DemoAccount.ReadOnly, this flag is text, so comparisons must use the exact string
        /// found in the JSON.
        /// </summary>
        [JsonProperty("isReadOnly")]
        public string IsReadOnly { get; set; }

        [JsonProperty("SchSms")]
        public string SchSms { get; set; }

        [JsonProperty("AlertSms")]
        public string AlertSms { get; set; }

        /// <summary>
        /// A double, so fractional offsets are kept rather than truncated.
        /// </summary>
        [JsonProperty("GMTOffset")]
        public double GmtOffset { get; set; }

        [JsonProperty("SvrGMT")]
        public string SvrGmt { get; set; }

        [JsonProperty("ClientType")]
        public string ClientType { get; set; }

        [JsonProperty("EnableNews")]
        public string EnableNews { get; set; }

        [JsonProperty("PublicSlideNews")]
        public string PublicSlideNews { get; set; }

        [JsonProperty("PrivateSlideNews")]
        public string PrivateSlideNews { get; set; }

        /// <summary>
        /// The attribute routes this value through ParseStringConverter rather than Json.NET's
        /// built-in number reading; the same holds for the next two properties.
        /// </summary>
        [JsonProperty("TermsAccepted")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long TermsAccepted { get; set; }

        [JsonProperty("CommCalcType")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long CommCalcType { get; set; }

        [JsonProperty("RequireChangePassword")]
        [JsonConverter(typeof(ParseStringConverter))]
        public long RequireChangePassword { get; set; }

        [JsonProperty("DealerTreePriv")]
        public long DealerTreePriv { get; set; }

        [JsonProperty("BOPercent")]
        public long BoPercent { get; set; }

        [JsonProperty("DeptID")]
        public string DeptId { get; set; }

        /// <summary>
        /// No JsonProperty attribute, so it is read and written under the name GWStep.
        /// </summary>
        public long GWStep { get; set; }
    }
    public partial class Client
    {
    }
}
