/*
 * Exports to MEF, as an IMruProvider, the Photoshop jump list provider whose id is
 * ProductId.PhotoshopCC2026x64.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    [Export(typeof(IMruProvider))]
    public class PhotoshopCC2026x64MruProvider : PhotoshopMruProvider
    {
        public PhotoshopCC2026x64MruProvider() : base(ProductId.PhotoshopCC2026x64)
        {
        }
    }
}
