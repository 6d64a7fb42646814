/*
 * Exports three Illustrator providers to MEF as IExecutableProvider, all reading the 64-bit
 * registry view. They differ only in id, display name and the version number text that selects the
 * registry key.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Adobe
{
    [Export(typeof(IExecutableProvider))]
    public class IllustratorCC2025x64ExecutableProvider : IllustratorExecutableProvider
    {
        /// <summary>
        /// The base class turns "29" into the ClassesRoot key
        /// Adobe.Illustrator.29\shell\open\command.
        /// </summary>
        public IllustratorCC2025x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2025x64", "_Illustrator CC 2025", "29") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class IllustratorCC2026x64ExecutableProvider : IllustratorExecutableProvider
    {
        public IllustratorCC2026x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2026x64", "_Illustrator CC 2026", "30") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class IllustratorCC2027x64ExecutableProvider : IllustratorExecutableProvider
    {
        public IllustratorCC2027x64ExecutableProvider() : base(RegistryView.Registry64, "illustratorcc2027x64", "_Illustrator CC 2027", "31") { }
    }
}
