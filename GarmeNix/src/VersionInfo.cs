/*
 * Carries version data read from JSON: release, version and patch numbers, two update fields and a
 * nested Globals object, each bound by JsonProperty to a key of the same name.
 */
using Newtonsoft.Json;

namespace GarmeNix
{
    public class VersionInfo
    {
        private long rel;
        private long ver;
        private long patch;
        private long forceUpdate;
        private long updateType;
		private Client globals;

		[JsonProperty("Rel")]
		public long Rel { get => rel; set => rel = value; }

        [JsonProperty("Ver")]
        public long Ver { get => ver; set => ver = value; }

        [JsonProperty("Patch")]
        public long Patch { get => patch; set => patch = value; }

        [JsonProperty("ForceUpdate")]
        public long ForceUpdate { get => forceUpdate; set => forceUpdate = value; }

        [JsonProperty("UpdateType")]
        public long UpdateType { get => updateType; set => updateType = value; }

		/// <summary>
		/// The nested Globals JSON object is deserialized into a Client instance.
		/// </summary>
		[JsonProperty("Globals")]
		public Client Globals { get => globals; set => globals = value; }
	}
}
