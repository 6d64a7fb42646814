/*
 * Builds the Office key from version and product. For example, 15.0 and Word give
 * SOFTWARE\Microsoft\Office\15.0\Word\InstallRoot under LocalMachine, and its Path value is read
 * together with the given executable name.
 */
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Office
{
    public class OfficeExecutableProvider : RegistryBasedExecutableProvider
    {
        protected OfficeExecutableProvider(RegistryView bitness, string versionNumberText, string productName, string executableName, string rawDisplayName,
                                           string id)
            : base(RegistryHive.LocalMachine, bitness, $@"SOFTWARE\Microsoft\Office\{versionNumberText}\{productName}\InstallRoot", "Path", executableName, rawDisplayName, id, FileFormatType.Binary) { }
    }
}
