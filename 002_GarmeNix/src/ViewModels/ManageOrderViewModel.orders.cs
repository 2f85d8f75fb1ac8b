using System.Globalization;

namespace GarmeNix.ViewModels
{
    public partial class ManageOrderViewModel
    {
        /// <summary>Sends the position's amount, take-profit and stop-loss as its managing orders.</summary>
        void ModifyManage()
        {
            if (pos == null)
                return;
            App.TcpClient.NewManageSLTP(pos.Key, pos.SymbolId.ToString(CultureInfo.InvariantCulture), amount ?? pos.Amount.ToString(CultureInfo.InvariantCulture),
                _TP ?? "", _SL ?? "", pos.sym?.LastQuote.ToString("o", CultureInfo.InvariantCulture) ?? "");
        }
    }
}
