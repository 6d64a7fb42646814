/*
 * Exports the private-registry provider under id "vs2017pro", version text "15.0"; the three 15.0
 * constructors differ only in id.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof (IMruProvider))]
    public class VS2017ProfessionalMruProvider : PrivateRegistryBasedVisualStudioMruProvider
    {
        public VS2017ProfessionalMruProvider() : base("vs2017pro", "15.0")
        {
            // empty on purpose
        }
    }
}
