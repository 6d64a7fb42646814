using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    // SKELETON: to be written for real
    [Export(typeof(IMruProvider))]
    public class InDesignCC2026x64MruProvider : InDesignMruProvider
    {
        public InDesignCC2026x64MruProvider() : base("indesigncc2026x64") { }
    }
}
