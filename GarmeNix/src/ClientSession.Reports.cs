using System;
using System.Collections.Generic;
using System.Globalization;
using GarmeNix.Helpers;
using GarmeNix.Responses;
using VFXConnections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace GarmeNix
{
    public partial class ClientSession
    {
        /// <summary>The statement's rows go to the statement screen.</summary>
        void ReceiveStatement(ServerResponse response) => ReceiveRows(response, rows => MessagingCenter.Send(this, "GetStatementReport", rows));

        /// <summary>A reply's history rows (a list), handed on on the UI thread.</summary>
        void ReceiveRows(ServerResponse response, Action<List<AccountHistory>> take)
        {
            if (response == null || response.ResultCode <= 0)
                return;
            var rows = JsonHelpers.DeserializeList<AccountHistory>(ReadReply(response).Trim());
            Device.BeginInvokeOnMainThread(() => take(rows));
        }

        /// <summary>The account summary's required margin becomes the equity's margins, which the menu's Process entry shows.</summary>
        void ReceiveAccountSummary(ServerResponse response)
        {
            if (response == null || response.ResultCode <= 0)
                return;
            var summary = JsonConvert.DeserializeObject<AccountSummary>(ReadReply(response));
            var margin = (decimal)JObject.Parse(summary.SummaryData)["ReqMargin"];
            Device.BeginInvokeOnMainThread(() =>
            {
                App.AccountEquity = new AccountEquity { Margins = margin.ToString("N2", CultureInfo.InvariantCulture) };
                MessagingCenter.Send(this, "GetAccountSummary");
            });
        }
    }
}
