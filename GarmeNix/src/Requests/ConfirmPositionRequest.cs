namespace GarmeNix.Requests
{
    /// <summary>The position a one-click deal asks the user to confirm: the symbol and its price.</summary>
    public class ConfirmPositionRequest
    {
        public string Symbol { get; set; }
        public double Price { get; set; }
    }
}
