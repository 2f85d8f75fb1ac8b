/*
 * Fills the close-by picker with positions that oppose the page's position, sends the close-by
 * request and sets the amount hint. Each picker entry ends with its position id left-padded to 58
 * characters, and TicketOf reads that id back. PositionOf walks up from a control to its
 * CloseByHedgePage.
 */
using System;
using System.Linq;
using GarmeNix.Responses;
using GarmeNix.Views;
using Syncfusion.SfNumericTextBox.XForms;
using Xamarin.Forms;

namespace GarmeNix.Models
{
    /// <summary>Closes a position against an opposing one on the same symbol: the picker lists the
    /// opposing open positions, each entry ending with its ticket in the last 58 characters.</summary>
    public static class CloseByHedgeModel
    {
        /// <summary>
        /// For example, id 123 is written as 55 spaces followed by "123".
        /// </summary>
        const int IdWidth = 58;

        /// <summary>
        /// Returns null when no ancestor is a CloseByHedgePage.
        /// </summary>
        static OpenPosition PositionOf(Element e)
        {
            while (e != null && !(e is CloseByHedgePage)) e = e.Parent;
            return (e as CloseByHedgePage)?.position;
        }

        static long TicketOf(object entry)
        {
            var text = entry?.ToString();
            // Text that is null or shorter than 58 characters gives 0; Convert.ToInt64 throws if
            // the tail is not numeric.
            return text == null || text.Length < IdWidth ? 0 : Convert.ToInt64(text.Substring(text.Length - IdWidth).Trim());
        }

        public static void PrefillCloseByUIControls(Picker picker, Button update, SfNumericTextBox amount, Label status)
        {
            var pos = PositionOf(picker);
            picker.Items.Clear();
            if (pos == null) return;
            // Opposing means the same SymbolId with the other BuySell value.
            foreach (var p in Cache.Positions.Where(p => p.SymbolId == pos.SymbolId && p.BuySell != pos.BuySell))
                picker.Items.Add($"{p.SymbolName} {p.FormattedAmount} ({(p.BuySell == 1 ? "Buy" : "Sell")})" + p.Id.ToString().PadLeft(IdWidth));
            update.IsEnabled = false;
            status.Text = picker.Items.Count == 0 ? "No opposing position to close by" : "";
            // With no opposing position, the selection and the amount are left as they are.
            if (picker.Items.Count == 0) return;
            picker.SelectedIndex = 0;
            // Starts at this position's full quantity.
            amount.Value = (double)pos.Quantity;
        }

        public static void ButtonClicked(Picker picker, Button update, SfNumericTextBox amount, Label status)
        {
            var pos = PositionOf(picker);
            var other = Cache.Positions.FirstOrDefault(p => p.Id == TicketOf(picker.SelectedItem));
            // Any missing piece only sets the status text, and nothing is sent.
            if (pos == null || other == null || amount.Value == null)
            {
                status.Text = "Choose the position to close by";
                return;
            }
            // Without PosSymbol, a new MWSymbol supplies the ask and bid that are sent.
            var sym = pos.PosSymbol ?? new MWSymbol();
            App.TcpClient.CloseByHedge(pos.Id.ToString(), other.Id.ToString(), Convert.ToString(amount.Value), (decimal)sym.askValue, (decimal)sym.bidValue);
            // Asks for the open positions again after the close-by is sent.
            App.TcpClient.GetOpenPositions();
            update.IsEnabled = false;
            status.Text = "Sent";
        }

        public static void SetAmtHintText(Picker picker, SfNumericTextBox amount, OpenPosition position)
        {
            var other = Cache.Positions.FirstOrDefault(p => p.Id == TicketOf(picker.SelectedItem));
            // The hint is the smaller quantity, e.g. 5000 and 3000 give 3000, followed by the
            // quote currency.
            amount.Placeholder = other == null ? "Amount" : "Up to " + Math.Min(position.Quantity, other.Quantity).Round(0) + position.QuoteCurrency;
        }
    }
}
