/*
 * Holds lock and maintenance status read from JSON, each long property bound by JsonProperty to a
 * key of the same name.
 */
using Newtonsoft.Json;

namespace GarmeNix
{
    public class SystemLockInfo
    {
        private long minutesRemaining;
        private long hoursRemaining;
        private long daysRemaining;
        private long maintanance;
        private long willBeLocked;

        [JsonProperty("MinutesRemaining")]
        public long MinutesRemaining { get => minutesRemaining; set => minutesRemaining = value; }

        [JsonProperty("HoursRemaining")]
        public long HoursRemaining { get => hoursRemaining; set => hoursRemaining = value; }

        [JsonProperty("DaysRemaining")]
        public long DaysRemaining { get => daysRemaining; set => daysRemaining = value; }

        /// <summary>
        /// The JSON key is spelled Maintanance; changing the attribute text would stop this value
        /// from being filled during deserialization.
        /// </summary>
        [JsonProperty("Maintanance")]
        public long Maintanance { get => maintanance; set => maintanance = value; }

        [JsonProperty("WillBeLocked")]
        public long WillBeLocked { get => willBeLocked; set => willBeLocked = value; }
    }
}
