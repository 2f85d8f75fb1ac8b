using System.Collections.Generic;
using System.Globalization;
using GarmeNix.Services;

namespace GarmeNix.Responses
{
    /// <summary>
    /// An instrument of the watch list: the symbol the server sent, whose quote it shows as it
    /// moves, the amount the list trades and what selling or buying it comes to.
    /// </summary>
    public class InstrumentInfo : Ride
    {
        string favIcon;
        double amount;

        public InstrumentInfo(MWSymbol symbol)
        {
            Symbol = symbol;
            Id = symbol.SymbolID;
            Name = symbol.SymbolCode;
            symbol.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(MWSymbol.Bid) || e.PropertyName == nameof(MWSymbol.Ask) || string.IsNullOrEmpty(e.PropertyName))
                {
                    OnPropertyChanged(nameof(BidText));
                    OnPropertyChanged(nameof(AskText));
                    OnPropertyChanged(nameof(SellValue));
                    OnPropertyChanged(nameof(BuyValue));
                }
            };
        }

        public MWSymbol Symbol { get; }
        public long Id { get; }

        /// <summary>The row as the watch list's commands take a symbol: its id and symbol.</summary>
        public KeyValuePair<long, MWSymbol> Pair => new KeyValuePair<long, MWSymbol>(Id, Symbol);

        /// <summary>Whether the server has the instrument among the user's favourites.</summary>
        public bool Favourite { get; set; }

        public string BidText => ServerService.GetPrice((double)Symbol.Bid, Symbol.Digits);
        public string AskText => ServerService.GetPrice((double)Symbol.Ask, Symbol.Digits);

        /// <summary>The amount the list's value buttons chose, and what selling at the bid or buying at the ask comes to.</summary>
        public double Amount { get => amount; set { amount = value; OnPropertyChanged(); OnPropertyChanged(nameof(SellValue)); OnPropertyChanged(nameof(BuyValue)); } }
        public string SellValue => (Amount * double.Parse(BidText, CultureInfo.InvariantCulture)).ToString("0.##", CultureInfo.InvariantCulture);
        public string BuyValue => (Amount * double.Parse(AskText, CultureInfo.InvariantCulture)).ToString("0.##", CultureInfo.InvariantCulture);

        /// <summary>The favourite button's image: a full star for a favourite, an empty one otherwise.</summary>
        public string FavIcon { get => favIcon; set { favIcon = value; OnPropertyChanged(); } }
    }
}
