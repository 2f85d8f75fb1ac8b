/*
 * Gives the order's id, and its amount and open price as ScaledNumber values.
 */
namespace GarmeNix.Responses
{
    public partial class PendingOrder
    {
        public long OrderIdentifier => Id;
        public ScaledNumber OrderAmount => ScaledNumber.Of(Amount);
        public ScaledNumber ExecPrice => ScaledNumber.Of(OpenPrice);
    }
}
