/*
 * Exports the shared XML-config provider under id "blend5", with a user.config path relative to
 * roaming application data.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Blend
{
    [Export(typeof(IMruProvider))]
    public class Blend5MruProvider : BlendMruProvider
    {
        public Blend5MruProvider()
            : base("blend5", "Microsoft\\VisualStudio\\11.0\\Blend\\user.config")
        {
        }
    }
}
