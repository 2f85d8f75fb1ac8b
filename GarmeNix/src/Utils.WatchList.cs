using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarmeNix.HelperClasses;
using GarmeNix.Responses;
using Newtonsoft.Json.Linq;
using VFXConnections;
using static GarmeNix.Globals.StaticClass.Globals;

namespace GarmeNix
{
    /// <summary>The watch list's helpers.</summary>
    public static partial class Utils
    {
        /// <summary>The index of the header's list, or -1 when no list has that header.</summary>
        public static int GetGeneralListIndex(string header) =>
            headerItems.FindIndex(item => item.Priority != -1 && item.Header == header);

        /// <summary>Each row's favourite button shows a full star for a favourite, an empty one otherwise.</summary>
        public static void SetListIconsBasedOnFav()
        {
            foreach (var instrument in headerItems.SelectMany(header => header.Items).Concat(newItemsArray.SelectMany(list => list.Items)))
                instrument.FavIcon = instrument.IsFav || instrument.Favourite ? "star_filled.png" : "star_empty.png";
        }

        /// <summary>Every list's favourites, each instrument once.</summary>
        public static List<InstrumentInfo> GetFavouritedInstruments() =>
            headerItems.Take(7).SelectMany(header => header.Items).Where(instrument => instrument.IsFav)
                .GroupBy(instrument => instrument.Id).Select(group => group.First()).ToList();

        /// <summary>
        /// Groups the chosen list's symbols the user did not hide by the names' first letters, keeps
        /// the favourites for the search (its first section), and shows the groups through the quote
        /// view (which asks for the account's positions and orders).
        /// </summary>
        public static void SearchAndSetSource()
        {
            var items = headerItems[selectedSourceIndex].Items;
            groupedWatchList.Clear();
            foreach (var group in items.Where(i => !string.IsNullOrEmpty(i.Name) && !i.Symbol.IsHide).OrderBy(i => i.Name).GroupBy(i => i.Name[0]))
                groupedWatchList.Add(new QuoteView.Helper(selectedSourceIndex == 7 ? selectedSourceIndex : 1, group.Key.ToString(), group));
            searchHeaders[0] = new ObservableCollection<InstrumentInfo>(GetFavouritedInstruments());
            instrumentsEmpty = items.Count == 0;
            SetSELLBUYValues();
            Views.CustomizeMWPage.quoteGridPage.RefreshGroupCollection();
        }

        /// <summary>The chosen list's rows trade its chosen amount.</summary>
        public static void SetSELLBUYValues()
        {
            foreach (var instrument in headerItems[selectedSourceIndex].Items)
                instrument.Amount = desiredValues[selectedSourceIndex];
        }

        /// <summary>Unless an amount overrides them, the value buttons' amount is the list's chosen one.</summary>
        public static void SetButtonValues()
        {
            if (!overrideValue)
                SetSELLBUYValues();
        }

        /// <summary>The request for every symbol's quote: "-1" names them all.</summary>
        public static string GetAllInstrumentsRequest() => "-1";

        /// <summary>
        /// The server's quotes as instruments, each following the quote the app keeps of its symbol
        /// (or the one sent, for a symbol the app holds none of).
        /// </summary>
        public static HandledResponse HandleGetAllInstrumentsResponse(ServerResponse response)
        {
            if (response == null || response.ResultCode < 0)
                return new HandledResponse(false, null);
            var quotes = JArray.Parse(App.TcpClient.ReadReply(response));
            var instruments = quotes.OfType<JObject>().Select(quote =>
            {
                var sent = quote.ToObject<MWSymbol>();
                return new InstrumentInfo(Cache.Symbols.FirstOrDefault(s => s.SymbolID == sent.SymbolID) ?? sent);
            }).ToList();
            return new HandledResponse(true, new ArrayResult<InstrumentInfo>(instruments));
        }
    }

    /// <summary>Whether a request succeeded, and what it gave.</summary>
    public class HandledResponse
    {
        public HandledResponse(bool success, object value)
        {
            Success = success;
            Value = value;
        }

        public bool Success { get; }
        public object Value { get; }
    }
}
