using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class MWSymbol
    {
        /// <summary>The symbol's id and code, as the net positions screen names them.</summary>
        [JsonIgnore] public long SymbolID => id;
        [JsonIgnore] public string SymbolCode => _name;

        /// <summary>The price source the server deals the symbol through.</summary>
        [JsonProperty("ProtocolSource")] public int ProtocolSource { get; set; }

        /// <summary>A symbol reads as its code where a position's symbol code is compared with it.</summary>
        public static implicit operator string(MWSymbol symbol) => symbol?._name;
    }
}
