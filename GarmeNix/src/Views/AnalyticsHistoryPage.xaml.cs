/*
 * Symbol history page that puts the symbol passed to its constructor into the element named Title
 * and shows a copied-to-clipboard alert on tap.
 */
using System;
using Acr.UserDialogs;
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.ViewsModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class AnalyticsHistoryPage : ContentPage
    {
        public AnalyticsHistoryPage(string SelectedSymbol)
        {
            InitializeComponent();
            LoadData(SelectedSymbol);
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            UserDialogs.Instance.Alert("Copied to clipboard.");
        }

        public void LoadData(string _Title)
        {
            // Title here has a Text property, so it is a named XAML element, not the page's Title
            // string.
            Title.Text = _Title;
        }
    }
}
