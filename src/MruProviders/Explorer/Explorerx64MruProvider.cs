/*
 * Exports the typed-path provider under id "explorerx64", reading the 64-bit registry view.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.MruProviders.Explorer
{
    [Export(typeof(IMruProvider))]
    public class Explorerx64MruProvider : ExplorerMruProvider
    {
        public Explorerx64MruProvider()
            : base("explorerx64", RegistryView.Registry64)
        {
        }
    }
}
