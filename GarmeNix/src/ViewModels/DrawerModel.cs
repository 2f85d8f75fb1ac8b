/*
 * Holds the image, name and badge text for one drawer entry, and each setter raises
 * PropertyChanged so that bound views refresh after any change.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GarmeNix.ViewModels
{
    public class DrawerModel : INotifyPropertyChanged
    {
        private string image;
        private string name;
        private string _Badge;
       

        #region Public Properties
        public string Image
        {
            get { return image; }
            // The value is stored before the notification is raised, so handlers that read the
            // property see the new value.
            set { image = value; OnPropertyChanged(""); }
        }
        public string Name
        {
            get { return name; }
            set { name = value; OnPropertyChanged(""); }
        }
        public string Badge
        {
            get { return _Badge; }
            set { _Badge = value; OnPropertyChanged(""); }
        }
        #endregion

        #region Public Events
        public event PropertyChangedEventHandler PropertyChanged;
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion

        #region Protected Methods

        protected virtual void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs changeAction)
        {
        }

        /// <summary>
        /// When the argument is omitted, CallerMemberName fills it with the caller's member name;
        /// the null check means that raising with no subscribers does nothing.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

}
