/*
 * Code-behind for the news detail page. The constructor loads the XAML, then calls
 * getNewsMessageRequest with the given item. The tap and load handlers have empty bodies.
 */
using System;
using GarmeNix.Responses;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class NewsDetailsPage : ContentPage
    {
        public NewsDetailsPage(News news)
        {
            InitializeComponent();
            getNewsMessageRequest(news);

        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
        }

        private void NewsLoaded(object sender, EventArgs e)
        {
        }
    }
}
