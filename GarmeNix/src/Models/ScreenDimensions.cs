/*
 * Keeps screen width and height in static fields shared by the whole app. Both properties have
 * only setters, so the values can be written through them but not read.
 */
namespace GarmeNix.Models
{
    public static class ScreenDimensions
    {
        private static double _ScreenWidth;
        private static double _ScreenHeight;

        public static double ScreenWidth
        {
            set
            {
                _ScreenWidth = value;
            }
        }

        public static double ScreenHeight
        {
            set
            {
                _ScreenHeight = value;
            }
        }
    }
}
