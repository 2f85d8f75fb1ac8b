/*
 * Terms and privacy page that, whenever its web view starts navigating, points the bound
 * VertexTermsViewModel at VTermsAndPrivacy as the HTML source and sets its Loader text. A tap
 * gesture calls OnBackButtonPressed directly.
 */
using System;
using GarmeNix.ViewModels;
using VFXConnections;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class VertexTermsPage : ContentPage
    {
        public VertexTermsPage()
        {
            InitializeComponent();
        }

        #region Private Methods

        /// <summary>
        /// The `as` casts yield null when BindingContext is not a VertexTermsViewModel, and the
        /// property writes then throw a NullReferenceException.
        /// </summary>
        private void webOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            (BindingContext as VertexTermsViewModel).VertexTermsHtmlSource = VTermsAndPrivacy;
            (BindingContext as VertexTermsViewModel).Loader = Translate.TermsAndPrivacyText;
        }

        private void webOnEndNavigating(object sender, WebNavigatedEventArgs e)
        {


        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            OnBackButtonPressed();
        }

        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();

        }
    }
}
