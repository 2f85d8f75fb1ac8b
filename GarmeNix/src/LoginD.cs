/*
 * Holds the single string carried under the JSON key d.
 */
namespace GarmeNix
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    public class LoginD
    {
        [JsonProperty("d")]
        public string D { get; set; }
    }
}
