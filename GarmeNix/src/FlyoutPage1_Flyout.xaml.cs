/*
 * Code-behind for the flyout menu panel: it writes the account's name into usernameLabel and hands
 * the menu button to ToggleFlyout. A tap on the logo closes the flyout of its parent FlyoutPage1
 * and opens a FlyoutPage2 modally. The empty MenuItems setter discards any value given to it.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Responses;

namespace GarmeNix
{
    public partial class FlyoutPage1Flyout : ContentPage
    {
        public ObservableCollection<FlyoutPage1FlyoutMenuItem> MenuItems
        {
            set
            {

            }
        }

        public FlyoutPage1Flyout()
        {
            InitializeComponent();
        }

        void btnMenu_clicked(object sender, EventArgs e)
        {
            ToggleFlyout();
        }

        public void SetUsername(Account account)
        {
            usernameLabel.Text =  account.userData.name;
        }

        void LogoAndCompanyNameTapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                (this.Parent as FlyoutPage1).IsPresented = false;
                _ = App.Current.MainPage.Navigation.PushModalAsync(new FlyoutPage2());
            });
        }
    }
}
