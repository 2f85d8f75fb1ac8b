/*
 * Reports the current language code, and subscribes the settings page's switches and lot-size
 * controls to their handlers each time the page appears.
 */
using GarmeNix.Services;

namespace GarmeNix.Views
{
    public partial class SettingPage
    {
        /// <summary>The two-letter code of the language in use.</summary>
        string Image => LocalizationResourceManager.Instance.CurrentCultureInfo.TwoLetterISOLanguageName;

        /// <summary>
        /// Attaches the handlers OnDisappearing detaches, once the page's elements are all made.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // PropertyChanged fires for every property of a switch, not only its state, so these
            // handlers receive all of them.
            oneClickTradingSwitch.PropertyChanged += oneClickTradingSwitch_StateChanged;
            ChartTradingSwitch.PropertyChanged += ChartTradingSwitch_StateChanged;
            alwaysScreenOnSwitch.PropertyChanged += alwaysScreenOnSwitch_StateChanged;
            groupingListSwitch.PropertyChanged += groupingListSwitch_StateChanged;
            // One handler serves both the minimum and maximum lot-size controls, and the sender
            // tells which one changed.
            minLotSizeUpDown.ValueChanged += numericUpDown_ValueChanged;
            maxLotSizeUpDown.ValueChanged += numericUpDown_ValueChanged;
            enabledFingerprintSwitch.PropertyChanged += enabledFingerprintSwitch_StateChangedAsync;
            biometricToggle.PropertyChanged += BiometricToggle_PropertyChanged;
        }
    }

    public static class TextExtensions
    {
        /// <summary>
        /// Compares ignoring case by ordinal rules, so "EN" equals "en". Two nulls are equal, but a
        /// null and a string are not.
        /// </summary>
        public static bool EqualsTo(this string text, string other) => string.Equals(text, other, System.StringComparison.OrdinalIgnoreCase);
    }
}
