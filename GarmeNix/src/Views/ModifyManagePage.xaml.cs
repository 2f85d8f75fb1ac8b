/*
 * Code-behind for managing a pending order. The constructor loads the XAML, records MANAGE_PENDING
 * in Constants.CurrentActiveDialog, and then starts a background task. That task awaits
 * UpdateOrder(true) and hides the loading dialog. If _pendingOrder has entries, it passes the ones
 * whose identifier matches the given order to FillData. If _pendingOrder is empty, it closes this
 * modal page on the main thread.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using Syncfusion.SfNumericUpDown.XForms;
using GarmeNix.Responses;
using Newtonsoft.Json;
using Syncfusion.SfNumericTextBox.XForms;
using Xamarin.Essentials;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Views;
using FocusEventArgs = Syncfusion.SfNumericUpDown.XForms.FocusEventArgs;
using ValueEventArgs = Syncfusion.SfNumericUpDown.XForms.ValueEventArgs;

namespace GarmeNix.Views
{
    public partial class ModifyManagePage : ContentPage
    {
        public ModifyManagePage(PendingOrder order)
        {
            InitializeComponent();
            Constants.CurrentActiveDialog = TradingScreens.MANAGE_PENDING;

            // Task.Run lets the constructor return at once, so the page is shown before the order
            // data arrives.
            Task.Run(async () =>
            {
                await UpdateOrder(true);
                UserDialogs.Instance.HideLoading();
                if (_pendingOrder.Count > 0)
                {
                    // Each entry with a matching OrderIdentifier goes to FillData in list order.
                    // If the list is non-empty but nothing matches, FillData never runs and the
                    // page stays open.
                    _pendingOrder.Where(x => x.OrderIdentifier == order.OrderIdentifier).ToList().ForEach(x => FillData(x));
                }
                else
                {
                    UserDialogs.Instance.HideLoading();
                    // The lambda runs on a pool thread, and navigation has to run on the main
                    // thread, so the pop is marshalled there. Passing false closes the page
                    // without animation.
                    MainThread.BeginInvokeOnMainThread(() => Application.Current.MainPage.Navigation.PopModalAsync(false));

                }
            });

        }
        public void FillData(PendingOrder order)
        {
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        private void txtTP_Focused(object sender, FocusEventArgs e)
        {
        }

        private void txtSL_Focused(object sender, FocusEventArgs e)
        {
        }

        private void txtAmount_Focused(object sender, FocusEventArgs e)
        {
        }

        private void txtSL_Unfocused(object sender, FocusEventArgs e)
        {
        }

        private void txtTP_Unfocused(object sender, FocusEventArgs e)
        {
        }

        private void txtAmount_ValueChanged(object sender, ValueEventArgs e)
        {
        }
    }
}
