// Stand-in for Syncfusion's SyncfusionLicenseProvider: the replacement controls carry no licence of their own,
// so registering takes the call and makes or checks no key.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}
