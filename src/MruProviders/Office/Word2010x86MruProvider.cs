/*
 * Exports a jump-list-based provider under id "word2010x86", with a fixed application id string.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office
{
    [Export(typeof(IMruProvider))]
    public class Word2010x86MruProvider : JumpListBasedOfficeMruFileProvider
    {
        public Word2010x86MruProvider()
            : base("word2010x86", new ConstantApplicationIdProvider("a7bd71699cd38d1c"))
        {
        }
    }
}
