namespace GarmeNix.Helpers
{
    public enum TextColor
    {
        Green,
        Red
    }

    public static class ProfitColorConverter
    {
        /// <summary>
        /// True for an amount below zero, which shows red.
        /// </summary>
        public static bool CheckIfLoss(decimal amount) => amount < 0;

        public static TextColor Color(this bool isLoss) => isLoss ? TextColor.Red : TextColor.Green;
    }
}
