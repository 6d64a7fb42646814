using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    // SKELETON: to be written for real
    [Export(typeof(IMruProvider))]
    public class IllustratorCC2025x64MruProvider : IllustratorMruProvider
    {
        public IllustratorCC2025x64MruProvider() : base("illustratorcc2025x64") { }
    }
}
