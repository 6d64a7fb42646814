using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for the 64-bit Visual Studio Code.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudioCodeX64ExecutableProvider : RegistryBasedExecutableProvider
    {
        /// <summary>
        /// The setup records the install folder as "InstallLocation" under its uninstall key, whose
        /// name is the setup's fixed app id: one id for the per-user setup, written to the current
        /// user's hive, and one for the machine-wide setup. The per-user install is looked for
        /// first.
        /// </summary>
        public VisualStudioCodeX64ExecutableProvider()
            : base(new[]
                   {
                       new RegistryBasedExecutableProviderConfig(RegistryHive.CurrentUser, RegistryView.Registry64, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{771FD6B0-FA20-440A-A002-3B3BAC16DC50}_is1", "InstallLocation", null),
                       new RegistryBasedExecutableProviderConfig(RegistryHive.LocalMachine, RegistryView.Registry64, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{EA457B21-F73E-494C-ACAB-524FDE069978}_is1", "InstallLocation", null)
                   },
                   "Code.exe",
                   "Visual Studio _Code",
                   "codeX64",
                   FileFormatType.Text)
        {
        }
    }
}
