using System;

namespace GarmeNix.Responses
{
    /// <summary>A history row as the history grid shows it: prices and profit as text, side, digits and image.</summary>
    public partial class AccountHistory
    {
        public string Symbol { get; set; }
        public string OpenPrice { get; set; }
        public string Profit { get; set; }
        public string SL { get; set; }
        public string TP { get; set; }
        public string ClosedTime { get; set; }
        public string TradeType { get; set; }
        public int Digit { get; set; }
        public string ImageInstrument { get; set; }
        public string imgCheckBoxOption { get; set; }
        public double TranslationX { get; set; }
        public string AccTypeName { get; set; } = string.Empty;
        public DateTime TransactionDateTime => transactiondate;
    }
}
