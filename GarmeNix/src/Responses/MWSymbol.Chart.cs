using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    /// <summary>
    /// The order ticket a chart message refers to, and the login the symbol trades under.
    /// </summary>
    public partial class MWSymbol
    {
        [JsonProperty("Entry")]
        public long Entry { get; set; }

        [JsonProperty("Login")]
        public string Login { get; set; }
    }
}
