/*
 * Exports a jump-list-based provider under id "word2010x64", with a fixed application id string.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office
{
    [Export(typeof(IMruProvider))]
    public class Word2010x64MruProvider : JumpListBasedOfficeMruFileProvider
    {
        public Word2010x64MruProvider()
            : base("word2010x64", new ConstantApplicationIdProvider("44a3621b32122d64"))
        {
        }
    }
}
