/*
 * Exported provider that passes the string explorerx64 and true to the shared Explorer base.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.Explorer
{
    [Export(typeof(IExecutableProvider))]
    public class Explorerx64ExecutableProvider : ExplorerExecutableProvider
    {
        public Explorerx64ExecutableProvider() : base("explorerx64", true) { }
    }
}
