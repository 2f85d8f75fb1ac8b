/*
 * Quote list for one-click trading. Tapping a row opens a chart or market-information popup, and
 * row drags are cancelled. Pressing the sell button arms a touch effect whose release opens a
 * trading confirmation popup bound to the touched view. The constructor starts the timer of the
 * QuoteViewModel bound to the bid price label.
 */
using Syncfusion.ListView.XForms;
using GarmeNix.Helpers;
using GarmeNix.Models.MarketInformation;
using GarmeNix.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace GarmeNix.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OneClickQuotesListView : ContentView
    {
        public OneClickQuotesListView(QuoteViewModel quoteViewModel)
        {
            InitializeComponent();
            // The bid price label's context must be a QuoteViewModel, or the ConnectTimer call
            // below fails on null.
            oneClickTradingQuoteList.ItemDragging += OneClickTradingQuoteList_ItemDragging;
            (bidPriceLabel.BindingContext as QuoteViewModel).ConnectTimer();
        }

        /// <summary>
        /// Each click replaces the TouchEffect on the button, so handlers do not stack and a single
        /// touch opens one popup.
        /// </summary>
        void sellButton_Clicked(System.Object sender, System.EventArgs e)
        {
           
            // This click does not open the popup. The effect's handler does, reacting to later
            // touches on the button.
            var viewQuoteHoldingAreaBehavior = new TouchEffect();

            viewQuoteHoldingAreaBehavior.TouchAction += async (touchSender, touchState, point) =>
            {
                switch (touchState)
                {
                    case TouchState.Began:
                        // On press, the button turns transparent if the TransparentColorStatic
                        // resource exists.
                        if (App.Current.Resources.TryGetValue("TransparentColorStatic", out object Transparent))
                            sellButton.BackgroundColor = (Color)Transparent;
                        break;
                    case TouchState.Up:
                        if (touchSender is View holdingAreaView)
                        {
                        // Each release on a View builds a new popup. Its own sellButton (this
                        // local hides the field) receives the touched view's binding context.
                        var confirmationPopupView = new TradingConfirmationPopupView();
                        var sellButton = confirmationPopupView.FindByName<Button>("sellButton");
                        sellButton.BindingContext = holdingAreaView.BindingContext;
                        confirmationPopupView.IsOpen = true;
                        if (Device.RuntimePlatform == Device.iOS)
                            HapticFeedback.Perform(HapticFeedbackType.Click);
                        // Because of the local above, this recolours the popup's button, not the
                        // list's.
                        if (App.Current.Resources.TryGetValue("TransparentColorStatic", out object transparentColor))
                            sellButton.BackgroundColor = (Color)transparentColor;
                        }
                        break;
                }
            };
            // Looping backwards keeps the indexes valid while removing. Clearing the old
            // TouchEffects before adding leaves exactly one on the button.
            for (int i = sellButton.Effects.Count - 1; i >= 0; i--)
                if (sellButton.Effects[i] is TouchEffect)
                    sellButton.Effects.RemoveAt(i);
            sellButton.Effects.Add(viewQuoteHoldingAreaBehavior);
        }
       
        /// <summary>
        /// Cancelling at DragAction.Start stops every drag before a row moves.
        /// </summary>
        void OneClickTradingQuoteList_ItemDragging(object sender, ItemDraggingEventArgs e)
        {
            if (e.Action == Syncfusion.ListView.XForms.DragAction.Start)
            {
                e.Cancel = true;
            }
           
        }

        void oneClickTradingQuoteList_Swiping(object sender, SwipingEventArgs e)
        {
        }

        void oneClickTradingQuoteList_SwipeStarted(System.Object sender, SwipeStartedEventArgs e)
        {
            
        }

        void oneClickTradingQuoteList_SwipeReset(System.Object sender, ResetSwipeEventArgs e)
        {
        }
            
        /// <summary>
        /// With the chart toggle on, a row tap pushes the chart popup for the row's Symbol;
        /// otherwise it pushes the market information popup. Any open swipe is reset first, and
        /// views whose context is not a QuoteViewModel are ignored.
        /// </summary>
        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            if (sender is View view && view.BindingContext is QuoteViewModel clickedQuote)
            {

                if ((bool)chartButton.IsToggled)
                {
                    oneClickTradingQuoteList.ResetSwipe();
                    await PopupNavigation.PushAsync(new iChartPopUpPage(clickedQuote.Symbol));
                }
                else
                {
                    oneClickTradingQuoteList.ResetSwipe();
                    await PopupNavigation.PushAsync(new MarketInformationPopup(clickedQuote.Symbol, true));

                }


            }
        }

        void Button_Clicked(System.Object sender, System.EventArgs e)
        {
        }

        void oneClickTradingQuoteList_ScrollStateChanged(System.Object sender, ScrollStateChangedEventArgs e)
        {
        }
    }
}
