/*
 * NetTradeView hosts the net trade content; tapping its indicator runs the view model's
 * close-all-selected command, then makes that indicator transparent and inactive. QuoteLazyView is
 * an empty BaseLazyView subclass.
 */
using System;

using GarmeNix.DependencyServices;
using GarmeNix.Responses;
using GarmeNix.ViewModels;

using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetTradeView : ContentView
    {
        public NetTradeView()
        {
            InitializeComponent();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if this handler is raised by anything other
            // than an IndicatorView.
            IndicatorView indicator = (IndicatorView)sender;
            netTradeViewModel.CloseAllSelectedCommand.Execute(null);
            indicator.BackgroundColor = Color.Transparent;
            indicator.IsActive = false;
        }
    }

    public class QuoteLazyView<TView> : BaseLazyView where TView : View, new()
    {
    }
}
