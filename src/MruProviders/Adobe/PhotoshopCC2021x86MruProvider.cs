/*
 * Exports to MEF a Photoshop IMruProvider keyed "photoshopcc2021x86", the key
 * PhotoshopCC2021x86ExecutableProvider also passes.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    [Export(typeof(IMruProvider))]
    public class PhotoshopCC2021x86MruProvider : PhotoshopMruProvider
    {
        public PhotoshopCC2021x86MruProvider() : base("photoshopcc2021x86")
        {
        }
    }
}
