using System;
using System.Globalization;

namespace GarmeNix.Responses
{
	/// <summary>
	/// The quote as a market-data message moves it: the live bid and ask (Bid, Ask), the previous
	/// tick's, the day's range, the tick's direction and time.
	/// </summary>
	public partial class MWSymbol
	{
		/// <summary>The symbol the app keeps (Cache.Symbols) under this name or id; null when none.</summary>
		internal static MWSymbol Find(string symbol) =>
			symbol == null ? null : Cache.Symbols.Find(s => s._name == symbol || s.id.ToString(CultureInfo.InvariantCulture) == symbol);

		public double bidDouble { set { Bid = (decimal)value; OnPropertyChanged(nameof(Bid)); } }
		public double askDouble { set { Ask = (decimal)value; OnPropertyChanged(nameof(Ask)); } }
		public int decimalPlaces => Digits;
		public DateTime dateTimeValue { set => LastQuote = value; }
		public double lowValue { get => (double)Low; set => Low = (decimal)value; }
		public double highValue { get => (double)High; set => High = (decimal)value; }
		public double differenceValue { set => PriceDifference = (decimal)value; }

		/// <summary>The bid and ask of the tick before (bidValue is what the next tick's direction is told from).</summary>
		public double bidValue { get; set; }
		public double askValue { get; set; }
		public double averageValue { get; set; }
		public int spreadValue { get; set; }

		string _bidPriceVal;
		/// <summary>The bid as a price, in the symbol's digits.</summary>
		public string bidPriceVal { get => _bidPriceVal; set { _bidPriceVal = value; OnPropertyChanged(); } }

		string _tickDir = "";
		/// <summary>"Greace" after a rise, "red" after a fall, "" once the tick's colour is spent.</summary>
		public string tickDir { get => _tickDir; set { _tickDir = value; OnPropertyChanged(); } }

		bool _countDownFinished;
		public bool countDownFinished { get => _countDownFinished; set { _countDownFinished = value; OnPropertyChanged(); } }
	}
}
