/*
 * Fills an alert editor from an `Alert`. The quote name selects which buttons show and the grid
 * colours, and the ask or bid price is shown. `AlertViewModel.AskSts` decides the final side, and
 * it is reset when the page closes.
 */
using System;
using System.Linq;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xamarin.Forms;

namespace GarmeNix.Views
{
    public partial class EditAlertPage : Xamarin.Forms.ContentPage
    {
        public EditAlertPage(Alert alert)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            // A name containing neither pair leaves the buttons and grid colours as the markup
            // defines them.
            if (alert.QuoteName.Contains("EURUSD"))
            {
                btnblue.IsVisible = true;
                btnRed.IsVisible = false;
                gridblue.BackgroundColor = Color.FromHex("#00008A");
                gridRed.BackgroundColor = Color.Black;
            }

            if (alert.QuoteName.Contains("USDJPY"))
            {
                btnblue.IsVisible = false;
                btnRed.IsVisible = true;
                gridRed.BackgroundColor = Color.DarkRed;
                gridblue.BackgroundColor = Color.Black;
            }

            // The texts written in this block are written again by the `AskSts` block below, so
            // only the button colour set here for USDJPY remains.
            if (alert.Direction == "Up")
            {
                txtbid.Text = alert.Ask.ToString();
                txtask.Text = "";
                btnask.Text = "BID";

                if (alert.QuoteName.Contains("USDJPY"))
                {
                    btnask.BackgroundColor = Color.DarkRed;
                }
            }
            else
            {
                txtask.Text = alert.Bid.ToString();
                txtbid.Text = "";
                btnask.Text = "ASK";

                if (alert.QuoteName.Contains("USDJPY"))
                {
                    btnask.BackgroundColor = Color.DarkRed;
                }
            }

            // With `AskSts` true the page shows the bid in the ask field under "ASK"; otherwise it
            // shows the ask in the bid field under "BID". Because `OnDisappearing` resets the
            // flag, the next page opens on the "BID" side unless something sets the flag again.
            if (AlertViewModel.AskSts == true)
            {
                this.btnask.Text = "ASK";

                this.txtbid.Text = "";
                this.txtask.Text = alert.Bid.ToString();

                if (alert.QuoteName.Contains("EURUSD"))
                {
                    btnye.IsVisible = false;
                    btnok.IsVisible = true;
                    gridblue.BackgroundColor = Color.FromHex("#00008A");
                    gridRed.BackgroundColor = Color.Black;
                }
                if (alert.QuoteName.Contains("USDJPY"))
                {
                    btnye.IsVisible = true;
                    btnok.IsVisible = false;
                    gridRed.BackgroundColor = Color.DarkRed;
                    gridblue.BackgroundColor = Color.Black;
                }
            }
            else
            {
                this.btnask.Text = "BID";

                this.txtask.Text = "";
                this.txtbid.Text = alert.Ask.ToString();

                if (alert.QuoteName.Contains("EURUSD"))
                {
                    btnye.IsVisible = false;
                    btnok.IsVisible = true;
                    gridblue.BackgroundColor = Color.FromHex("#FF00008A");
                    gridRed.BackgroundColor = Color.Black;
                }
                if (alert.QuoteName.Contains("USDJPY"))
                {
                    btnye.IsVisible = true;
                    btnok.IsVisible = false;
                    gridRed.BackgroundColor = Color.DarkRed;
                    gridblue.BackgroundColor = Color.Black;
                }
            }
        }

        protected override void OnDisappearing()
        {
            AlertViewModel.AskSts = false;
        }
    }
}
