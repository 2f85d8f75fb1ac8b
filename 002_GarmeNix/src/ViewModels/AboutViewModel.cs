using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// Exposes read-only about-page data and link commands; every getter-only member here is left
    /// at its default because the constructor assigns nothing.
    /// </summary>
    public class AboutViewModel : INotifyPropertyChanged
    {
        public AboutViewModel()
        {
        }

        /// <summary>
        /// The new modifier hides nothing, since the class derives only from object and
        /// INotifyPropertyChanged.
        /// </summary>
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
            // Copying the handler to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a null dereference.
            NotifyCollectionChangedEventHandler changed = CollectionChanged;
            changed?.Invoke(this, changeAction);
        }

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            var changed = PropertyChanged;
            changed?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
