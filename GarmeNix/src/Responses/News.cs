using System;
using System.Collections.Specialized;
using System.ComponentModel;
using GarmeNix.Services;

namespace GarmeNix.Responses
{
    /// <summary>
    /// A news item whose details are fetched on demand.
    /// </summary>
    public class News : INotifyPropertyChanged, INotifyCollectionChanged
    {
        #region Events and memebers for local class used

        /// <summary>
        /// Raised only after the details have been fetched without error, never on failure.
        /// </summary>
        public event EventHandler NewsLoaded;

        #endregion

        #region Backing Filelds
        private long _id;
        private DateTime _time;
        private string _displayedTime;
        private string _title;
        private string _details;
        #endregion
        #region Properties

        /// <summary>
        /// The setters of ID, Time and DisplayedTime are write-only, so they cannot be read back
        /// from outside.
        /// </summary>
        public long ID { set { _id = value; } }
        public DateTime Time { set { _time = value; } }
        public string DisplayedTime { set { _displayedTime = value; } }
        /// <summary>
        /// Hour and minute are not zero-padded, so 9:05 shows as "9:5".
        /// </summary>
        public string LongDisplayedTime { get { return _time.ToLongDateString() + " " + _time.Hour + ":" + _time.Minute; } }
        public string Title { get { return _title; } set { _title = value; } }
        public string Details { get { return _details; } set { _details = value; OnPropertyChanged(); } }

        #endregion
        #region Event Handler
        /// <summary>
        /// Event handler for the property changed
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Event handler for the collection changed
        /// </summary>
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion

        #region Constructor

        public News()
        {
          
        }
        #endregion

        /// <summary>
        /// load the details of the news item
        /// </summary>
        public async void LoadNewsDetails()
        {
            // The method is async void, so any exception must be caught here, because no caller
            // can await it or catch it.
            try
            {
                // The ID is sent as its decimal string, for example 42 becomes "42".
                Details = await ConnectionManager.DataFetcher.GetNewsDetails(_id.ToString());

                NewsLoaded?.Invoke(this, new EventArgs());
            }
            catch (Exception ex)
            {
                // On failure the error is only written to the console, NewsLoaded is not raised
                // and the details keep their old value.
                Console.WriteLine(ex.Message);
            }
        }

        #region Method
        /// <summary>
        /// called when ever a propery changed
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
