using System;
using Newtonsoft.Json;

namespace GarmeNix
{
    /// <summary>
    /// A number that the server sends as a JSON string is read as a long, and written back as one.
    /// </summary>
    internal partial class ParseStringConverter
    {
        public override bool CanConvert(Type t) => t == typeof(long) || t == typeof(long?);

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            var value = serializer.Deserialize<string>(reader);
            if (long.TryParse(value, out long l))
                return l;
            throw new JsonSerializationException("Cannot read \"" + value + "\" as a number.");
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value?.ToString());
        }
    }
}
