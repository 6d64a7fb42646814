/*
 * Exports the private-registry provider under id "vs2017ent", passing version text "15.0", which
 * it shares with two other providers.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof (IMruProvider))]
    public class VS2017EnterpriseMruProvider : PrivateRegistryBasedVisualStudioMruProvider
    {
        public VS2017EnterpriseMruProvider()
            : base("vs2017ent", "15.0")
        {
            // empty on purpose
        }
    }
}
