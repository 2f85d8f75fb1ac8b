using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using GarmeNix.Responses;
using Newtonsoft.Json;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// What the chart page draws: the pending orders and open positions, the symbols the chart
    /// knows (TamperSymbols) and the one it shows, its interval, and the order panel it opens.
    /// </summary>
    public class PortfolioViewModel : INotifyPropertyChanged
    {
        public ObservableCollection<PendingOrder> AllPendingOrders { get; } = new ObservableCollection<PendingOrder>();
        public ObservableCollection<OpenPosition> AllOpenPositions { get; } = new ObservableCollection<OpenPosition>();
        public ObservableCollection<MWSymbol> SymbolsBuffer { get; } = new ObservableCollection<MWSymbol>();
        public List<MWSymbol> TamperSymbols { get; } = new List<MWSymbol>();

        MWSymbol currentSymbol;

        /// <summary>The symbol the chart shows, which is among the symbols it knows.</summary>
        public MWSymbol CurrentSymbol
        {
            get => currentSymbol;
            set
            {
                currentSymbol = value;
                if (value != null && !TamperSymbols.Contains(value))
                    TamperSymbols.Add(value);
            }
        }

        /// <summary>
        /// The symbol the chart shows: a position's symbol name, or an order's symbol id.
        /// </summary>
        public object SelectedSymbol { get; set; }
        public string ChartInterval { get; set; } = "1";

        public OrderConfiger MainConfiger { get; } = new OrderConfiger();
        public bool OpenPositionConfigerVisible { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// For a symbol's prices moving, so the chart moves its order lines.
        /// </summary>
        public event PropertyChangedEventHandler SymbolPricesChanged;

        /// <summary>
        /// Tells the views the chart changed its symbol.
        /// </summary>
        public void NotifySymbol()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentSymbol)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedSymbol)));
        }

        public MWSymbol CreateSymbolFromJson(string json) => JsonConvert.DeserializeObject<MWSymbol>(json) ?? new MWSymbol();
    }

    /// <summary>
    /// The order panel the chart opens: shown or not, and whether it places or edits an order.
    /// </summary>
    public class OrderConfiger
    {
        public bool configerVisible { get; set; }
        public bool PendingOrderConfigerVisible { get; set; }
        public string configerType { get; set; }
    }
}
