/*
 * Backs the mail list screen. The constructor builds the commands and an empty Mails collection,
 * then starts an asynchronous fetch that fills the collection from the server reply and sets
 * IsListEmpty. Searching applies a From/Subject filter to the DataSource of the list view on
 * MailPage, so MailPage must be assigned before a search runs. Tapping an item pushes a
 * MailDetailsPage for it, and the new-mail command hides the master menu and pushes SendMailPage.
 */
using Microsoft.AppCenter.Analytics;
using Syncfusion.DataSource;
using Syncfusion.DataSource.Extensions;
using Syncfusion.ListView.XForms;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Input;
using GarmeNix.Helpers;
using GarmeNix.Responses;
using GarmeNix.Services;
using GarmeNix.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeNix.ViewsModels
{
    public class MailViewModel : ViewModels.BaseViewModel
    {
        private bool _isListEmpty;

        /// <summary>
        /// Bound flag for the empty-list state; the setter raises change notification only when the
        /// value differs, so assigning the same value again stays silent.
        /// </summary>
        public bool IsListEmpty
        {
            get
            {
                return _isListEmpty;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_isListEmpty != value)
                {
                    _isListEmpty = value;
                    OnNotifyPropertyChanged();
                }
            }
        }

        public ObservableCollection<Mail> Mails
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        private readonly ICommand _openNewMailCommand;
        public ICommand OpenNewMailCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        private readonly ICommand _mailSearchCommand;
        public ICommand MailSearchCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        private readonly ICommand _tapCommand;
        public ICommand TapCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailViewModel()
        {
            OpenNewMailCommand = new Command(ExecuteOpenNewMail);
            MailSearchCommand = new Command<string>(ExecuteMailSearch);
            TapCommand = new Command<Syncfusion.ListView.XForms.ItemTappedEventArgs>(ExecuteTap);
            Mails = new ObservableCollection<Mail>();
            // Starts the fetch without awaiting it, so the constructor returns before any mail
            // arrives; Mails must already exist because the fetch adds into it.
            LoadMails();
        }

        /// <summary>
        /// Asks the server for the user's mails and lists them.
        /// </summary>
        async void LoadMails()
        {
            // Items are appended one by one to the existing collection, so bound lists update per
            // item; an empty reply leaves Count at 0, which then sets IsListEmpty to true.
            foreach (var mail in JsonHelpers.DeserializeList<Mail>(await App.TcpClient.Ask(App.TcpClient.GetMails)))
                Mails.Add(mail);
            IsListEmpty = Mails.Count == 0;
        }

        string searchText;
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExecuteOpenNewMail(object obj)
        {
            // Any exception from analytics is caught and dropped, so tracking cannot stop the
            // navigation below.
            try { Analytics.TrackEvent("Mail:::: New mail opened"); } catch { }
            // Closes the master side menu before the new page is pushed.
            App.MasterPage.IsPresented = false;
            // The push is queued on the main thread because navigation changes the UI.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await App.NavigatePage.PushAsync(new SendMailPage() { });
            });
        }      
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NavigateToMail(Mail Mail)
        {
            // ExecuteTap passes ItemData through an as-cast, so an item that is not a Mail arrives
            // here as null and no page is pushed.
            if (Mail != null)
            {
                // Loads the mail by Identifier into a new, discarded SendMailViewModel before
                // the detail page is pushed with the mail.
                new SendMailViewModel().GetMailById(Mail.Identifier);

                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.NavigatePage.PushAsync(new MailDetailsPage(Mail));
                });
            }
        }
        /// <summary>
        /// Assigned by the owning page; search and filter code read its lvMails list through this
        /// property.
        /// </summary>
        public MailPage MailPage { [MethodImpl(MethodImplOptions.NoInlining)] internal set; get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ExecuteMailSearch(string query)
        {
            // The filter is set and refreshed on the UI thread because it redraws the bound list
            // view.
            Device.BeginInvokeOnMainThread(() =>
            {
                MailPage.lvMails.DataSource.Filter = FilterMail;
                MailPage.lvMails.DataSource.RefreshFilter();
               
                // Clears the empty flag only when at least one item passes the filter; a filter
                // that leaves no items does not change the flag here.
                if (MailPage.lvMails.DataSource.DisplayItems.Count > 0)
                {
                    IsListEmpty = false;
                }
            });

            // A null or empty query matches every mail; otherwise it is a case-insensitive
            // substring match on From or Subject, and null fields are skipped. Example: query
            // "inv" matches Subject "Invoice", because "INVOICE" contains "INV".
            bool FilterMail(object o)
            {
                var mail = (Mail)o;
                return (string.IsNullOrEmpty(query)) ||
                (mail.From != null && (mail.From).ToUpper().Contains(query.ToUpper())
                || mail.Subject != null && mail.Subject.ToUpper().Contains(query.ToUpper())) ;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnCallBack()
        {
            try { Analytics.TrackEvent("Mail:::: OnCallBack"); } catch { }
            // Reapplies the search filter with the stored searchText.
            ExecuteMailSearch(searchText);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void FilterMails(string query)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                MailPage.lvMails.DataSource.Filter = FilterMail;
                MailPage.lvMails.DataSource.RefreshFilter();

                if (MailPage.lvMails.DataSource.DisplayItems.Count > 0)
                {
                    IsListEmpty = false;
                }
            });

            bool FilterMail(object o)
            {
                var mail = (Mail)o;
                return (string.IsNullOrEmpty(query)) ||
                (mail.From != null && (mail.From).ToUpper().Contains(query.ToUpper())
                || mail.Subject != null && mail.Subject.ToUpper().Contains(query.ToUpper()));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteTap(Syncfusion.ListView.XForms.ItemTappedEventArgs query)
        {
            NavigateToMail(query.ItemData as Mail);
        }
    }
}
