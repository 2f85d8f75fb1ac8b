/*
 * Backs the change-password page. ChangePW posts the old, new and confirmed passwords with the
 * session's login token. It copies the server's per-field error texts and flags back into the
 * bound properties and pops the page when the server accepts the new password. BackCommand pops
 * the page without sending anything.
 */
using Acr.UserDialogs;
using RestSharp;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;

namespace GarmeNix.ViewsModels
{
    internal class ChangePWViewmodel : INotifyPropertyChanged
    {
        #region [Commands]

        public ICommand ChangePWCommand { get; }
        public ICommand BackCommand { get; }
        #endregion Commands
        #region Methods
        public ChangePWViewmodel()
        {
            ChangePWCommand = new Command(ChangePW);
            BackCommand = new Command(() => { ExecuteBackButton(null);});
        }

        private void ExecuteBackButton(object obj)
        {
            App.NavigatePage.PopAsync();
        }

        public bool isEnabled
        {
            set => _isEnabled = value;
        }
        public bool _isEnabled;
        private string NewPWSameOld;
        private string InsertOldPW;
        private string PWNotMatch;
        public bool NewPWHasError
        {
            set => _NewPWHasError = value;
        }
        public bool _NewPWHasError;
        public string NewPWError
        {
            get => _NewPWError;
            set { _NewPWError = value; OnPropertyChanged(); }
        }
        public string _NewPWError;
        public string NewPW
        {
            set
            {
                _NewPW = value;
                OnPropertyChanged(nameof(_NewPW));

            }
        }
        public string _NewPW;
        /// <summary>
        /// Compares the two new-password fields and alerts with PWNotMatch when they differ.
        /// ChangePW does not call it, so the server receives both values either way.
        /// </summary>
        public void checkPW()
        {
            if (_NewPW == _ConfirmedNewPW)
            {
                return;
            }
            else
            {
                UserDialogs.Instance.Alert(PWNotMatch);
            }
        }
        public string ConfirmedNewPW
        {
            set
            {
                _ConfirmedNewPW = value;
                OnPropertyChanged(nameof(ConfirmedNewPW));
            }
        }
        public string _ConfirmedNewPW;

        public string OldPW
        {
            set => _OldPW = value;
        }
        public string _OldPW;

        public string OldPWError
        {
            get => _OldPWError;
            set { _OldPWError = value; OnPropertyChanged(); }
        }
        private string _OldPWError;

        public bool OldPWHasError
        {
            set => _OldPWHasError = value;
        }
        private bool _OldPWHasError;

        /// <summary>
        /// Leaves all password validation to the server. The three values and the token go as
        /// request parameters, and the server's UserPasswordModel reply decides what the page
        /// shows.
        /// </summary>
        private void ChangePW()
        {
            var request = new RestRequest("Base/api/account/updateUserPassword?&action=do", Method.POST);
            request.AddParameter("newPassword", _NewPW);
            request.AddParameter("newPasswordConfirm", _ConfirmedNewPW);
            request.AddParameter("oldPassword", _OldPW);
            // This request authenticates with loginToken, while the other requests in these view
            // models use commtoken.
            request.AddParameter("token", Client.getInstance().cliFile.sessionData.loginToken);
            IRestResponse<UserPasswordModel> response = Client.Execute<UserPasswordModel>(request);

            // Data is null on a failed or unparsable response; the page then stays open as it is.
            UserPasswordModel userPasswordModel = response.Data;
            if (userPasswordModel == null)
                return;

            OldPWError = userPasswordModel.OldPasswordError;
            NewPWError = userPasswordModel.NewPasswordError;

            OldPWHasError = userPasswordModel.HasOldPasswordError;
            NewPWHasError = userPasswordModel.HasNewPasswordError;

            // OkNewPassword is compared with true, so only a true value closes the page. Otherwise
            // the error fields set above stay on screen.
            if (userPasswordModel.OkNewPassword == true)
            {
                App.NavigatePage.PopAsync();
            }
        }
        #endregion Constructor
        #region PropertyBind


        public event NotifyCollectionChangedEventHandler CollectionChanged;
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction)
        {
            CollectionChanged?.Invoke(this, changeAction);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}
