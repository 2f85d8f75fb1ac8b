using System.Collections.ObjectModel;
using GarmeNix.Responses;

namespace GarmeNix.ViewsModels
{
    public class MyPositionsViewModel
    {
        public ObservableCollection<OpenPosition> Positions { get; } = new ObservableCollection<OpenPosition>();

        /// <summary>Asks the server for the positions and shows the ones the app keeps.</summary>
        public void RefreshBackgroundPositions()
        {
            App.TcpClient.GetOrders();
            Positions.Clear();
            foreach (var p in Cache.Positions)
                Positions.Add(p);
        }
    }
}
