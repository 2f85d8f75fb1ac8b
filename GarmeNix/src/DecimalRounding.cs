using System;

namespace GarmeNix
{
    public static class DecimalRounding
    {
        public static decimal Round(this decimal value, int decimals) => Math.Round(value, decimals);

        /// <summary>Rounded with halves away from zero, as amounts are shown: 2.5 gives 3.</summary>
        public static decimal RoundOff(this decimal value, int decimals) => Math.Round(value, decimals, MidpointRounding.AwayFromZero);
    }
}
