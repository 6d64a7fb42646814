using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Misc
{
    // SKELETON: to be written for real
    [Export(typeof(IMruProvider))]
    public class TyporaMruProvider : JumpListBasedMruFileProvider
    {
        public TyporaMruProvider() : base("x", null) { }
        protected override IEnumerable<JumpListEntry> DoProcessCustomJumpList(List<JumpList.Custom.Entry> jumpListEntries) { throw new System.NotImplementedException(); }
    }
}
