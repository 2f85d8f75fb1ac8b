/*
 * Looks up the server whose IP equals the TCP client's address once, in the constructor, and fixes
 * every exposed value at that moment, since all properties are get-only. The link commands close
 * over that lookup, so a later change of connection does not affect an existing instance. The two
 * protected raise helpers copy the event delegate before invoking it.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// Exposes read-only about-page data and link commands: the app's version, and the site, mail
    /// and phone of the server the session is connected to.
    /// </summary>
    public class AboutViewModel : INotifyPropertyChanged
    {
        public AboutViewModel()
        {
            // FirstOrDefault yields null when no server's IP matches, and the null-conditional
            // reads below then leave CompanyLogo and Site null.
            var server = new Services.ServerService().GetListOfServers().FirstOrDefault(s => s.IP == App.TcpClient.Address);
            Version = App.AppVersion;
            CompanyLogo = server?.CompanyLogo;
            Site = server?.Site;
            OpenWebsiteCommand = new Command(async () => await Browser.OpenAsync(Site));
            // Subject and body are empty strings; the recipient is the matched server's Email, or
            // null when no server matched.
            SendEmailCommand = new Command(async () => await Email.ComposeAsync("", "", server?.Email));
            // The dialer receives a null number when no server matched.
            MakePhoneCallCommand = new Command(() => PhoneDialer.Open(server?.PhoneNumber));
        }

        public new event PropertyChangedEventHandler PropertyChanged;
        public new event NotifyCollectionChangedEventHandler CollectionChanged;
        public ICommand OpenWebsiteCommand 
        { 
            get; 
        }
        public ICommand SendEmailCommand 
        { 
            get; 
        }

        public ICommand OpenFaceBookCommand 
        { 
            get; 
        }

        public ICommand OpenTwitterCommand 
        { 
            get; 
        }

        public ICommand OpenYoutubeCommand 
        { 
            get; 
        }

        public ICommand OpenLinkedinCommand 
        { 
            get; 
        }

        public ICommand MakePhoneCallCommand 
        { 
            get; 
        }

        public string Version { get; }

        public string CompanyLogo { get; }

        public string CompanyLogoBackup { get; }

        public string Site { get; }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs changeAction)
        {
            // The delegate is copied to a local so a handler removed between the null check and
            // the call cannot cause a NullReferenceException.
            NotifyCollectionChangedEventHandler changed = CollectionChanged;
            changed?.Invoke(this, changeAction);
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no argument is passed.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            var changed = PropertyChanged;
            changed?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
