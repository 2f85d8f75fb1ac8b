using System.Collections.Specialized;
using System.ComponentModel;
using CSharp.OperationResult;
using System.Xml.Serialization;

namespace GarmeNix.Responses
{
    /// <summary>
    /// Class for the SymbolGroupModel
    /// </summary>
    public partial class SymbolGroupModel : MWSymbol, INotifyPropertyChanged, INotifyCollectionChanged
    {
        #region Private Backing Fields
        /// <summary>
        /// Private Backing fields for the class variables
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Name and GroupID raise no change notification, so a bound view only shows them as they
        /// were when first read.
        /// </summary>
        private string _name;
        private long _groupID;

        #endregion

        #region Public Properties
        /// <summary>
        /// Setting this raises a change for "SelectColor" only, not for "IsSelected", so bindings
        /// must go through the "SelectColor" name to refresh.
        /// </summary>
        public bool IsSelected
        { get { return _isSelected; } set { _isSelected = value; OnPropertyChanged("SelectColor"); } }
        public string Name { get { return _name; } set { _name = value; } }
        public long GroupID {get { return _groupID; } set {_groupID = value; } }

        #endregion
        #region Method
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

        /// <summary>
        /// called when ever a propery changed
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // The handler is copied into a local first so that an unsubscribe between the null
            // check and the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
