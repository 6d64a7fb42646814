using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    // SKELETON: to be written for real
    [Export(typeof(IMruProvider))]
    public class PhotoshopCC2025x64MruProvider : PhotoshopMruProvider
    {
        public PhotoshopCC2025x64MruProvider() : base("photoshopcc2025x64") { }
    }
}
