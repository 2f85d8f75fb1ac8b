namespace GarmeNix.Responses
{
    public partial class MWSymbol
    {
        /// <summary>
        /// The decimals a price of the symbol is shown with: its pip location.
        /// </summary>
        public int String_Decimals => _pipLocation;
    }
}
