/*
 * Exports the private-registry provider under id "vs2022ent", version text "17.0"; the three 17.0
 * constructors differ only in id.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof (IMruProvider))]
    public class VS2022EnterpriseMruProvider : PrivateRegistryBasedVisualStudioMruProvider
    {
        public VS2022EnterpriseMruProvider() : base("vs2022ent", "17.0")
        {
            // empty on purpose
        }
    }
}
