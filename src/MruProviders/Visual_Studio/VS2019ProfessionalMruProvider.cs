/*
 * Exports the private-registry provider under id "vs2019pro", version text "16.0"; the three 16.0
 * constructors differ only in id.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof (IMruProvider))]
    public class VS2019ProfessionalMruProvider : PrivateRegistryBasedVisualStudioMruProvider
    {
        public VS2019ProfessionalMruProvider() : base("vs2019pro", "16.0")
        {
            // empty on purpose
        }
    }
}
