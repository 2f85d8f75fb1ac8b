/*
 * One SQLite row per symbol code, keyed by that code.
 */
using SQLite;

namespace GarmeNix
{
    [Table("SavedSymbols")]
    public class SavedSymbol
    {
        [PrimaryKey]
        public string Symbol { get; set; }
    }
}
