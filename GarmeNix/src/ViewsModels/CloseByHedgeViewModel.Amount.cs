using System.ComponentModel;
using Color = Xamarin.Forms.Color;

namespace GarmeNix.ViewsModels
{
    partial class CloseByHedgeViewModel
    {
        private double _AmountValue;
        private Color _BidColor;

        /// <summary>The amount to close, as the step buttons move it; Amount shows it as text.</summary>
        public double AmountValue
        {
            get => _AmountValue;
            set { if (SetProperty(ref _AmountValue, value)) Amount = value.ToString(); }
        }

        /// <summary>A new position is checked again for whether it can be hedged.</summary>
        private void OnPropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            if (e?.PropertyName == nameof(Position)) PosSymbol_PropertyChanged(sender, e);
        }
    }
}
