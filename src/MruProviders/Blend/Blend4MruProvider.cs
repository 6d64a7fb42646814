/*
 * Exports the shared XML-config provider under id "blend4", with a user.config path relative to
 * roaming application data.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Blend
{
    [Export(typeof(IMruProvider))]
    public class Blend4MruProvider : BlendMruProvider
    {
        public Blend4MruProvider()
            : base("blend4", @"Microsoft\Expression\Blend 4\user.config")
        {
        }
    }
}
