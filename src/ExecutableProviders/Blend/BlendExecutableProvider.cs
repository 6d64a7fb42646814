/*
 * Reads a versioned Expression Blend key always through the 32-bit registry view, so subclasses
 * pass no bitness. Files are treated as text.
 */
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Blend
{
    public class BlendExecutableProvider : RegistryBasedExecutableProvider
    {
        protected BlendExecutableProvider(string id, string rawDisplayName, string versionNumberText) : base(
            RegistryHive.LocalMachine, RegistryView.Registry32, $@"SOFTWARE\Microsoft\Expression\Blend\{versionNumberText}", "InstallDir", "Blend.exe", rawDisplayName, id, FileFormatType.Text) { }
    }
}
