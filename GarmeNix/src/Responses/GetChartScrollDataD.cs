/*
 * Wraps a JSON reply whose single "d" key holds a string, kept in a private field by a set-only
 * property.
 */
namespace GarmeNix.Responses
{
    using Newtonsoft.Json;


    public class GetChartScrollDataD
    {
        private string dField;

        [JsonProperty("d")]
        public string D
        {
            set
            {
                this.dField = value;
            }
        }
    }

}
