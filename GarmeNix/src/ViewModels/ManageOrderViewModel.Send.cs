using System;
using System.Globalization;

namespace GarmeNix.ViewModels
{
    public partial class ManageOrderViewModel
    {
        /// <summary>
        /// Sends the position's amount, take-profit and stop-loss as its managing orders (new ones
        /// while it has neither, else updated), then asks for the positions again.
        /// </summary>
        void ModifyManage()
        {
            if (pos == null)
                return;
            var send = pos.SL == 0 && pos.TP == 0 ? (Action<string, string, string, string, string, string>)App.TcpClient.NewManageSLTP : App.TcpClient.UpdateManageSLTP;
            send(pos.PositionId, pos.SymbolId.ToString(CultureInfo.InvariantCulture), amount ?? pos.Amount.ToString(CultureInfo.InvariantCulture),
                _TP ?? "", _SL ?? "", pos.sym?.LastQuote.ToString("o", CultureInfo.InvariantCulture) ?? "");
            App.TcpClient.GetOpenPositions();
        }
    }
}
