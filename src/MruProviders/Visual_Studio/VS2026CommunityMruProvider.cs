/*
 * Exports the private-registry provider under id "vs2026com", version text "18.0"; the three 18.0
 * constructors differ only in id.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof (IMruProvider))]
    public class VS2026CommunityMruProvider : PrivateRegistryBasedVisualStudioMruProvider
    {
        public VS2026CommunityMruProvider() : base("vs2026com", "18.0")
        {
            // empty on purpose
        }
    }
}
