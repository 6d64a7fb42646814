using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    // SKELETON: to be written for real
    [Export(typeof(IMruProvider))]
    public class InDesignCC2025x64MruProvider : InDesignMruProvider
    {
        public InDesignCC2025x64MruProvider() : base("indesigncc2025x64") { }
    }
}
