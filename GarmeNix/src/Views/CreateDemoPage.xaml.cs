/*
 * A demo-account form bound to a login view model. When it appears, it preselects the remembered
 * country and the first deposit option, and it hides the deposit section for countries not in
 * `FCAList`. The chosen country is written back to `LoginViewModel.SelectedCountry`. A tap
 * refreshes the location grid for the selected server.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Syncfusion.XForms.ComboBox;
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [DesignTimeVisible(false)]
    public partial class CreateDemoPage : ContentPage
    {

        
        public CreateDemoPage(Server selectederver, LoginViewModel loginViewModel)
        {
            InitializeComponent();
            Visual = VisualMarker.Default;
            this.BindingContext = loginViewModel;
            this.selectedServer = selectederver;
        }
        /// <summary>
        /// This constructor sets no binding context and hides the back button.
        /// </summary>
        public CreateDemoPage(Server selectederver, bool FromLogin = true)
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, false);
            Visual = VisualMarker.Default;
            this.selectedServer = selectederver;

      
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            CountryPicker.SelectionChanged += CountryPicker_SelectionChanged;
            DepositPicker.SelectionChanged += DepositPicker_SelectionChanged;

            Country selc = new Country();
            var index = 0;
            if (LoginViewModel.SelectedCountry != null)
            {
                // Matches the remembered country by code. If there is no remembered country, or no
                // list entry has that code, `index` stays 0 and the first country is selected.
                selc = CountryViewModel.Country_List.Where(e => e.Code == LoginViewModel.SelectedCountry.Code).FirstOrDefault();
                if (selc != null)
                {
                    index = CountryViewModel.Country_List.IndexOf(selc);
                }
            }

            CountryPicker.SelectedIndex = index;

            DepositPicker.SelectedIndex = 0;

            // The deposit layouts are only ever hidden here, never shown again, so a country
            // outside `FCAList` keeps them hidden for the rest of this appearance.
            if (CountryPicker.SelectedIndex != -1)
            {
                if (!FCAList.Contains(CountryPicker.SelectedItem.ToString()))
                {
                    depositLayout.IsVisible = false;
                    depositpickerLayout.IsVisible = false;
                }
            }
        }

        private void CountryPicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {
            // Takes the first country whose code appears anywhere in the selected text, or null if
            // none does.
            LoginViewModel.SelectedCountry = CountryViewModel.Country_List.Where(c => CountryPicker.SelectedItem.ToString().Contains(c.Code)).FirstOrDefault();
        }

        private void DepositPicker_SelectionChanged(object sender, Syncfusion.XForms.ComboBox.SelectionChangedEventArgs e)
        {

        }

        private void Entry_Focused(object sender, FocusEventArgs e)
        {
            SettingsModel.AppEntryFocused(confirmPW);
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Does nothing until a server has been set by a constructor.
            if (selectedServer != null)
            {
                SelectedCountry = CountryPicker;
                LocationGridPage.RefreshDataGridView(selectedServer, true);
            }
        }

    }
}
