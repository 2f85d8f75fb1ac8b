using Syncfusion.Licensing;

namespace GarmeNix.Requests
{
    public static class InitialDataRequests
    {
        /// <summary>
        /// Registers the control suite's licence key kept in preferences; the result of the
        /// registration decides nothing here.
        /// </summary>
        public static void SyncFusionLicense()
        {
            SyncfusionLicenseProvider.RegisterLicense(VFXClientSession.ReadPreferences("SyncFusionLicense"));
        }
    }
}
