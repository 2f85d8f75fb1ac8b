/*
 * Holds two values for the side menu, the mail badge text and whether the account is live, and
 * raises PropertyChanged for them through its own event and private handler.
 */
using Xamarin.Forms;
using System.ComponentModel;
using GarmeNix.Helpers;
using GarmeNix.Models;
using System.Runtime.CompilerServices;
using GarmeNix.Services;
using GarmeNix.Views;

namespace GarmeNix.ViewsModels
{
    /// <summary>
    /// Side menu model: the mail badge text and the live-account flag.
    /// </summary>
    public class MasterViewModel : INotifyPropertyChanged
    {
        string _AcoountName;
        string _MailBadge;
        /// <summary>
        /// Defaults to false until a caller sets it; like MailBadge, it notifies only on a change.
        /// </summary>
        bool _LiveAccount;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MasterViewModel()
        {
        }
        
        public string MailBadge
        {
            get
            {
                return _MailBadge;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Notifies only on real changes, so setting the same badge text again does not
                // refresh the view.
                if (_MailBadge != value)
                {
                    _MailBadge = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool LiveAccount
        {
            get
            {
                return _LiveAccount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_LiveAccount != value)
                {
                    _LiveAccount = value;
                    OnPropertyChanged();
                }
            }
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Backing delegate for the custom add and remove accessors; OnPropertyChanged raises it.
        /// </summary>
        private PropertyChangedEventHandler __PropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { __PropertyChanged += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { __PropertyChanged -= value; }
        }
        /// <summary>
        /// CallerMemberName fills propertyName with the calling member, so the LiveAccount setter
        /// raises "LiveAccount"; with no handler attached, nothing is raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            __PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
