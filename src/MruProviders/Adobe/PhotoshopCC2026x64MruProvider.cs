using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    // SKELETON: to be written for real
    [Export(typeof(IMruProvider))]
    public class PhotoshopCC2026x64MruProvider : PhotoshopMruProvider
    {
        public PhotoshopCC2026x64MruProvider() : base("photoshopcc2026x64") { }
    }
}
