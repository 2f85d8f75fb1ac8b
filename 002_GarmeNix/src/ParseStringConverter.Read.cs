using System;
using Newtonsoft.Json;

namespace GarmeNix
{
    internal partial class ParseStringConverter
    {
        /// <summary>
        /// Reads a whole number that the server sends as text, e.g. "42", and writes it back as text.
        /// </summary>
        public override bool CanConvert(Type t) => t == typeof(long) || t == typeof(long?);

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            var value = serializer.Deserialize<string>(reader);
            if (long.TryParse(value, out long number))
                return number;
            throw new JsonSerializationException("Cannot read \"" + value + "\" as a whole number");
        }

        public override void WriteJson(JsonWriter writer, object untypedValue, JsonSerializer serializer)
        {
            if (untypedValue == null)
                serializer.Serialize(writer, null);
            else
                serializer.Serialize(writer, ((long)untypedValue).ToString());
        }
    }
}
