using System.Collections.Generic;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    // SKELETON: to be written for real
    public class PhotoshopMruProvider : JumpListBasedMruFileProvider
    {
        protected PhotoshopMruProvider(string id) : base(id, null) { }
        protected override IEnumerable<JumpListEntry> DoProcessCustomJumpList(List<JumpList.Custom.Entry> jumpListEntries) { throw new System.NotImplementedException(); }
    }
}
