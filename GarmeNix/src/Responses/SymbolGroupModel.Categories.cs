using System.Collections.ObjectModel;

namespace GarmeNix.Responses
{
    /// <summary>A symbol group shows in the watch list as a row of its own, with its child groups.</summary>
    public partial class SymbolGroupModel
    {
        public ObservableCollection<SymbolGroupModel> categories { get; set; }
    }
}
