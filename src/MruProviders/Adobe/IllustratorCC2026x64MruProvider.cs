using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    // SKELETON: to be written for real
    [Export(typeof(IMruProvider))]
    public class IllustratorCC2026x64MruProvider : IllustratorMruProvider
    {
        public IllustratorCC2026x64MruProvider() : base("illustratorcc2026x64") { }
    }
}
