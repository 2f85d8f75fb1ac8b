/*
 * Quote list for one-click trading. Tapping a row opens a chart or market-information popup, item
 * drags are cancelled, and any open swipe closes when the list starts scrolling or Button_Clicked
 * runs. The buy and sell button clicks each attach one TouchEffect. Its release opens a
 * TradingConfirmationPopupView and passes the touched view's binding context to the popup's
 * matching button. The constructor starts the timer of the QuoteViewModel bound to the bid price
 * label.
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
    public partial class OneClickSimpleQuotesListView : ContentView
    {
        public OneClickSimpleQuotesListView(QuoteViewModel quoteViewModel)
        {
            InitializeComponent();
            // The bid price label's context must be a QuoteViewModel, or the ConnectTimer call
            // below fails on null.
            oneClickTradingQuoteList.ItemDragging += OneClickTradingQuoteList_ItemDragging;
            (bidPriceLabel.BindingContext as QuoteViewModel).ConnectTimer();
        }

        /// <summary>
        /// The effect and press colour go to the buy button field; only the popup's buy button
        /// gets the quote context.
        /// </summary>
        async void buyButton_Clicked(System.Object sender, System.EventArgs e)
        {
            // A TouchEffect is attached only once, so handlers do not accumulate across clicks.
            foreach (var effect in buyButton.Effects)
                if (effect is TouchEffect) return;
            // This is built only on the first click. After that the guard above returns, and this
            // effect keeps handling touches.
            var viewQuoteHoldingAreaBehavior = new TouchEffect();

            viewQuoteHoldingAreaBehavior.TouchAction += async (touchSender, touchState, point) =>
            {
                switch (touchState)
                {
                    // Pressing recolours this list's buy button with the TransparentColorStatic
                    // resource when that resource exists.
                    case TouchState.Began:
                        if (App.Current.Resources.TryGetValue("TransparentColorStatic", out object Transparent))
                            buyButton.BackgroundColor = (Color)Transparent;
                        break;
                    case TouchState.Up:
                        if (touchSender is View holdingAreaView)
                        {
                            var confirmationPopupView = new TradingConfirmationPopupView();
                            // This local hides the buyButton field, so the binding context and the
                            // colour below go to the popup's button.
                            var buyButton = confirmationPopupView.FindByName<Button>("buyButton");
                            buyButton.BindingContext = holdingAreaView.BindingContext;
                            confirmationPopupView.IsOpen = true;
                            if (App.Current.Resources.TryGetValue("TransparentColorStatic", out object transparentColor))
                                buyButton.BackgroundColor = (Color)transparentColor;
                            // The haptic click happens only on iOS and only when the touched view
                            // is bound to a QuoteViewModel. The popup opens either way.
                            if (touchSender is View view && view.BindingContext is QuoteViewModel clickedQuote)
                            {
                                if (Device.RuntimePlatform == Device.iOS)
                                    HapticFeedback.Perform(HapticFeedbackType.Click);
                            }
                        }
                        break;
                }
            };
            // The handler is wired before the effect is added, so the next touch on the button
            // already runs it.
            buyButton.Effects.Add(viewQuoteHoldingAreaBehavior);
        }

        /// <summary>
        /// Mirrors the buy handler for the sell buttons: one TouchEffect, a press recolours this
        /// list's sell button, and a release opens a popup whose sellButton takes the touched
        /// view's context.
        /// </summary>
        void sellButton_Clicked(System.Object sender, System.EventArgs e)
        {
            // As in the buy handler, a TouchEffect is attached only once.
            foreach (var effect in sellButton.Effects)
                if (effect is TouchEffect) return;
            var viewQuoteHoldingAreaBehavior = new TouchEffect();

            viewQuoteHoldingAreaBehavior.TouchAction += async (touchSender, touchState, point) =>
            {
                switch (touchState)
                {
                    case TouchState.Began:
                       if( App.Current.Resources.TryGetValue("TransparentColorStatic", out object Transparent))
                            sellButton.BackgroundColor =(Color)Transparent;
                        break;
                    case TouchState.Up:
                        if(touchSender is View holdingAreaView)
                        {
                            var confirmationPopupView = new TradingConfirmationPopupView();
                            var sellButton = confirmationPopupView.FindByName<Button>("sellButton");
                            sellButton.BindingContext = holdingAreaView.BindingContext;
                            confirmationPopupView.IsOpen = true;
                            if (App.Current.Resources.TryGetValue("TransparentColorStatic", out object transparentColor))
                                sellButton.BackgroundColor =(Color)transparentColor;
                            if (touchSender is View view && view.BindingContext is QuoteViewModel clickedQuote)
                            {
                                if (Device.RuntimePlatform == Device.iOS)
                                    HapticFeedback.Perform(HapticFeedbackType.Click);
                            }
                        }
                        break;
                }
            };
            sellButton.Effects.Add(viewQuoteHoldingAreaBehavior);
        }
        /// <summary>
        /// Cancelling at DragAction.Start stops every drag before a row moves.
        /// </summary>
        private void OneClickTradingQuoteList_ItemDragging(object sender, ItemDraggingEventArgs e)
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
        /// The chart toggle picks the chart popup or the market information popup for the tapped
        /// row's Symbol, after any open swipe is reset. Other binding contexts are ignored.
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

        /// <summary>
        /// Closes any open swipe on the list.
        /// </summary>
        void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            oneClickTradingQuoteList.ResetSwipe();

        }

        /// <summary>
        /// When the user starts dragging the list, an open swipe is closed by zeroing SwipeOffset.
        /// The check skips the write when the offset is already 0.
        /// </summary>
        void oneClickTradingQuoteList_ScrollStateChanged(System.Object sender, ScrollStateChangedEventArgs e)
        {
            if (e.ScrollState == Syncfusion.ListView.XForms.ScrollState.Dragging)
            {
                if (oneClickTradingQuoteList.SwipeOffset != 0)
                {
                    oneClickTradingQuoteList.SwipeOffset = 0;
                }
              
            }
        }
    }
}
