// Stand-in for Syncfusion.Licensing (not served here): the licence registration.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>
        /// The key last registered.
        /// </summary>
        public static string LicenseKey { get; private set; }

        public static void RegisterLicense(string licenseKey) => LicenseKey = licenseKey;

        /// <summary>
        /// No key can be verified here, so every key is refused.
        /// </summary>
        public static bool ValidateLicense() => false;
    }
}
