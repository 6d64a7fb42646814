using System.ComponentModel.Composition.Hosting;

namespace Cyteno.Emaroo.ExecutableProviders
{
    // SKELETON: to be written for real
    public class ExecutableProviderCatalog : TypeCatalog
    {
        public ExecutableProviderCatalog() : base() { }
    }
}
