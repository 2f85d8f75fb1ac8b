namespace GarmeNix.Responses
{
    public partial class PendingOrder
    {
        bool _isSelected;

        /// <summary>Whether the trades screen has the order selected (for cancelling the selection).</summary>
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; OnPropertyChanged("IsSelected"); } }
    }
}
