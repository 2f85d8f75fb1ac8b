using GarmeNix.Resources.Constants;
using Xamarin.Essentials;

namespace GarmeNix.ViewModels
{
    public partial class SettingViewModel
    {
        /// <summary>One-click trading, saved in the phone's preferences and held by the app.</summary>
        public bool OneClickTrading
        {
            get => Preferences.Get(nameof(OneClickTrading), false);
            set { Preferences.Set(nameof(OneClickTrading), value); App.IsOneClickTradingEnabled = value; OnPropertyChanged(); }
        }

        /// <summary>The grouped quote list, saved in the phone's preferences and held by the app.</summary>
        public bool SwitchGroup
        {
            get => Preferences.Get(nameof(AppConstants.GroupingEnabled), false);
            set { Preferences.Set(nameof(AppConstants.GroupingEnabled), value); App.IsGroupingListEnabled = value; OnPropertyChanged(); }
        }
    }
}
