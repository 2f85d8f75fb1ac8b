/*
 * Code-behind for a statement page: a button opens a bottom sheet whose height depends on what the
 * button is bound to, and a tap toggles the navigation drawer, calling back into the view model
 * when that tap leaves the drawer closed.
 */
using System;
using System.ComponentModel;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xamarin.Forms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatementPage : ContentPage
    {
        #region Constructor
        public StatementPage()
        {
            InitializeComponent();
        }

        #endregion
        #region Events
        /// <summary>
        /// Opens the bottom sheet at height 320 for a button bound to a DateWiseReport, and at its
        /// default size otherwise.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            if (sender is Button && (sender as Button).BindingContext is DateWiseReport)
                bottomSheetView.Show(320, true);
            else
                bottomSheetView.Show();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            navigationDrawer.ToggleDrawer();
            // IsOpen is read after ToggleDrawer, so OnCallBack runs only when this tap closed the
            // drawer; the cast requires BindingContext to be a BaseViewModel.
            if (!navigationDrawer.IsOpen)
                ((BaseViewModel)BindingContext).OnCallBack();
        }

        private void SfCheckBox_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        #endregion
    }
    
}
