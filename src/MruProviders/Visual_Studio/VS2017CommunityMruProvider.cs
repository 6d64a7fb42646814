/*
 * Exports the private-registry provider under id "vs2017com", version text "15.0"; the three 15.0
 * constructors differ only in id.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof (IMruProvider))]
    public class VS2017CommunityMruProvider : PrivateRegistryBasedVisualStudioMruProvider
    {
        public VS2017CommunityMruProvider() : base("vs2017com", "15.0")
        {
            // empty on purpose
        }
    }
}
