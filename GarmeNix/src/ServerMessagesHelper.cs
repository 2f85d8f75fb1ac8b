/*
 * Keeps a ten-slot table of sent requests and hands out their message numbers in rotation. A
 * number is only handed out by the finder; the caller stores its request in that slot. Replies go
 * back to the session that sent the request. Messages the server sends unprompted are split into
 * fields, decrypted, and given to a fresh handler chosen by token. The finder and
 * ClearAcknowledgedMessages both lock the array, and clearing acknowledged slots is what lets
 * later rounds find them free again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarmeNix.ServerMessages;
using VFXConnections;

namespace GarmeNix
{
    /// <summary>
    /// The table of sent requests by their message number (0 to 9), through which a reply frame
    /// finds its request.
    /// </summary>
    public static class ServerMessagesHelper
    {
        /// <summary>
        /// The array's length sets the wrap in the finder, so resizing it changes the range of
        /// message numbers.
        /// </summary>
        public static readonly ClientRequest[] ServerMessagesCollection = new ClientRequest[10];

        /// <summary>
        /// The last number handed out. The search starts just past it, so the first call tries 1
        /// before 0.
        /// </summary>
        static int lastIndex;

        /// <summary>
        /// The next number after the last one given whose slot is empty or acknowledged; when all
        /// are waiting, the next number anyway.
        /// </summary>
        public static int FindAvaliableServerMessageIndex()
        {
            // Locking the table keeps two senders from taking the same free number at once;
            // ClearAcknowledgedMessages takes the same lock.
            lock (ServerMessagesCollection)
            {
                int n = ServerMessagesCollection.Length;
                // Tries each of the n slots once, ending on lastIndex itself when i equals n.
                for (int i = 1; i <= n; i++)
                {
                    // Worked example: with lastIndex 9 and n 10, i = 1 gives 0, i = 2 gives 1, and
                    // i = 10 gives 9 again.
                    int index = (lastIndex + i) % n;
                    var request = ServerMessagesCollection[index];
                    // A slot is free when it is empty or its request has been acknowledged; the
                    // first such slot becomes the new lastIndex.
                    if (request == null || request.Acknowledged)
                        return lastIndex = index;
                }
                // Every slot holds an unacknowledged request, so the number after lastIndex is
                // handed out even though its slot is still taken.
                return lastIndex = (lastIndex + 1) % n;
            }
        }

        /// <summary>
        /// Hands a reply's text to the session that sent the request.
        /// </summary>
        public static void ReceiveServerResponse(ClientRequest Request, string ParametersString, VFXToken Token)
        {
            // A null request, or a request with no session, drops the reply without any notice.
            Request?.ServerAppClient?.ReceiveFromServer(Token, ParametersString);
        }

        /// <summary>
        /// The handler of each message the server sends of its own accord, by the token the
        /// message is numbered with.
        /// </summary>
        static readonly Dictionary<TokensEnum, Func<ServerResult>> Handlers = new Dictionary<TokensEnum, Func<ServerResult>>
        {
            [TokensEnum.MARKET_DATA_TOKEN] = () => new MarketDataReflection(),
            [TokensEnum.UPDATE_OPEN_POSITION_TOKEN] = () => new HandleUpdatePosition(),
            [TokensEnum.SLTP_ORDER_UPDATED_TOKEN] = () => new HandleUpdateSLTPOrderResponse(),
            [TokensEnum.DELETE_PENDING_ORDER_TOKEN] = () => new HandleDeletePendingOrderResponse(),
            [TokensEnum.DELETE_OPEN_POSITION_TOKEN] = () => new HandleDeleteOpenPosition(),
            [TokensEnum.CLOSE_OPEN_POSITION_TOKEN] = () => new HandleClosePositionRefliction(),
            [TokensEnum.POSITIONS_CLOSED_BY_HEDGE_TOKEN] = () => new HandleCloseByHedgeRequest(),
            [TokensEnum.LIMIT_ORDER_UPDATED_TOKEN] = () => new HandleUpdateLimitRequest(),
            [TokensEnum.DELETE_LIMIT_ORDER_TOKEN] = () => new HandleDeleteLimitOrderRequest(),
            [TokensEnum.DELETE_SL_TP_ORDER_TOKEN] = () => new HandleDeleteSLTPOrderRequest(),
            [TokensEnum.ACCEPT_ORDER_TOKEN] = () => new HandleAcceptOrderResult(),
            [TokensEnum.CLOSE_POS_ORDER_TOKEN] = () => new HandleCloseRequest(),
            [TokensEnum.ACCOUNT_LIQUIDATED_TOKEN] = () => new AccountLiqResponse(),
            [TokensEnum.ACCOUNT_TRANS_TOKEN] = () => new AccountTransResponse(),
            [TokensEnum.ALERT_HIT_TOKEN] = () => new HandleAlertHit(),
            [TokensEnum.DELETE_ALERT_TOKEN] = () => new HandleDeleteAlerts(),
            [TokensEnum.BROADCAST_MSG_TOKEN] = () => new HandleBroadcastMessage(),
            [TokensEnum.MAIL_DELETED_TOKEN] = () => new HandleDeleteMailRequest(),
            [TokensEnum.DISCONNECT_TOKEN] = () => new HandleDisconnect(),
            [TokensEnum.SESSION_LOGGED_OFF_TOKEN] = () => new HandleDisconnected(),
            [TokensEnum.DISCONNECT_SESSION_TOKEN] = () => new DisconnectSessionResponse(),
            [TokensEnum.CHANGE_PASSWORD_TOKEN] = () => new HandleChangePassword(),
            [TokensEnum.CHANGE_CLIENT_PARAM_TOKEN] = () => new HandleChangeClinetParamResponse(),
            [TokensEnum.CHANGE_SYMBOL_SETTINGS_WEB_TOKEN] = () => new ChangeSymbolSettingsResponse(),
            [TokensEnum.GET_PRIVS_TOKEN] = () => new GetPrivsResponse(),
            [TokensEnum.GET_ACCOUNTS_TOKEN] = () => new HandleAccountsRequest(),
            [TokensEnum.GET_CLIENTS_TOKEN] = () => new HandleClientsRequest(),
            [TokensEnum.GET_DEPARTMENTS_TOKEN] = () => new HandleDepartmentsRequest(),
            [TokensEnum.GET_ACCOUNT_HISTORY_TOKEN] = () => new HandleAccountHisotry(),
            [TokensEnum.GET_ACCOUNT_ANALYTICS_HISTORY_TOKEN] = () => new HandleAccountAnalytics(),
            [TokensEnum.DELETE_CLOSE_POS_TOKEN] = () => new DeleteAccountHistoryResponse(),
            [TokensEnum.DELETE_ACCOUNT_HISTORY_TOKEN] = () => new HandleDeleteAccountHistoryRow(),
            [TokensEnum.NEW_CLIENT_TOKEN] = () => new CreateNewClientResponse(),
            [TokensEnum.GET_CLIENT_INFO_TOKEN] = () => new GetClientInfoResponse(),
            [TokensEnum.UPDATE_CLIENT_INFO_TOKEN] = () => new UpdateClientResponse(),
            [TokensEnum.DELETE_CLIENT_TOKEN] = () => new DeleteClientResponse(),
            [TokensEnum.TRANSFER_CLIENT_TOKEN] = () => new TransferClientResponse(),
            [TokensEnum.UPDATE_OTHER_CLIENT_TOKEN] = () => new HandleUpdateOtherClient(),
            [TokensEnum.NEW_OFFICE_TOKEN] = () => new CreateNewOfficeResponse(),
            [TokensEnum.GET_OFFICE_INFO_TOKEN] = () => new GetOfficeInfoResponse(),
            [TokensEnum.UPDATE_OFFICE_INFO_TOKEN] = () => new UpdateOfficeResponse(),
            [TokensEnum.NEW_ACCOUNT_TOKEN] = () => new CreateNewAccountResponse(),
            [TokensEnum.UPDATE_ACCOUNT_TOKEN] = () => new UpdateAccountInfoResponse(),
            [TokensEnum.DELETE_ACCOUNT_TOKEN] = () => new DeleteAccountResponse(),
            [TokensEnum.GET_DELIVERY_ITEMS_TOKEN] = () => new GetDeliveryItemsResponse(),
            [TokensEnum.UPDATE_DELIVERY_ITEM_TOKEN] = () => new HandleUpdateDeliveryItemRequest(),
            [TokensEnum.DELETE_DELIVERY_ITEM_TOKEN] = () => new HandleDeleteDeliveryItemRequest(),
            [TokensEnum.GET_DELIVERY_ORDERS_TOKEN] = () => new HandleDeliveryOrder(),
            [TokensEnum.GET_FIXED_ORDER] = () => new HandleFixedOrdersRequest(),
            [TokensEnum.UPDATE_PROVIDER_TOKEN] = () => new HandleUpdateProviderRequest(),
            [TokensEnum.DELETE_PROVIDER_TOKEN] = () => new HandleDeleteProviderRequest(),
            [TokensEnum.UPDATE_UNIT_TOKEN] = () => new HandleUpdateUnit(),
        };

        /// <summary>
        /// A message the server sent of its own accord, "TOKEN!field;field…", each field encrypted
        /// as a reply's payload is: its handler gets the token, then the fields, read with the
        /// session's token. A token with no handler is let go.
        /// </summary>
        public static Task ReceiveServerMessage(int Token, string ParametersString, VFXToken SessionToken)
        {
            // A token with no handler returns an already completed task, so callers can await both
            // paths the same way.
            if (!Handlers.TryGetValue((TokensEnum)Token, out var handler))
                return Task.CompletedTask;
            // The token goes first, as text, so the first decrypted field sits at index 1;
            // HandleUpdatePosition reads its position from that index.
            var parameters = new List<string> { Token.ToString() };
            // Each field is decrypted with the session's token. An empty string still yields one
            // empty field, and a null string throws here.
            parameters.AddRange(ParametersString.Split(';').Select(SessionToken.DecryptServerParameters));
            // A new handler is built for every message, so no parsed state carries over from one
            // message to the next.
            return handler().DoActionAsync(parameters);
        }

        /// <summary>
        /// Nulls acknowledged slots so the finder can reuse them; slots with unacknowledged
        /// requests stay taken.
        /// </summary>
        public static void ClearAcknowledgedMessages()
        {
            // Takes the same lock as the finder, so a slot is never cleared while a number is
            // being chosen.
            lock (ServerMessagesCollection)
            {
                // Comparing with true makes empty slots count as not acknowledged, so a null slot
                // is skipped instead of throwing.
                for (int i = 0; i < ServerMessagesCollection.Length; i++)
                    if (ServerMessagesCollection[i]?.Acknowledged == true)
                        ServerMessagesCollection[i] = null;
            }
        }
    }
}
