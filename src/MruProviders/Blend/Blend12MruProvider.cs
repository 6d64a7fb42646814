/*
 * Exports the shared XML-config provider under id "blendForVS2013", with a user.config path
 * relative to roaming application data.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Blend
{
    [Export(typeof(IMruProvider))]
    public class Blend12MruProvider : BlendMruProvider
    {
        public Blend12MruProvider()
            : base("blendForVS2013", "Microsoft\\VisualStudio\\12.0\\Blend\\user.config")
        {
        }
    }
}
