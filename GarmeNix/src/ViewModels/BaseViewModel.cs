/*
 * Abstract base that gives view models change notification, busy, loading and title flags that
 * raise it, and helpers that pop the current page or modal page. OnCallBack is an empty virtual
 * hook for subclasses. Both pop helpers queue their work on the UI thread and return at once.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    public abstract partial class BaseViewModel : INotifyPropertyChanged
    {
        private bool _isLoading;
        private bool isBusy;
        private string title;
        public virtual void OnCallBack() { }
        public ICommand BackCommand { get; }
        public ICommand BackModalCommand { get; }
        /// <summary>
        /// Returns at once and the pop is queued on the UI thread; callers cannot await the
        /// navigation or see its exceptions.
        /// </summary>
        public void BackAsync()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Application.Current.MainPage.Navigation.PopAsync();
            });
        }
        /// <summary>
        /// Modal counterpart of BackAsync: it pops the top modal page in the same fire-and-forget
        /// way.
        /// </summary>
        public void BackModelAsync()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Application.Current.MainPage.Navigation.PopModalAsync();
            });

        }

        #region Internal Properties / Backing Fields

        /// <summary>
        /// Write-only; the setter raises PropertyChanged for IsLoading on every assignment, even
        /// when the value is unchanged.
        /// </summary>
        public bool IsLoading
        {
            set
            {
                _isLoading = value;
                OnPropertyChanged();
            }
        }

        public bool IsBusy
        {
            get => isBusy;
            set
            {
                // No equality check, so setting the same value still notifies listeners.
                isBusy = value;
                OnPropertyChanged();
            }
        }

        public string Title
        {
            set
            {
                title = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Interface Impl
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // A local copy keeps a handler removed on another thread from turning the invoke into
            // a null dereference.
            var changed = PropertyChanged;
            changed?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
