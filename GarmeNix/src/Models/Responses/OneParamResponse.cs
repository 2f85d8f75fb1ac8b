/*
 * Maps the JSON property "d" to D, which is readable only inside this class.
 */
using Newtonsoft.Json;
using GarmeNix.Models;

namespace GarmeNix.Models.Responses
{
    public class OneParamResponse
    {
        [JsonProperty("d")]
        public string D { private get; set; }
    }
}
