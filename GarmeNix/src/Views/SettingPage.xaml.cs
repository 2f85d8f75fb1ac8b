/*
 * Code-behind for a settings screen, where switch and numeric up/down handlers either post a
 * message through the shared messaging center's MessageViewAction or first clear a conflicting
 * view-model flag. The two message kinds are AuthenticationPop for biometrics and UpdateMWView
 * after trading and list options change. OneClickTrading and SwitchGroup are kept mutually
 * exclusive: changing one switch clears the other flag in SettingViewModel. Enabling the
 * fingerprint switch checks for a sensor and prompts for authentication, and turns the switch back
 * off on failure. OnDisappearing detaches the handlers so they stop firing once the page is gone.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.ViewModels;
using GarmeNix.Resources.Constants;
using Plugin.Fingerprint;
using Syncfusion.SfNumericUpDown.XForms;
using Acr.UserDialogs;
namespace GarmeNix.Views
{
    public partial class SettingPage : ContentPage
    {
        public SettingPage()
        {
            InitializeComponent();
        }

        #region Private Methods

        private void BiometricToggle_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs only for a change of IsOn that leaves the fingerprint switch on, and only when
            // the page is bound to a SettingViewModel.
            if(e.PropertyName == SfSwitch.IsOnProperty.PropertyName && enabledFingerprintSwitch.IsOn == true && this.BindingContext is SettingViewModel vm)
            {
                var messagingCenter = MessagingCenter.GetMessagingCenter();
                // The null-conditional call means nothing happens when no MessageViewAction has
                // been registered.
                messagingCenter.MessageViewAction?.Invoke(messagingCenter, new MessageViewArgs(MessageViewType.AuthenticationPop));
            }
        }

        private async void ChangeLangClickedAsync()
        {
            await Task.Delay(220);
            // Returns when nothing is selected (SelectedIndex is -1) or when the selection equals
            // Image, so the culture is left untouched.
            if (Language.SelectedIndex < 0 || Image.EqualsTo(Language.SelectedItem.ToString()))
                return;

            Utilities.CultureChanger = Language.SelectedItem.ToString();
            // The casts assume the root of the navigation stack is a ContentPage whose Content is
            // a Button; if it is not, an InvalidCastException is thrown. When that button's text
            // matches Translate, the login page is pushed and ApplyCulture is skipped.
            if(Translate.EqualsTo(((Button)((ContentPage)Application.Current.MainPage.Navigation.NavigationStack[0]).Content).Text))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await ((MainPage)Application.Current.MainPage).PushLoginPageAsync().ConfigureAwait(false);
                });
                return;
            }
            Utilities.ApplyCulture();

        }


        private void enabledFingerprintSwitch_StateChanged(object sender, SwitchStateChangedEventArgs e)
        {
            var messagingCenter = MessagingCenter.GetMessagingCenter();
            messagingCenter.MessageViewAction?.Invoke(messagingCenter, new MessageViewArgs(MessageViewType.AuthenticationPop));
        }

        private void CheckFingerprintSenserExist()
        {
            var messagingCenter = MessagingCenter.GetMessagingCenter();
            messagingCenter.MessageViewAction?.Invoke(messagingCenter, new MessageViewArgs(MessageViewType.AuthenticationPop));
        }

        private void oneClickTradingSwitch_StateChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == SfSwitch.IsOnProperty.PropertyName)
            {
                // The check looks only at the property name, so turning one-click trading off also
                // clears SwitchGroup if it was true.
                if (this.BindingContext is SettingViewModel vm && vm.SwitchGroup == true)
                    vm.SwitchGroup = false;
            }

            UpdateMWView();
        }

        private void UpdateMWView()
        {
            // While the UpdateMWView message is handled, the chart switch handler is detached.
            // This keeps a change to ChartTradingSwitch caused by the message from calling
            // UpdateMWView again, and the same condition decides whether it is reattached.
            if (!AppConstants.GroupingEnabled || this.ChartTradingSwitch.IsOn == true)
                this.ChartTradingSwitch.PropertyChanged -= ChartTradingSwitch_StateChanged;

            var messagingCenter = MessagingCenter.GetMessagingCenter();
            messagingCenter.MessageViewAction?.Invoke(messagingCenter, new MessageViewArgs(MessageViewType.UpdateMWView));

            if (!AppConstants.GroupingEnabled || this.ChartTradingSwitch.IsOn == true)
                this.ChartTradingSwitch.PropertyChanged += ChartTradingSwitch_StateChanged;


        }


        private void numericUpDown_ValueChanged(object sender, ValueEventArgs e)
        {
            UpdateMWView();
        }

        private void groupingListSwitch_StateChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == SfSwitch.IsOnProperty.PropertyName)
            {
                // Mirror of the one-click handler: any IsOn change of the grouping switch clears
                // OneClickTrading when it is true.
                if (this.BindingContext is SettingViewModel vm && vm.OneClickTrading == true)
                    vm.OneClickTrading = false;
            }

            UpdateMWView();
        }

        private void ChartTradingSwitch_StateChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateMWView();
        }

        private void alwaysScreenOnSwitch_StateChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateMWView();
        }

        #endregion

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            this.oneClickTradingSwitch.PropertyChanged -= oneClickTradingSwitch_StateChanged;
            this.ChartTradingSwitch.PropertyChanged -= ChartTradingSwitch_StateChanged;
            this.alwaysScreenOnSwitch.PropertyChanged -= alwaysScreenOnSwitch_StateChanged;
            this.groupingListSwitch.PropertyChanged -= groupingListSwitch_StateChanged;
            this.minLotSizeUpDown.ValueChanged -= numericUpDown_ValueChanged;
            this.maxLotSizeUpDown.ValueChanged -= numericUpDown_ValueChanged;
            this.enabledFingerprintSwitch.PropertyChanged -= enabledFingerprintSwitch_StateChangedAsync;
            this.biometricToggle.PropertyChanged -= BiometricToggle_PropertyChanged;
        }

        private async void enabledFingerprintSwitch_StateChangedAsync(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == SfSwitch.IsOnProperty.PropertyName)
            {
                try
                {
                    if (enabledFingerprintSwitch.IsOn == true)
                    {
                        bool authenticated = false;

                        // Returns false when no usable sensor is available, and the prompt is then
                        // skipped.
                        var r = await CrossFingerprint.Current.IsAvailableAsync();

                        if (r)
                        {
                            // ConfigureAwait(true) resumes on the UI context, which the later
                            // writes to the switch need.
                            var result = await CrossFingerprint.Current.AuthenticateAsync("Please authenticate with fingerprint").ConfigureAwait(true);
                            if (result.Authenticated)
                            {
                                authenticated = true;
                            }
                        }

                        // Covers both a missing sensor and a failed or cancelled prompt.
                        if (!r || !authenticated)
                        {
                            // Setting IsOn to false raises PropertyChanged for IsOn again, but the
                            // handler then skips its body because the switch is off.
                            enabledFingerprintSwitch.IsOn = false;
                            await AppShell.ShowOkMessageAsync(Translate.Fingerprint, Translate.FingerprintPermissionOnOff).ConfigureAwait(true);
                        }

                    }
                }
                catch (Exception)
                {
                    // Any exception from the availability check or the prompt shows an alert and
                    // forces the switch off.
                    UserDialogs.Instance.Alert(Translate.TouchIDDisable, Translate.Error, Translate.Ok);
                    enabledFingerprintSwitch.IsOn = false;
                }
            }
        }

        private void BiometricToggle_PropertyChanged_1(object sender, PropertyChangedEventArgs e)
        {

        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            navigationDrawer.ToggleDrawer();
        }

        private void navigationDrawer_Closing(object sender, Syncfusion.SfNavigationDrawer.XForms.CancelEventArgs e)
        {
            // Closing the drawer dismisses any keyboard opened by geckoWebView.
            this.geckoWebView.DismissKeyboard();
        }
    }
}
