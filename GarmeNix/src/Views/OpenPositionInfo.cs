using Xamarin.Forms;

namespace GarmeNix.Views
{
    /// <summary>The account's open positions, over the screen, with a button that closes it.</summary>
    public class OpenPositionInfo : ContentPage
    {
        public OpenPositionInfo()
        {
            Title = "Open Positions";
            var close = new Button { Text = "Close" };
            close.Clicked += async (s, e) => await Navigation.PopModalAsync();
            var trades = new TradeView();
            trades.tradeTabView.SelectedIndex = 0;
            Content = new StackLayout { Children = { trades, close } };
        }
    }
}
