/*
 * Holds a provider's id, name, description, email, mobile, address and enabled flag, each set
 * through a property that stores the value in a private field and then raises PropertyChanged.
 * Every setter goes through OnPropertyChanged, which takes the calling property's name from
 * CallerMemberName, so listeners receive names exactly as spelled, such as ProvidertId and
 * isEnabled. The event fires on every assignment, even when the new value equals the old one.
 */
using System.ComponentModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using GarmeNix.Models;

namespace GarmeNix.Models.Responses
{
    public class Provider : INotifyPropertyChanged, INotifyCollectionChanged
    {
        private long id;
        private string name;
        private string desc;
        private string email;
        private string mobile;
        private string address;
        private bool enabled;

        public long ProvidertId
        {
            set
            {
                id = value;
                OnPropertyChanged();
            }
        }
        public string ProvidertName
        {
            set
            {
                name = value;
                OnPropertyChanged();
            }
        }
        public string ProviderDescription
        {
            set
            {
                desc = value;
                OnPropertyChanged();
            }
        }
        public string ProviderEmail
        {
            set
            {
                email = value;
                OnPropertyChanged();
            }
        }
        public string ProviderMobile
        {
            set
            {
                mobile = value;
                OnPropertyChanged();
            }
        }
        public string ProviderAddress
        {
            set
            {
                address = value;
                OnPropertyChanged();
            }
        }
        public bool isEnabled
        {
            set
            {
                enabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The null check skips raising when nothing has subscribed. Called from a setter,
        /// propertyName becomes that setter's property name; an explicit empty string is the
        /// convention for all properties having changed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
