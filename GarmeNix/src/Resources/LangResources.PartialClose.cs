/*
 * Strings for the partial and full close prompts and their answers, each looked up by its property
 * name.
 */
namespace GarmeNix.Resources
{
    public partial class LangResources
    {
        public static string WantToPartialClose_P1 => Get(nameof(WantToPartialClose_P1));
        public static string PartialCloseConfirm_Marker => Get(nameof(PartialCloseConfirm_Marker));
        public static string PartialCloseBtn => Get(nameof(PartialCloseBtn));
        public static string WantCloseBtn_P1 => Get(nameof(WantCloseBtn_P1));
        public static string WantCloseBtn_P2 => Get(nameof(WantCloseBtn_P2));
        public static string WantCloseBtn_P3 => Get(nameof(WantCloseBtn_P3));
        public static string WantCloseBtn_P4 => Get(nameof(WantCloseBtn_P4));
        public static string Yes => Get(nameof(Yes));
        public static string No => Get(nameof(No));
        /// <summary>
        /// nameof keeps the lower case, and resource lookup is case-sensitive by default, so buy
        /// and sell are their own keys.
        /// </summary>
        public static string buy => Get(nameof(buy));
        public static string sell => Get(nameof(sell));
    }
}
