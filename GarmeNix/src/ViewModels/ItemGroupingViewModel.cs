using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// The symbols the watch list can show, grouped by their first letter, each marked when the
    /// user keeps it in the watch list (what the local store holds, else every symbol).
    /// </summary>
    public class ItemGroupingViewModel
    {
        public ItemGroupingViewModel()
        {
            DatabaseConfiguration.Database.LoadSymbols();
            var saved = DatabaseConfiguration.Database.SymbolsList ?? new System.Collections.Generic.List<SqliteDB.SymbolDB>();
            foreach (var group in Cache.Symbols.Where(s => !string.IsNullOrEmpty(s.Symbol)).OrderBy(s => s.Symbol).GroupBy(s => s.Symbol.Substring(0, 1)))
                ItemsInGroups.Add(new SymbolChoiceGroup(group.Key, group.Select(s =>
                    new SymbolChoice { Name = s.Symbol, IsSelected = saved.FirstOrDefault(d => d.SymbolName == s.Symbol)?.IsVisible ?? !s.IsHide })));
        }

        public ObservableCollection<SymbolChoiceGroup> ItemsInGroups { get; } = new ObservableCollection<SymbolChoiceGroup>();
    }

    public class SymbolChoiceGroup : ObservableCollection<SymbolChoice>
    {
        public SymbolChoiceGroup(string key, System.Collections.Generic.IEnumerable<SymbolChoice> items) : base(items) => Key = key;

        public string Key { get; }
        public ObservableCollection<SymbolChoice> Items => this;
    }

    /// <summary>A symbol and whether the watch list shows it.</summary>
    public class SymbolChoice : INotifyPropertyChanged
    {
        bool isSelected;

        public string Name { get; set; }
        public bool IsSelected { get => isSelected; set { isSelected = value; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged([CallerMemberName] string name = "") => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
}
