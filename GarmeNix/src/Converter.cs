/*
 * Holds one Json.NET settings object that leaves date strings as text until a DateTime member
 * needs them.
 */
namespace GarmeNix
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System;
    using System.Globalization;
    internal static class Converter
    {
        /// <summary>
        /// AssumeUniversal makes a timestamp with no offset read as UTC.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new IsoDateTimeConverter {DateTimeStyles = DateTimeStyles.AssumeUniversal}
            },
        };
    }
}
