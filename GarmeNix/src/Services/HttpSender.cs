using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace GarmeNix.Services
{
    /// <summary>
    /// Asks the web paths of the server the session logged in to, with the request's fields as the
    /// query, and reads the JSON answer.
    /// </summary>
    public class HttpSender
    {
        public static HttpSender CreateInstance() => new HttpSender();

        /// <summary>
        /// The object's set fields as a query: name=value pairs joined by '&amp;', values escaped.
        /// </summary>
        public static string CreateHttpContent(object request) =>
            string.Join("&", JObject.FromObject(request).Properties()
                .Where(p => p.Value.Type != JTokenType.Null)
                .Select(p => p.Name + "=" + Uri.EscapeDataString(p.Value.ToString())));

        /// <summary>
        /// The answer to Base/api/ + the request's path and query, or the default when there is
        /// none.
        /// </summary>
        public async Task<T> GetResponseAsync<T>(string requestUri)
        {
            var request = new RestRequest("Base/api/" + requestUri + "&token=" + Client.getInstance().cliFile.sessionData.commtoken, Method.GET);
            var response = await Client.ExecuteAsync(request);
            return response.IsSuccessful ? JsonConvert.DeserializeObject<T>(response.Content) : default;
        }
    }
}
