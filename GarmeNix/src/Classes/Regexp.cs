using System.Text.RegularExpressions;

namespace GarmeNix.Classes
{
    /// <summary>
    /// A form field's rule: the pattern its text must follow and the message shown when it does not.
    /// </summary>
    public class Regexp
    {
        public Regexp(object pattern, string error)
        {
            Pattern = pattern;
            Error = error;
        }

        public object Pattern { get; }
        public string Error { get; }
    }

    public static class RegexExtensions
    {
        /// <summary>
        /// Whether the whole text follows the pattern; no text follows none.
        /// </summary>
        public static bool IsFollowingRegex(this string text, string pattern) => text != null && Regex.IsMatch(text, "^(?:" + pattern + ")$");
    }
}
