/*
 * Exports a jump-list-based MRU provider with id codeX86, reporting mixed item kinds and using a
 * fixed application id.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof(IMruProvider))]
    public class VisualStudioCodeX86MruProvider : JumpListBasedMruProvider
    {
        public VisualStudioCodeX86MruProvider()
            : base("codeX86", new ConstantApplicationIdProvider("1CED32D74A95C7BC"), MruItemKind.Mixed)
        {
        }
    }
}
