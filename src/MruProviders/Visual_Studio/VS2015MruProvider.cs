/*
 * Exports a jump-list-based MRU provider with id vs2015, whose application id is the constant
 * string given here.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof(IMruProvider))]
    public class VS2015MruProvider : JumpListBasedMruFileProvider
    {
        protected VS2015MruProvider()
            : base("vs2015", new ConstantApplicationIdProvider("b08971c77377bde3"))
        {
        }
    }
}
