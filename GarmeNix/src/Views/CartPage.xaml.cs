/*
 * Builds a cart page whose visible behaviour comes only from its XAML layout; neither lifecycle
 * override adds work.
 */
using System;
using GarmeNix.Helpers;
using GarmeNix.Responses;
using GarmeNix.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class CartPage : ContentPage
    {
        /// <summary>
        /// The position argument is not used; every handler below is an empty stub wired to the
        /// XAML.
        /// </summary>
        public CartPage(OpenPosition position)
        {
            // This builds the named XAML controls and must run before any code touches one of
            // them.
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
        private void addToCartButton_Clicked(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The handler's signature takes Syncfusion numeric up-down event arguments, so the XAML
        /// attaches it to that control's value-changed event.
        /// </summary>
        private void quantityNumeric_ValueChanged(object sender, Syncfusion.SfNumericUpDown.XForms.ValueEventArgs e)
        {
        }
        private void UpdateStatus()
        {
        }
        private void UpdateListAddtoCartButton()
        {
        }
        private void UpdateMaxQuantity(string id)
        {
        }
        private void UpdateItemHintText(string id)
        {
        }
        private void SaveBucketList()
        {
        }
        private void pickerDepartment_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
        }
    }
}
