namespace GarmeNix.ViewModels
{
    public partial class TradeViewModel
    {
        /// <summary>The trades view the view model backs.</summary>
        internal TradeView MainPage { get; set; }
    }
}
