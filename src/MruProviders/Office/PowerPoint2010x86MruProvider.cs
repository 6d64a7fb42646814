/*
 * Exports a jump-list-based provider under its id, with a fixed application id string.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office
{
    [Export(typeof(IMruProvider))]
    public class PowerPoint2010x86MruProvider : JumpListBasedOfficeMruFileProvider
    {
        public PowerPoint2010x86MruProvider()
            : base("powerpoint2010x86", new ConstantApplicationIdProvider("9c7cc110ff56d1bd"))
        {
        }
    }
}
