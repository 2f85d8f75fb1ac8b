using System.Collections.Generic;
using Newtonsoft.Json;

namespace GarmeNix.Helpers
{
    public static class JsonHelpers
    {
        /// <summary>
        /// A JSON array read into a list of T; empty text gives an empty list.
        /// </summary>
        public static List<T> DeserializeList<T>(string json)
        {
            return string.IsNullOrWhiteSpace(json) ? new List<T>() : JsonConvert.DeserializeObject<List<T>>(json);
        }

        /// <summary>The value as JSON text.</summary>
        public static string ToString(object value) => JsonConvert.SerializeObject(value);
    }
}
