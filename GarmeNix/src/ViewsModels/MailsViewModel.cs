/*
 * Holds a Syncfusion DataSource for the mail list and announces its replacement through
 * PropertyChanged. Every assignment to Mails raises the event, even when the same instance is set
 * again. Both notification events are backed by private delegate fields, and the protected raise
 * helpers invoke them only when handlers are attached.
 */
using Syncfusion.DataSource;
using Syncfusion.ListView.XForms;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarmeNix.Responses;
using Xamarin.Forms;

namespace GarmeNix.ViewsModels
{
    public class MailsViewModel : INotifyPropertyChanged, INotifyCollectionChanged
    {
        DataSource _Mail;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailsViewModel()
        {
        }

        public DataSource Mails
        {
            get { return _Mail; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Mail = value;
                OnPropertyChanged(nameof(Mails));
            }
        }

        #region INotifyPropertyChanged
        private PropertyChangedEventHandler __PropertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { __PropertyChanged += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { __PropertyChanged -= value; }
        }
        #endregion

        #region INotifyCollectionChanged

        private NotifyCollectionChangedEventHandler __CollectionChanged;

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { __CollectionChanged += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { __CollectionChanged -= value; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction)
        {
            // Passes the caller's event args unchanged to every subscriber.
            __CollectionChanged?.Invoke(this, changeAction);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            __PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
