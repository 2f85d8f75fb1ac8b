using GarmeNix.Responses;

namespace GarmeNix.ViewModels
{
    /// <summary>The cart's quantity limits for the position being added, and its lots and quantity once set.</summary>
    public class BucketListViewModel
    {
        public OpenPosition source { get; set; } = new OpenPosition();
        public decimal CurrentMinQuantity { get; set; }
        public decimal CurrentMaxQuantity { get; set; }
        public bool PriceNotFromTickSStr { get; set; }
        public int tempCounterTest { get; set; }
        public decimal Lots { get; private set; }
        public decimal Quantity { get; private set; }

        /// <summary>No more than the position holds can go into the cart.</summary>
        public decimal FindMaximumQuantity(OpenPosition position) => position.Amount;

        public void RefreshquantNLotsize(decimal lots, decimal quantity)
        {
            Lots = lots;
            Quantity = quantity;
        }
    }
}
