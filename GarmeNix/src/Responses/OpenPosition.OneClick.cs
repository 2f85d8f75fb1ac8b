namespace GarmeNix.Responses
{
    public partial class OpenPosition
    {
        /// <summary>
        /// A one-click position as the quote screen puts it together: its amount, symbol, stop loss,
        /// take profit, whether it is open, its gain, the dealer's right, its price and margin.
        /// </summary>
        public double volume, sl, tp, gain, dealerRight, cmp, margin;
        public string symbol;
        public int open;
    }
}
