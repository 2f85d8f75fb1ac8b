/*
 * Lets the user pick a dark, light or device-default theme. Each of the three commands passes the
 * matching Theme value to ChangeTheme. The three Use flags are separate write-only properties, and
 * setting one does not clear the others here.
 */
using System.Runtime.CompilerServices;
using GarmeNix.Themes;
using GarmeNix.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeNix.ViewsModels
{
	public class DarkModeViewModel : BaseViewModel
	{
        /// <summary>
        /// Each set calls SetProperty and then OnPropertyChanged with no argument, so the second
        /// call runs even when the value did not change. The other two flags follow the same
        /// pattern.
        /// </summary>
        public bool UseDarkMode
        {
            set {
                SetProperty(ref _useDarkMode, value);
                OnPropertyChanged();
            }
        }

        public bool UseLightMode
        {
            set
            {
                SetProperty(ref _useLightMode, value);
                OnPropertyChanged();
            }
        }

        public bool UseDeviceThemeSetting
        {
            set {
                SetProperty(ref _useDeviceThemeSetting, value);
                OnPropertyChanged();
            }
        }

        bool _useDarkMode;

        bool _useLightMode;

        bool _useDeviceThemeSetting;

        public string FirstTimeValue;

       private readonly Command darkModeCommand;

       public Command DarkModeCommand => darkModeCommand;

        private readonly Command lightModeCommand;

        public Command LightModeCommand => lightModeCommand;

        private readonly Command deviceThemeSettingModeCommand;

        public Command DeviceThemeSettingModeCommand => deviceThemeSettingModeCommand;


        /// <summary>
        /// The commands have no can-execute predicate, so they are always enabled. The handlers
        /// ignore their object parameter.
        /// </summary>
        public DarkModeViewModel() : base()
		{
            darkModeCommand = new Command(DarkModeClicked);
            lightModeCommand = new Command(LightModeClicked);
            deviceThemeSettingModeCommand = new Command(DeviceThemeSettingModeClicked);
        }

        private void DarkModeClicked(object obj)
        {
            ChangeTheme(Theme.Dark);
        }

        private void LightModeClicked(object obj)
        {
            ChangeTheme(Theme.Light);
        }

        private void DeviceThemeSettingModeClicked(object obj)
        {
            ChangeTheme(Theme.Default);
        }
        
        public override void OnCallBack()
        {
            
        }
    }
}
