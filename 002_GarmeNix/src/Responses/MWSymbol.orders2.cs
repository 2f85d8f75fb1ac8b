using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class MWSymbol
    {
        /// <summary>The symbol's latest bid, as a number.</summary>
        [JsonIgnore] public double Normalised_Real_Price => bidValue;
        [JsonIgnore] public long ID => id;
    }
}
