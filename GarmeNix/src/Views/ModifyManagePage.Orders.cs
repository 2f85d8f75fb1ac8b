using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using GarmeNix.Responses;

namespace GarmeNix.Views
{
    public partial class ModifyManagePage
    {
        List<PendingOrder> _pendingOrder = new List<PendingOrder>();

        /// <summary>Asks the server for the active orders and reloads the pending orders kept on the open positions.</summary>
        Task UpdateOrder(bool showLoading)
        {
            if (showLoading)
                UserDialogs.Instance.ShowLoading();
            App.TcpClient.GetOrders();
            _pendingOrder = Cache.Positions.Where(p => p.ManageOrders != null).SelectMany(p => p.ManageOrders).ToList();
            return Task.CompletedTask;
        }
    }
}
