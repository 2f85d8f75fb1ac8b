using System;

namespace GarmeNix
{
    public static class DecimalExtensions
    {
        public static decimal Round(this decimal value, int decimals) => Math.Round(value, decimals);
    }
}
