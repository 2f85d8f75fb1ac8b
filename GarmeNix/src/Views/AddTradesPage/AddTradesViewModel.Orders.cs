using System;
using GarmeNix.Responses;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace GarmeNix.Views.AddTradesPage
{
    public partial class AddTradesViewModel
    {
        /// <summary>The pending order each tab after the market one places.</summary>
        static readonly OrderTypesEnum[] PendingTypes = { OrderTypesEnum.BuyLimit, OrderTypesEnum.BuyStopLimit, OrderTypesEnum.SellLimit, OrderTypesEnum.SellStopLimit };

        /// <summary>
        /// Sends what the page holds: on the market tab a buy or sell of the amount, on another
        /// tab a pending order at the at-price with its SL and TP; the page closes and the user
        /// is told the server's reply.
        /// </summary>
        async void SendOrder()
        {
            string told;
            try
            {
                var order = JObject.Parse(await App.TcpClient.Ask(reply =>
                {
                    if (_selectedAutomationTab == 0)
                        App.TcpClient.MarketOrder(_tradeSymbol, Buysell == 0, Parse(_amount) ?? 0, reply);
                    else
                        App.TcpClient.newLimitOrder(_tradeSymbol.SymbolID, (int)PendingTypes[_selectedAutomationTab - 1], _amount, _formatedAtPrice, _formattedSL, _formattedTP,
                            ClientSession.OrderTime, ClientSession.OrderTime, "", _comment, reply);
                }));
                told = $"#{order["ID"]} {order["SymbolName"]} {order["Amount"]} @ {order["OpenPrice"]}";
            }
            catch (InvalidOperationException e)
            {
                told = e.Message;
            }
            await App.NavigatePage.PopAsync();
            await Application.Current.MainPage.DisplayAlert("Order", told, "OK");
        }
    }
}
