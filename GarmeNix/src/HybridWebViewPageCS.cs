/*
 * Builds a page around a HybridWebView that loads a local HTML chart file, with a callback that
 * hides the kraken image once any message comes back. The layout depends on the platform. On
 * Android the page gets a title, a top padding of 20 and a stack of a "<" button over the web
 * view. On iOS it creates the kraken image, sets headerLabel and adds the web view to
 * sliderContainer. On other platforms no content is set.
 */
using System;

using Xamarin.Forms;
using static GarmeNix.Utils.UIUtils;
using static GarmeNix.Globals.StaticClass.Globals;

namespace GarmeNix
{
    public class HybridWebViewPageCS : ContentPage
    {
        HybridWebView hybridWebView;

        public HybridWebViewPageCS()
        {
            hybridWebView = new HybridWebView
            {
                Uri = "LocalContent/WebChartAndroidiOS.html",
                VerticalOptions = LayoutOptions.FillAndExpand,
                WebChartPage = new WebChartPage()
            };

            hybridWebView.RegisterAction(data => HandleWebViewMessage(data));

            if (Device.RuntimePlatform == Device.Android)
            {
                // Build the Page for Android.
                Title = "WebView";
                Padding = new Thickness(0, 20, 0, 0);
                Content = new StackLayout
                {
                    Children =
                    {
                        new Button
                        {
                            Text = "<",
                            FontFamily = "PrimaryFont",
                        },
                        hybridWebView
                    }
                };
            }

            else if (Device.RuntimePlatform == Device.iOS)
            {
                // Icon width is 20, or 30 when the source is the phone SVG.
                var width = 20;

                if (svgImageSource.ResourceId == "device-phone-svgrepo-com.svg")
                    width = 30;

                kraken = new Image()
                {
                    Source = svgImageSource,
                    WidthRequest = width,
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(10, -2, 0, 0),
                    HorizontalOptions = LayoutOptions.End
                };

                // Build the Page for iOS.
                headerLabel.Text = "Chart View";
                Padding = new Thickness(0, 0, 0, 0);
                sliderContainer.Children.Add(hybridWebView);
            }
        }

        void HandleWebViewMessage(string data)
        {
            // The message text is not read. The callback runs on whichever thread called
            // InvokeAction, so the image change is posted to the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                kraken.IsVisible = false;
            });
        }
    }
}
