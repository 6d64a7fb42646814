/*
 * Exports the InDesign 2025 provider to MEF, reading the 64-bit registry view under the id
 * indesigncc2025x64.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Adobe
{
    [Export(typeof(IExecutableProvider))]
    public class InDesignCC2025x64ExecutableProvider : InDesignExecutableProvider
    {
        public InDesignCC2025x64ExecutableProvider() : base(RegistryView.Registry64, "indesigncc2025x64", "_InDesign CC 2025") { }
    }
}
