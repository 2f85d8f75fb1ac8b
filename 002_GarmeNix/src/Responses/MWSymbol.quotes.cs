using System.Collections.Generic;
using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class MWSymbol
    {
        /// <summary>When the symbol's trading week opens and closes, as the server sends them.</summary>
        [JsonProperty("WeeklyOpeningSession")] public string WeeklyOpeningSession { get; set; }
        [JsonProperty("WeeklyClosingSession")] public string WeeklyClosingSession { get; set; }

        /// <summary>A symbol with no opening session trades round the clock: "24H".</summary>
        [JsonIgnore] public string FormatedWeeklyOpeningSession => string.IsNullOrEmpty(WeeklyOpeningSession) ? "24H" : WeeklyOpeningSession;

        /// <summary>The trading breaks of the day, as times.</summary>
        [JsonProperty("Breaks")] public List<string> Breaks { get; set; } = new List<string>();

        /// <summary>The symbol this one is a child of (ParentID), where the list holds it.</summary>
        [JsonIgnore] public MWSymbol Parent { get; set; }

        [JsonIgnore] public int Digit => Digits;

        /// <summary>"0" open, "1" closed, other values a volume mode.</summary>
        [JsonProperty("TradeMod")] public string TradeMod { get; set; }
    }
}
