using Xamarin.Forms;

namespace GarmeNix.Views.BuyApp
{
    /// <summary>
    /// The buy and sell page chart trading opens, showing prices with the given number of digits.
    /// </summary>
    public class BuySellPopUp : ContentPage
    {
        public BuySellPopUp(long digits)
        {
            Digits = digits;
        }

        public long Digits { get; }
    }
}
