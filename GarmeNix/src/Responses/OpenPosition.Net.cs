using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class OpenPosition
    {
        /// <summary>The position's symbol code.</summary>
        [JsonIgnore] public string Symbol { get { return SymbolName; } set { SymbolName = value; } }

        public long SymSymbolID { get { return SymbolId; } set { SymbolId = value; } }

        /// <summary>A net position: the amounts bought and sold of one symbol, and the net of the two.</summary>
        public decimal BuyQty { get; set; }
        public decimal SellQty { get; set; }
        public decimal NetPosition => BuyQty - SellQty;

        /// <summary>
        /// The live quote the net position is priced at (Ask and Bid are the partial-close screen's
        /// rounding of the symbol's), and its gross profit.
        /// </summary>
        public decimal AskPrice { get; set; }
        public decimal BidPrice { get; set; }

        decimal _grossPL;
        public decimal GrossPL { get { return _grossPL; } set { _grossPL = value; OnPropertyChanged("GrossPL"); } }

        string _grossPLstring;
        public string GrossPLstring { get { return _grossPLstring; } set { _grossPLstring = value; OnPropertyChanged("GrossPLstring"); } }
    }
}
