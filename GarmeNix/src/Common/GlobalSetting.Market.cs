using System.Collections.Generic;
using System.Linq;

namespace GarmeNix.Common
{
    /// <summary>The market as the hedge screen reads it: the symbols the app keeps, by name, and the bank end points.</summary>
    public partial class GlobalSetting
    {
        /// <summary>Each symbol the app keeps (Cache.Symbols) with its live bid and ask.</summary>
        public List<Symbol> Symbols => Cache.Symbols.Select(s => new Symbol { name = s.Name, Price = new Price { Bid = (double)s.Bid, Ask = (double)s.Ask } }).ToList();

        /// <summary>The same symbols keyed by name; a later one of the same name wins.</summary>
        public Dictionary<string, Symbol> DictionarySymbols
        {
            get
            {
                var symbols = new Dictionary<string, Symbol>();
                foreach (Symbol s in Symbols)
                    if (s.name != null) symbols[s.name] = s;
                return symbols;
            }
        }

        /// <summary>The dealing end points (banks and their currency pairs), as the server sends them after the login.</summary>
        public List<EndPoint> EndPoints { get; set; } = new List<EndPoint>();
    }

    public class Symbol
    {
        public string name;
        public Price Price;
    }

    public class Price
    {
        public double Bid, Ask;
    }

    public class EndPoint
    {
        public string type, curr1, curr2;
        public double minamount;
    }
}
