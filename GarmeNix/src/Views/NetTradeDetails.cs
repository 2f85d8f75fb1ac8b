/*
 * Builds a modal page in code for one open position. Each action button first pops the modal and
 * then raises its event with that position, so handlers run after the page is gone.
 */
using System;
using GarmeNix.Responses;
using Xamarin.Forms;

namespace GarmeNix.Views
{
    /// <summary>
    /// A net position's details: its symbol, bought, sold and net amounts and gross profit, with
    /// buttons that ask to hedge it or to close its positions, and one that closes the page.
    /// </summary>
    public class NetTradeDetails : ContentPage
    {
        /// <summary>
        /// Raised only after the modal has closed. With no subscribers, a tap just closes the page.
        /// </summary>
        public event EventHandler<NetPositionSelected> HedgeRequest;
        public event EventHandler<NetPositionSelected> CloseRequest;

        /// <summary>
        /// The position must not be null, because its symbol, quantities and gross profit text are
        /// read here at once.
        /// </summary>
        public NetTradeDetails(OpenPosition position)
        {
            Title = position.Symbol;
            var hedge = new Button { Text = "Hedge" };
            // The pop is awaited before the event is raised, so a handler that navigates does so
            // from the page beneath this one.
            hedge.Clicked += async (s, e) =>
            {
                await Navigation.PopModalAsync();
                HedgeRequest?.Invoke(this, new NetPositionSelected { OpenPosition = position });
            };
            var closePositions = new Button { Text = "Close positions" };
            closePositions.Clicked += async (s, e) =>
            {
                await Navigation.PopModalAsync();
                CloseRequest?.Invoke(this, new NetPositionSelected { OpenPosition = position });
            };
            var close = new Button { Text = "Close" };
            close.Clicked += async (s, e) => await Navigation.PopModalAsync();
            // The "0.###" format keeps up to three decimals and drops trailing zeros, so 1.5 shows
            // as 1.5 and 0.12345 as 0.123.
            Content = new StackLayout
            {
                Children =
                {
                    new Label { Text = position.Symbol },
                    new Label { Text = "Buy " + position.BuyQty.ToString("0.###") + " / Sell " + position.SellQty.ToString("0.###") },
                    new Label { Text = "Net " + position.NetPosition.ToString("0.###") },
                    new Label { Text = position.GrossPLstring },
                    hedge,
                    closePositions,
                    close,
                }
            };
        }
    }

    /// <summary>
    /// Carries the position that the tapped button refers to.
    /// </summary>
    public class NetPositionSelected : EventArgs
    {
        public OpenPosition OpenPosition { get; set; }
    }
}
