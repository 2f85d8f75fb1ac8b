/*
 * Page for placing a trade on the given symbol. The constructor creates the trade view model,
 * binds it to rmlHost and fills mainView. The segmented control's selected index is written to the
 * view model as the pending order type. The focus handlers and OnAppearing have empty bodies.
 */
using Microsoft.AppCenter.Analytics;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using GarmeNix.Views.AddTradesPage;
using GarmeNix.Responses;
using GarmeNix.Models;

namespace GarmeNix.Views.AddTradesPage
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddTradePage : ContentPage
    {
        public AddTradePage(MWSymbol symbol)
        {
            InitializeComponent();

            // The view model is bound to rmlHost, not to the page. Handlers therefore reach it by
            // casting rmlHost.BindingContext.
            var viewModel = new AddTradesViewModel(symbol);
            rmlHost.BindingContext = viewModel;

            // Clearing first leaves mainView holding at most the market view. When ShowMarket is
            // false it stays empty.
            mainView.Children.Clear();
            if (viewModel.ShowMarket)
            {
                var marketView = new MarketView(viewModel);
                mainView.Children.Add(marketView);
            }
        }

        protected override void OnAppearing()
        {
        }

        /// <summary>The tab chosen is the order's type: market, or a pending buy/sell limit or stop.</summary>
        private void scHistory_SelectionChanged(object sender, global::Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            ((AddTradesViewModel)rmlHost.BindingContext).SelectedPendingOrderType = e.Index;
        }

        public void SetTabs()
        {
        }

        #region Event Handlers

        private void txtTP_Unfocused(object sender, global::Syncfusion.SfNumericTextBox.XForms.FocusEventArgs e)
        {
        }

        private void txtTP_Focused(object sender, global::Syncfusion.SfNumericTextBox.XForms.FocusEventArgs e)
        {
        }

        private void txtAtPrice_Focused(object sender, global::Syncfusion.SfNumericTextBox.XForms.FocusEventArgs e)
        {
        }

        private void txtSL_Focused(object sender, global::Syncfusion.SfNumericTextBox.XForms.FocusEventArgs e)
        {
        }

        private void txtSL_Unfocused(object sender, global::Syncfusion.SfNumericTextBox.XForms.FocusEventArgs e)
        {
        }

        private void txtAtPrice_Unfocused(object sender, global::Syncfusion.SfNumericTextBox.XForms.FocusEventArgs e)
        {
        }

        #endregion
    }
}
