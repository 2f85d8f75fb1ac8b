/*
 * Backs a disclaimer page with an accepted flag and an OK and a Cancel command. Both commands are
 * created once in the constructor and both end in Close, which pops the modal stack when it has
 * pages and otherwise the pushed page.
 */
using System.Windows.Input;
using VFXConnections;
using GarmeNix.ViewModels;
using Xamarin.Forms;

namespace GarmeNix.ViewsModels
{
    public class OneClickTradingDisclaimerViewModel : BaseViewModel
    {
        private bool _isTermAndConditionsAccepted = false;
        private readonly ICommand _cancelCommand;
        private readonly ICommand _okayCommand;

        public bool IsTermAndConditionsAccepted
        {
            set
            {
                _isTermAndConditionsAccepted = value;
                OnPropertyChanged();
            }
        }

        public ICommand OkayCommand => _okayCommand;
        public ICommand CancelCommand => _cancelCommand;
        public OneClickTradingDisclaimerViewModel()
        {
            _okayCommand = new Command(ExecuteOkayButton);
            _cancelCommand = new Command(ExecuteCancelButton);

        }

        private void ExecuteCancelButton(object obj)
        {
            Close();
        }

        /// <summary>
        /// Both buttons only close the page; the accepted flag is never read here.
        /// </summary>
        private void ExecuteOkayButton(object obj)
        {
            Close();
        }

        /// <summary>
        /// Closes the disclaimer: the modal page when one is open, else the pushed page.
        /// </summary>
        private void Close()
        {
            // The pop is posted to the main thread, so Close returns before the page is gone. It
            // goes through the main page's Navigation.
            Device.BeginInvokeOnMainThread(async () =>
            {
                var navigation = Application.Current.MainPage.Navigation;
                if (navigation.ModalStack.Count > 0)
                    await navigation.PopModalAsync();
                else
                    await navigation.PopAsync();
            });
        }

        /// <summary>
        /// The base callback is overridden with an empty body, so this page loads nothing when it
        /// fires.
        /// </summary>
        public override void OnCallBack()
        {
        }

    }
}
