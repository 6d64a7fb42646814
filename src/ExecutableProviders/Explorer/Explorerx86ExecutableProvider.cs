/*
 * The x86 counterpart of the x64 class: it passes explorerx86 and false instead.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.Explorer
{
    [Export(typeof(IExecutableProvider))]
    public class Explorerx86ExecutableProvider : ExplorerExecutableProvider
    {
        public Explorerx86ExecutableProvider() : base("explorerx86", false) { }
    }
}
