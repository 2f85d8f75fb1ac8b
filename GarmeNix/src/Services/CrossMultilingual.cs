namespace GarmeNix.Services
{
    /// <summary>
    /// The languages the app offers and how a locale name is made from a language and region code.
    /// </summary>
    public class CrossMultilingual
    {
        public static CrossMultilingual Current { get; } = new CrossMultilingual();

        public string[] Codes { get; } = { "en", "ar" };

        public CrossMultilingual StringLocator => this;

        /// <summary>"en" and "EN" give "en-EN".</summary>
        public string GetLocaleFromCodes(string languageCode, string regionCode) => languageCode + "-" + regionCode;
    }
}
