using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GarmeNix.Responses
{
    /// <summary>
    /// A row of the watch list as its buttons read it: the instrument's name, whether it is a
    /// favourite, and whether the row is shown in the advanced layout.
    /// </summary>
    public class Ride : INotifyPropertyChanged
    {
        bool isFav;

        public string Name { get; set; }
        public bool Advanced { get; set; }
        public bool IsFav { get => isFav; set { isFav = value; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
