/*
 * Exports the private-registry provider under id "vs2022com", version text "17.0"; the three 17.0
 * constructors differ only in id.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof (IMruProvider))]
    public class VS2022CommunityMruProvider : PrivateRegistryBasedVisualStudioMruProvider
    {
        public VS2022CommunityMruProvider() : base("vs2022com", "17.0")
        {
            // empty on purpose
        }
    }
}
