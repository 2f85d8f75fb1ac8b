namespace GarmeNix.Responses
{
    public partial class OpenPosition
    {
        bool _isSelected;

        /// <summary>Whether the trades screen has the position selected (for closing the selection).</summary>
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; OnPropertyChanged("IsSelected"); } }
    }
}
