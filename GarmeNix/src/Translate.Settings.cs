namespace GarmeNix
{
    public static partial class Translate
    {
        public static string Language => Text();
        public static string Cancel => Text();
        public static string Fingerprint => Text();
        public static string FingerprintPermissionOnOff => Text();
        public static string TouchIDDisable => Text();
        public static string Error => Text();
        public static string Ok => Text();

        /// <summary>True when the text is the "Translate" text in the current language.</summary>
        public static bool EqualsTo(string text) => Text(nameof(Translate)) == text;
    }
}
