using System.Threading.Tasks;
using GarmeNix.Responses;

namespace GarmeNix.Common
{
    /// <summary>Trading limits the server sent with its symbols.</summary>
    public static class WB
    {
        /// <summary>The largest amount one deal in the named symbol may take (0 when the symbol is unknown).</summary>
        public static Task<decimal> CalculateMaxAmount(string symName) => Task.FromResult(MWSymbol.Find(symName)?.symMaxTrade ?? 0m);
    }
}
