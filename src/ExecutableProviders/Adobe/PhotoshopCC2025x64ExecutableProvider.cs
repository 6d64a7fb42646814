/*
 * Exports three Photoshop providers to MEF, each using the 64-bit view with its own version text.
 * For example, "190.0" makes the base read SOFTWARE\Adobe\Photoshop\190.0 under LocalMachine.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Adobe
{
    [Export(typeof(IExecutableProvider))]
    public class PhotoshopCC2025x64ExecutableProvider : PhotoshopExecutableProvider
    {
        public PhotoshopCC2025x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2025x64", "_Photoshop CC 2025", "190.0") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class PhotoshopCC2026x64ExecutableProvider : PhotoshopExecutableProvider
    {
        public PhotoshopCC2026x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2026x64", "_Photoshop CC 2026", "200.0") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class PhotoshopCC2027x64ExecutableProvider : PhotoshopExecutableProvider
    {
        public PhotoshopCC2027x64ExecutableProvider() : base(RegistryView.Registry64, "photoshopcc2027x64", "_Photoshop CC 2027", "210.0") { }
    }
}
