/*
 * Text patterns for form input and the messages shown beside them; none is anchored, so a caller
 * testing with Regex.IsMatch accepts any text that merely contains a match.
 */
namespace GarmeNix
{
    public static partial class Constants
    {
        /// <summary>
        /// The form fields' patterns and the messages a field that breaks one shows.
        /// </summary>
        public const string REGEX_EMAIL = @"[^@\s]+@[^@\s]+\.[^@\s]+";
        public const string REGEX_EMAIL_ERROR = "Please enter a valid email address";
        /// <summary>
        /// Six to nine letters or digits in a row, such as "AB12345".
        /// </summary>
        public const string REGEX_PASSPORT = @"[A-Za-z0-9]{6,9}";
        public const string REGEX_PASSPORT_ERROR = "Please enter a valid passport number";
        public const string REGEX_CNIC = @"\d{5}-\d{7}-\d";
        /// <summary>
        /// Any text with at least one non-space character matches: "  a" does, "   " does not.
        /// </summary>
        public const string REGEX_NON_EMPTY = @"\s*\S[\s\S]*";
        public const string REGEX_NON_EMPTY_ERROR = "This field is required";
        public const string REGEX_ALPHABETS_AND_SPACE = @"[A-Za-z ]+";
        public const string REGEX_ALPHABETS_AND_SPACE_ERROR = "Only letters and spaces are allowed";
        public const string REGEX_ONLY_DIGITS = @"\d+";
        public const string REGEX_ONLY_DIGITS_ERROR = "Only digits are allowed";
        public const string REGEX_LESS_THAN_100_ERROR = "The value must be 100 or less";
    }
}
