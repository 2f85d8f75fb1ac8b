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

        public override void OnCallBack()
        {
        }

    }
}
