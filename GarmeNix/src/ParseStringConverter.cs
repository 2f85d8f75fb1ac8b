/*
 * Keeps one shared instance of this Json.NET converter, whose class is declared partially here.
 */
using Newtonsoft.Json;

namespace GarmeNix
{
    internal partial class ParseStringConverter : JsonConverter
    {
        public static readonly ParseStringConverter Singleton = new ParseStringConverter();
    }
}
