using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNix.Responses;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    public partial class TradeViewModel
    {
        /// <summary>The trades view the view model backs.</summary>
        internal TradeView MainPage { get; set; }

        /// <summary>Lists the kept open positions (none selected) and starts re-pricing them.</summary>
        void ShowPositions()
        {
            SelectUnselectText = "Select All";
            CloseButtonText = "Close All";
            Positions.Clear();
            foreach (var position in Cache.Positions)
                Positions.Add(position);
            if (MainPage != null)
                OnCallBack();
        }

        /// <summary>The account's history rows the session last received.</summary>
        public List<AccountHistory> History => Cache.AccountHistory;

        /// <summary>Lists the kept pending orders.</summary>
        void ShowOrders()
        {
            PendingOrders.Clear();
            foreach (var order in Cache.Orders)
                PendingOrders.Add(order);
        }

        /// <summary>The selected items, or every one while none is selected.</summary>
        static IEnumerable<T> Chosen<T>(IEnumerable<T> items, Func<T, bool> selected) => items.Any(selected) ? items.Where(selected) : items;

        /// <summary>Closes those of the chosen positions that <paramref name="which"/> keeps.</summary>
        void ClosePositions(Func<OpenPosition, bool> which) => App.TcpClient.ClosePositions(Chosen(Positions, p => p.IsSelected).Where(which));
    }
}
