using GarmeNix.Views;

namespace GarmeNix.ViewModels
{
    public partial class TreeViewModel
    {
        /// <summary>The category the tree opens at: 1-based into CategoryReference's list, 0 for none.</summary>
        public int AccountCategory { get; set; }

        /// <summary>The details tab the last tap chose, and a flag each tap raises anew.</summary>
        public TreePageSelection? SelectedItemTapped { get; set; }
        public bool IsTapped { get; set; }
    }
}
