/*
 * Exports the typed-path provider under id "explorerx86", reading the 32-bit registry view.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.MruProviders.Explorer
{
    [Export(typeof(IMruProvider))]
    public class Explorerx86MruProvider : ExplorerMruProvider
    {
        public Explorerx86MruProvider()
			: base("explorerx86", RegistryView.Registry32)
        {
        }
    }
}
