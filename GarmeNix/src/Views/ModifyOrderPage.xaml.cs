/*
 * Code-behind for editing a pending order. The constructor loads the XAML and records
 * MANAGE_PENDING in Constants.CurrentActiveDialog. FillData takes the current price from
 * pendingCandle, stores the order, and decodes its amount and execution price from numerator and
 * denominator pairs. It then calls condition with the order type. OnDisappearing shows the loading
 * dialog and then hides it.
 */
using System;
using Syncfusion.SfNumericUpDown.XForms;
using GarmeNix.Responses;
using Newtonsoft.Json;
using Syncfusion.SfNumericTextBox.XForms;
using Xamarin.Essentials;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Views;
using System.Security.Cryptography;
using CSharp.OperationResult;
using static GarmeNix.Constants;
using FocusEventArgs = Xamarin.Forms.FocusEventArgs;
using ValueEventArgs = Syncfusion.SfNumericUpDown.XForms.ValueEventArgs;

namespace GarmeNix.Views
{
    public partial class ModifyOrderPage : ContentPage
    {
        public ModifyOrderPage(PendingOrder order)
        {
            InitializeComponent();
            Constants.CurrentActiveDialog = TradingScreens.MANAGE_PENDING;

        }
        protected override void OnDisappearing()
        {
            UserDialogs.Instance.ShowLoading();
            // The catch is empty, so an exception from HideLoading is swallowed and
            // base.OnDisappearing still runs.
            try
            {
                UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {

            }
            base.OnDisappearing();
        }

        public void FillData(PendingOrder order)
        {
            ClosePrice = pendingCandle.Normalised_Real_Price;
            pendingOrder = order;
            // Denominator is used as a count of decimal places. For example, Numerator 12345 with
            // Denominator 2 gives 12345 / 10^2 = 123.45. Math.Pow returns a double, so the
            // division is done in floating point.
            Volume = pendingOrder.OrderAmount.Numerator / (double)Math.Pow(10, pendingOrder.OrderAmount.Denominator);
            executionPrice = order.ExecPrice.Numerator / (double)Math.Pow(10, order.ExecPrice.Denominator);
            // condition is called last, so it runs after Volume and executionPrice have been set
            // from this order.
            condition(pendingOrder.OrderType);

        }
        private void txtTP_Focused(object sender, FocusEventArgs e)
        {
        }
        private void txtAtPrice_Focused(object sender, FocusEventArgs e)
        {
            // When the at-price box gets focus, SoftInput.IsSoftInputShowEnabled is set to false.
            SoftInput.IsSoftInputShowEnabled=false;


        }
        private void txtSL_Focused(object sender, FocusEventArgs e)
        {
        }

        private void txtAmount_Focused(object sender, FocusEventArgs e)
        {
        }

        private void numericUpDown_ValueChanged(object sender, ValueEventArgs e)
        {
        }
    }
}
