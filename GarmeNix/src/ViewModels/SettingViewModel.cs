/*
 * Backs the settings screen: the flag and amount properties store a value and raise a change
 * notification, and the commands are exposed for binding. FilterAsync closes the filter and the
 * menu and, when chart trading is on and Digits is positive, pushes a BuySellPopUp.
 * DarkModeClicked copies the RTL choice into SettingsDictionary, resets the flow direction on
 * Android and reapplies the theme. translateTo switches the culture, saves it, refreshes the menu
 * dictionary and broadcasts the change.
 */
using System.Windows.Input;
using GarmeNix.Services;
using GarmeNix.Resources;
using System.Globalization;
using GarmeNix.Resources.Constants;
using GarmeNix.Views.BuyApp;
using Analytics = Microsoft.AppCenter.Analytics.Analytics;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GarmeNix.ViewModels
{
    [Preserve(AllMembers = true)]
    public partial class SettingViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the digit count passed to BuySellPopUp; the Digits property only reads it.
        /// </summary>
        long _Digits;
        bool _IsFilter;
        private bool _isRTLLangauageSelected;
        private bool _isAlwaysOnDisplayEnabled;
        private bool _isFingerprintEnabled;
        private bool _isGroupingListEnabled;
        private bool _isChartTradingEnabled;
        private bool _isOneClickTradingEnabled;
        private string _amount;

        public ICommand FilterCommand { get; }
        public SettingViewModel()
        {
        }
        public long Digits
        {
            get => _Digits;
        }
        public bool IsFilter
        {
            set { _IsFilter = value; OnPropertyChanged("IsFilter"); }
        }

        public decimal MinimumAmount
        {
            // Writes through Amount, so two notifications fire, Amount first; decimal.ToString
            // uses the current culture, so 10.5 becomes "10.5" or "10,5" depending on that
            // culture.
            set { Amount = value.ToString(); OnPropertyChanged("MinimumAmount"); }
        }

        public bool IsRTLLangauageSelected
        {
            get { return _isRTLLangauageSelected; }
            set { _isRTLLangauageSelected = value; OnPropertyChanged("IsRTLLangauageSelected"); }
        }

        public bool IsAlwaysOnDisplayEnabled
        {
            set { _isAlwaysOnDisplayEnabled = value; OnPropertyChanged("IsAlwaysOnDisplayEnabled"); }
        }

        public bool IsFingerprintEnabled
        {
            set { _isFingerprintEnabled = value; OnPropertyChanged("IsFingerprintEnabled"); }
        }

        public bool IsGroupingListEnabled
        {
            set { _isGroupingListEnabled = value; OnPropertyChanged("IsGroupingListEnabled"); }
        }

        public bool isChartTradingEnabled
        {
            set { _isChartTradingEnabled = value; OnPropertyChanged("IsChartTradingEnabled"); }
        }

        public bool IsOneClickTradingEnabled
        {
            set { _isOneClickTradingEnabled = value; OnPropertyChanged("IsOneClickTradingEnabled"); }
        }

        public string Amount
        {
            set { _amount = value; OnPropertyChanged("Amount"); }
        }
        public Command ChangeLangCommand { set; get; }

        public Command DarkModeCommand { private set; get; }
        public Command OneClickTradingCommand { private set; get; }

        public Command EditProfileCommand { set; get; }
        public Command TermsEulaCommand { set; get; }
        public Command ChangePasswordCommand { set; get; }
        public Command LinkAccountCommand { set; get; }
        public Command HelpCommand { set; get; }
        public Command TermsCommand { set; get; }
        public Command PolicyCommand { set; get; }
        public Command FAQCommand { set; get; }
        public Command LogoutCommand { set; get; }
        public Command HowToUseCommand { set; get; }

        public async void FilterAsync()
        {
            // The filter and the menu close before the check, so they close even when no popup
            // opens, for example when Digits is 0.
            IsFilter = false;
            IsMenuShown = false;
            if (SettingsDictionary.chartTradingEnabled && _Digits > 0)
            {
                var buySellPage = new BuySellPopUp(_Digits);
                await Current.MainPage.Navigation.PushAsync(buySellPage);
            }
        }
        void DarkModeClicked(object obj)
        {
            // The RTL choice is stored in rTLLanguageEnabled on every platform, but isRTL is set
            // to true only on Android, while the else branch clears both flags on every platform.
            if (this.IsRTLLangauageSelected == true)
            {
                SettingsDictionary.rTLLanguageEnabled = true;
                if (Device.RuntimePlatform == Device.Android)
                {
                    SettingsDictionary.isRTL = true;
                    // Applies MatchParent through the shared LocalizationResourceManager instance,
                    // whatever the current culture's direction is.
                    FlowDirection currentDirection = LocalizationResourceManager.Instance.CurrentCultureInfo.IsRightToLeft() ? FlowDirection.MatchParent : FlowDirection.MatchParent;
                    LocalizationResourceManager.Instance.SetCurrentDirection(currentDirection);
                }
            }
            else
            {
                SettingsDictionary.rTLLanguageEnabled = false;
                SettingsDictionary.isRTL = false;
                if (Device.RuntimePlatform == Device.Android)
                {
                    // Applies LeftToRight, whatever the current culture's direction is.
                    FlowDirection currentDirection = LocalizationResourceManager.Instance.CurrentCultureInfo.IsRightToLeft() ? FlowDirection.LeftToRight : FlowDirection.LeftToRight;
                    LocalizationResourceManager.Instance.SetCurrentDirection(currentDirection);
                }
            }
            // The theme is reapplied on both paths, after any direction change.
            new ThemeServices().UpdateTheme();           
        }
        async void ChangeLangClickedAsync(object obj)
        {
            string langCode = await new LocalizationResourceManager().ShowLanguage();
        }

        public void translateTo(string langCode)
        {
            // Acts only when the requested two-letter code differs from the current culture's, so
            // picking the current language skips the analytics event, the saving and the
            // refreshing.
            if (LocalizationResourceManager.Instance.CurrentCultureInfo.TwoLetterISOLanguageName != langCode)
            {
                Analytics.TrackEvent(AnalyticsConstants.ChangeLangIOS);

                // The locale is looked up from the code paired with its uppercase form, for
                // example "fr" with "FR".
                string locale = CrossMultilingual.Current.StringLocator.GetLocaleFromCodes(langCode, langCode.ToUpper());
                // The same locale string sets the culture, the EasyImg language and the saved
                // language, which keeps all three in step.
                LocalizationResourceManager.Instance.SetCurrentCultureInfo(new CultureInfo(locale));
                EasyImg.CurrentLanguage = locale;
                BaseDataService dataService = new BaseDataService();
                dataService.SaveLang(locale);

                DictionaryServices dictionaryServices = new DictionaryServices();
                // The server dictionary is updated after the culture change, and the menu
                // dictionary for app pages is then read from the local database.
                dictionaryServices.UpdateServerDictionary();

                SettingsDictionary.MenuDictionary = dictionaryServices.SelectDictionariesFromLocalDB(EnumDictionaryType.menu.ToString(), AppConstants.PageType.App);

                // The broadcast comes last, so listeners run after the culture and MenuDictionary
                // have been replaced.
                MessagingCenterHelper.UpdateLanguage();
            }
        }

        void EditProfileClicked(object obj)
        {
        }

        void ChangePasswordClicked(object obj)
        {
        }

        void LinkAccountClicked(object obj)
        {
        }

        void TermsServiceClicked(object obj)
        {
        }

        void PrivacyPolicyClicked(object obj)
        {
        }

        void VertexTermsClicked(object obj)
        {
        }

        void FAQClicked(object obj)
        {
        }

        void HelpClicked(object obj)
        {
        }

        void LogoutClicked(object obj)
        {
        }

        void HowTouse()
        {
        }

        public override void OnCallBack()
        {
            
        }
    }
}
