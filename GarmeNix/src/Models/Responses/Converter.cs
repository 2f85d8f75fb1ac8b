/*
 * Holds one shared Json.NET settings object that reads "$id", "$ref" and "$type" properties as
 * ordinary data, not as metadata.
 */
namespace GarmeNix.Models.Responses
{
    using System;
    using Newtonsoft.Json;

    internal static class Converter
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore
        };
    }
}
