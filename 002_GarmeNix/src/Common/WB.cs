using System.Linq;
using System.Threading.Tasks;

namespace GarmeNix.Common
{
    /// <summary>Trading limits the server sent with its symbols.</summary>
    public static class WB
    {
        /// <summary>The largest amount one deal in the named symbol may take (0 when the symbol is unknown).</summary>
        public static Task<decimal> CalculateMaxAmount(string symName)
        {
            var symbol = App.DMTRepository.Groups.SelectMany(g => g.Symbols).Concat(App.DMTRepository.CurrentGroup ?? new Responses.MWSymbol[0])
                .FirstOrDefault(s => s.symName == symName);
            return Task.FromResult(symbol?.symMaxTrade ?? 0m);
        }
    }
}
