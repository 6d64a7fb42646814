/*
 * Looks Photoshop up under a versioned SOFTWARE\Adobe\Photoshop key in LocalMachine, passing
 * ApplicationPath and Photoshop.exe to the base, and marks its files as binary.
 */
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Adobe
{
    public class PhotoshopExecutableProvider : RegistryBasedExecutableProvider
    {
        protected PhotoshopExecutableProvider(RegistryView bitness, string id, string rawDisplayName, string versionNumberText) : base(
            RegistryHive.LocalMachine, bitness, $@"SOFTWARE\Adobe\Photoshop\{versionNumberText}", "ApplicationPath", "Photoshop.exe",
            rawDisplayName, id, FileFormatType.Binary) { }
    }
}
