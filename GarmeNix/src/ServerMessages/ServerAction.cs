/*
 * Runs each server message in two steps. DoActionAsync first calls Read, which each handler may
 * override to copy fields out of the raw parameter list into its own members. It then runs the
 * handler's DoAction on the UI thread, so those members are already set when DoAction reads them.
 * The Field and Number helpers give null and 0 for absent or unreadable fields, so a short message
 * leaves defaults in place instead of failing in Read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using GarmeNix.Responses;
using Xamarin.Forms;

namespace GarmeNix.ServerMessages
{
    /// <summary>
    /// The awaitable form every handler of a server message shares: the message's fields are read
    /// into the handler, then its DoAction runs on the UI thread, where the screens' data lives.
    /// </summary>
    abstract class ServerAction
    {
        public Task DoActionAsync(List<string> ProcessParameters)
        {
            // Read runs on the caller's thread and before the task is made. An exception in Read
            // therefore reaches the caller directly instead of through the returned task.
            Read(ProcessParameters);
            // The handler must also implement ServerResult. If it does not, the cast throws an
            // InvalidCastException on the UI thread, and the returned task carries it.
            return Device.InvokeOnMainThreadAsync(() => ((ServerResult)this).DoAction(ProcessParameters));
        }

        /// <summary>ProcessParameters[0] is the message's token; its fields follow.</summary>
        protected virtual void Read(List<string> ProcessParameters)
        {
        }

        /// <summary>
        /// Asking past the list's end gives null. For example, index 2 of a two-item list returns
        /// null instead of throwing.
        /// </summary>
        protected static string Field(List<string> ProcessParameters, int index) =>
            index < ProcessParameters.Count ? ProcessParameters[index] : null;

        /// <summary>
        /// Parses with the invariant culture, so "1.5" reads as 1.5 on any phone locale. Float
        /// style accepts a sign and an exponent but no thousands separator. A missing value, "abc"
        /// or "1,000" all give 0.
        /// </summary>
        protected static double Number(List<string> ProcessParameters, int index) =>
            double.TryParse(Field(ProcessParameters, index), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;
    }

    partial class AccountLiqResponse : ServerAction { }
    partial class AccountTransResponse : ServerAction { }
    partial class ChangeSymbolSettingsResponse : ServerAction { }
    partial class CreateNewAccountResponse : ServerAction { }
    partial class CreateNewClientResponse : ServerAction { }
    partial class CreateNewOfficeResponse : ServerAction { }
    partial class DeleteAccountHistoryResponse : ServerAction { }
    partial class DeleteAccountResponse : ServerAction { }
    partial class DeleteClientResponse : ServerAction { }
    partial class DisconnectSessionResponse : ServerAction { }
    partial class GetClientInfoResponse : ServerAction { }
    partial class GetDeliveryItemsResponse : ServerAction { }
    partial class GetOfficeInfoResponse : ServerAction { }
    partial class GetPrivsResponse : ServerAction { }
    partial class HandleAcceptOrderResult : ServerAction { }
    partial class HandleAccountAnalytics : ServerAction { }
    partial class HandleAccountHisotry : ServerAction { }
    partial class HandleAccountsRequest : ServerAction { }
    partial class HandleAlertHit : ServerAction { }
    partial class HandleBroadcastMessage : ServerAction { }
    partial class HandleChangeClinetParamResponse : ServerAction { }
    partial class HandleChangePassword : ServerAction { }
    partial class HandleClientsRequest : ServerAction { }
    partial class HandleCloseByHedgeRequest : ServerAction { }
    partial class HandleClosePositionRefliction : ServerAction { }
    partial class HandleCloseRequest : ServerAction { }
    partial class HandleDeleteAccountHistoryRow : ServerAction { }
    partial class HandleDeleteAlerts : ServerAction { }
    partial class HandleDeleteDeliveryItemRequest : ServerAction { }
    partial class HandleDeleteLimitOrderRequest : ServerAction { }
    partial class HandleDeleteMailRequest : ServerAction { }
    partial class HandleDeleteOpenPosition : ServerAction { }
    partial class HandleDeletePendingOrderResponse : ServerAction { }
    partial class HandleDeleteProviderRequest : ServerAction { }
    partial class HandleDeleteSLTPOrderRequest : ServerAction { }
    partial class HandleDeliveryOrder : ServerAction { }
    partial class HandleDepartmentsRequest : ServerAction { }
    partial class HandleDisconnect : ServerAction { }
    partial class HandleDisconnected : ServerAction { }
    partial class HandleDummyRequest : ServerAction { }
    partial class HandleFixedOrdersRequest : ServerAction { }
    partial class HandleUpdateLimitRequest : ServerAction { }
    partial class HandleUpdateProviderRequest : ServerAction { }
    partial class HandleUpdateUnit : ServerAction { }
    partial class TransferClientResponse : ServerAction { }
    partial class UpdateAccountInfoResponse : ServerAction { }
    partial class UpdateClientResponse : ServerAction { }
    partial class UpdateOfficeResponse : ServerAction { }

    /// <summary>A client's parameters changed: [1] its login id, [2] the parameters.</summary>
    partial class HandleUpdateOtherClient : ServerAction
    {
        object ClientParams;

        /// <summary>
        /// Only [2] is kept, as raw text. It is null when the message has fewer than three parts,
        /// and [1] is not read.
        /// </summary>
        protected override void Read(List<string> ProcessParameters) => ClientParams = Field(ProcessParameters, 2);
    }

    /// <summary>A position's stop loss and take profit changed: [1] its ticket, [2] SL, [3] TP.</summary>
    partial class HandleUpdateSLTPOrderResponse : ServerAction
    {
        long Ticket;
        decimal SL, TP;

        protected override void Read(List<string> ProcessParameters)
        {
            // The ticket goes through double and is truncated: "12.7" gives 12, and a missing
            // ticket gives 0.
            Ticket = (long)Number(ProcessParameters, 1);
            // A missing or unreadable stop loss or take profit becomes 0, the same value as a real
            // zero.
            SL = (decimal)Number(ProcessParameters, 2);
            TP = (decimal)Number(ProcessParameters, 3);
        }
    }

    /// <summary>A delivery request moved on: [1] its key, [2] its status, [3] the date it was processed.</summary>
    partial class HandleUpdateDeliveryItemRequest : ServerAction
    {
        string SerialSequenceKey, ProcessDate;
        ClientRequestStatus RequestStatus;

        protected override void Read(List<string> ProcessParameters)
        {
            SerialSequenceKey = Field(ProcessParameters, 1);
            // The status name is matched ignoring case. A numeric text also parses. On failure,
            // RequestStatus becomes the enum's zero value.
            Enum.TryParse(Field(ProcessParameters, 2), true, out RequestStatus);
            // The date is kept as the text the message carried and is not parsed.
            ProcessDate = Field(ProcessParameters, 3);
        }
    }

    /// <summary>
    /// A new quote: [1] the symbol (name or id), [2] bid and [3] ask, in the symbol's whole-number
    /// form. The symbol is the one the app keeps in Cache.Symbols, or none when it keeps none.
    /// </summary>
    partial class MarketDataReflection : ServerAction
    {
        double BidPrice, AskPrice;

        protected override void Read(List<string> ProcessParameters)
        {
            // A message with no [1] passes null to Find.
            Symbol = MWSymbol.Find(Field(ProcessParameters, 1));
            // Prices stay in the symbol's whole-number form and are not scaled here. A quote
            // carrying only a bid leaves AskPrice at 0.
            BidPrice = Number(ProcessParameters, 2);
            AskPrice = Number(ProcessParameters, 3);
        }
    }
}
