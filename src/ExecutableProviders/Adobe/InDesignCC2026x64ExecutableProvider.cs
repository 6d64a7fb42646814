/*
 * Exports the InDesign 2026 and 2027 providers to MEF. Both read the same App Paths key in the
 * 64-bit view and differ only in id and display name.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Adobe
{
    [Export(typeof(IExecutableProvider))]
    public class InDesignCC2026x64ExecutableProvider : InDesignExecutableProvider
    {
        public InDesignCC2026x64ExecutableProvider() : base(RegistryView.Registry64, "indesigncc2026x64", "_InDesign CC 2026") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class InDesignCC2027x64ExecutableProvider : InDesignExecutableProvider
    {
        public InDesignCC2027x64ExecutableProvider() : base(RegistryView.Registry64, "indesigncc2027x64", "_InDesign CC 2027") { }
    }
}
