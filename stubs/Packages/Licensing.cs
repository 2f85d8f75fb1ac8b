// Stands in for the vendor's licence registration (Syncfusion.Licensing): every key is refused.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static bool RegisterLicense(string licenseKey) => false;
    }
}
