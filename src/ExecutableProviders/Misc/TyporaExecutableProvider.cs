/*
 * Finds Typora through App Paths by giving the base two configurations: the machine-wide
 * LocalMachine key first and the per-user CurrentUser key second. Both use the 32-bit view and
 * have no path adjustment callback.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Misc
{
    [Export(typeof(IExecutableProvider))]
    public class TyporaExecutableProvider : RegistryBasedExecutableProvider
    {
        /// <summary>
        /// The empty executable name fills the slot where the Office 2016 base passes a file name
        /// such as WINWORD.EXE.
        /// </summary>
        public TyporaExecutableProvider()
            : base(new[]
                   {
                       new RegistryBasedExecutableProviderConfig(RegistryHive.LocalMachine, RegistryView.Registry32, @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Typora.exe", string.Empty, null),
                       new RegistryBasedExecutableProviderConfig(RegistryHive.CurrentUser, RegistryView.Registry32, @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Typora.exe", string.Empty, null)
                   },
                   string.Empty,
                   "_Typora",
                   "typora",
                   FileFormatType.Text)
        { }
    }
}
