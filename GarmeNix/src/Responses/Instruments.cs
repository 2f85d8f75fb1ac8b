namespace GarmeNix.Responses
{
    /// <summary>What the app knows of the instruments it has loaded.</summary>
    public class Instruments
    {
        public static Instruments StaticInstruments { get; } = new Instruments();

        /// <summary>Whether only the favourites were loaded.</summary>
        public bool gotFavOnly { get; set; }
    }
}
