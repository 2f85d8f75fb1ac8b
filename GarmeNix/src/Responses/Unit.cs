/*
 * Maps a JSON object with keys ID, Factor and Desc onto a unit's id, exact decimal factor and
 * description.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace GarmeNix.Responses
{
    public partial class Unit
    {
        [JsonProperty("ID")]
        public long Id { get; set; }

        [JsonProperty("Factor")]
        public decimal Factor { get; set; }

        [JsonProperty("Desc")]
        public string Desc { get; set; }
    }
}
