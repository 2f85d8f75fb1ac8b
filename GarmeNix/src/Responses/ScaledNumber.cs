namespace GarmeNix.Responses
{
    /// <summary>A decimal as its digits and their count after the point: 1.5 is 15 and 1.</summary>
    public struct ScaledNumber
    {
        public long Numerator;
        public int Denominator;

        public static ScaledNumber Of(decimal value)
        {
            var bits = decimal.GetBits(value);
            int scale = (bits[3] >> 16) & 0xFF;
            return new ScaledNumber { Numerator = (long)(value * (decimal)System.Math.Pow(10, scale)), Denominator = scale };
        }
    }
}
