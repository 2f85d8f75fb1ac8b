/*
 * Users screen whose only active behavior is opening and closing the navigation drawer from a tap
 * gesture. IsDemoVisible and IsReadOnlyVisible have setters only and keep no value. The lifecycle
 * overrides do nothing beyond the base page.
 */
using System;
using System.ComponentModel;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using VFXConnections;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class UsersPage : ContentPage
    {
        public UsersPage()
        {
            InitializeComponent();
        }

        #region Private Methods

        private void SetDemoAndReadOnlyView()
        {

        }

        #endregion

        #region Bindable Properties
        public bool IsDemoVisible
        {
            set
            {
            }
        }
        public bool IsReadOnlyVisible
        {
            set
            {
            }
        }
        #endregion


        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Each tap toggles the drawer, opening it when closed and closing it when open.
            navigationDrawer.ToggleDrawer();
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            
        }
    }
}
