/*
 * Shared message strings, each looked up by its property name, which is returned itself when
 * missing.
 */
namespace GarmeNix.Resources
{
    public partial class LangResources
    {
        public static string MassagaeSent => Get(nameof(MassagaeSent));
        public static string Ok => Get(nameof(Ok));
        public static string ErrorInternetConnection => Get(nameof(ErrorInternetConnection));
    }
}
