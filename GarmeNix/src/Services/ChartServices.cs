using GarmeNix.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

[assembly: Dependency(typeof(JsonChartServices))]

namespace GarmeNix.Services
{
    /// <summary>
    /// Turns what the app hands the chart into text.
    /// </summary>
    public interface ISerializer
    {
        string Serialize(object value);
    }

    /// <summary>
    /// Reads the chart's messages.
    /// </summary>
    public interface IJsonService
    {
        /// <summary>
        /// The symbol a chart message carries, as JSON: its "symbol" object, else the message itself.
        /// </summary>
        string Json2Mw(string message);
    }

    /// <summary>
    /// The phone's folders (Android's download folder).
    /// </summary>
    public interface IPathService
    {
        string DownloadFolder { get; }
    }

    /// <summary>
    /// The chart's messages are JSON: an action and the symbol it concerns.
    /// </summary>
    public class JsonChartServices : ISerializer, IJsonService
    {
        public string Serialize(object value) => JsonConvert.SerializeObject(value);

        public string Json2Mw(string message)
        {
            var parsed = JToken.Parse(message);
            return ((parsed as JObject)?["symbol"] ?? parsed).ToString();
        }
    }
}
