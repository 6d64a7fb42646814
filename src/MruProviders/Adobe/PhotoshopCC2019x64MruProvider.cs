/*
 * Exports to MEF a Photoshop IMruProvider keyed "photoshopcc2019x64", the key
 * PhotoshopCC2019x64ExecutableProvider also passes.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    [Export(typeof(IMruProvider))]
    public class PhotoshopCC2019x64MruProvider : PhotoshopMruProvider
    {
        public PhotoshopCC2019x64MruProvider() : base("photoshopcc2019x64")
        {
        }
    }
}
