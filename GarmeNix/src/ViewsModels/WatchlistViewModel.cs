using System.Collections.ObjectModel;
using GarmeNix.Responses;

namespace GarmeNix.ViewsModels
{
    public class WatchlistViewModel
    {
        public ObservableCollection<OpenPosition> Positions { get; } = new ObservableCollection<OpenPosition>();

        /// <summary>After a partial close, shows the positions the app keeps now.</summary>
        public void ClosePartialPosition()
        {
            Positions.Clear();
            foreach (var p in Cache.Positions)
                Positions.Add(p);
        }
    }
}
