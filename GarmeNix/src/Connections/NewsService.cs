using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNix.Responses;
using Newtonsoft.Json.Linq;

namespace GarmeNix.Connections
{
    /// <summary>
    /// The news the dealing server holds: asked for through the session, then searched by title.
    /// </summary>
    public class NewsService
    {
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);

        List<JObject> items = new List<JObject>();

        /// <summary>
        /// The server's news dated from one day to another; none when it does not answer in time.
        /// </summary>
        public IEnumerable<News> GetNews(DateTime from, DateTime to)
        {
            var reply = App.TcpClient.Ask(App.TcpClient.GetNews);
            try
            {
                items = reply.Wait(Timeout) ? JArray.Parse(reply.Result).OfType<JObject>().ToList() : new List<JObject>();
            }
            catch (AggregateException)
            {
                items = new List<JObject>();
            }
            items = items.Where(n => (DateTime)n["Time"] >= from && (DateTime)n["Time"] <= to).ToList();
            return items.Select(n => n.ToObject<News>());
        }

        /// <summary>
        /// The news last fetched whose title holds the query, ignoring case; all of them for an
        /// empty query.
        /// </summary>
        public IEnumerable<News> NewsSearch(string query) =>
            items.Where(n => string.IsNullOrEmpty(query) || ((string)n["Title"] ?? "").IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0)
                 .Select(n => n.ToObject<News>());
    }
}
