/*
 * Shared base for older Visual Studio providers: each subclass passes only an id, a display name
 * and a version number, and this constructor builds the 32-bit HKLM registry lookup for devenv.exe
 * from them.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public abstract class LegacyVisualStudioExecutableProvider : RegistryBasedExecutableProvider
    {
        /// <summary>
        /// For example, version text 9.0 yields the key SOFTWARE\Microsoft\VisualStudio\9.0, read
        /// through its InstallDir value.
        /// </summary>
        protected LegacyVisualStudioExecutableProvider(string id, string rawDisplayName, string versionNumberText)
            : base(
                RegistryHive.LocalMachine,
                RegistryView.Registry32,
                "SOFTWARE\\Microsoft\\VisualStudio\\" + versionNumberText,
                "InstallDir",
                @"devenv.exe",
                rawDisplayName,
                id,
                FileFormatType.Text)
        {
        }
    }
}
