using System;

namespace GarmeNix
{
    /// <summary>Prices counted in pips: a pip is one unit at the symbol's pip location (its decimal place).</summary>
    public static class PipExtensions
    {
        public static double ToPips(this double price, int pipLocation) => price * Math.Pow(10, pipLocation);

        public static double ToPips(this decimal price, int pipLocation) => Convert.ToDouble(price).ToPips(pipLocation);
    }
}
