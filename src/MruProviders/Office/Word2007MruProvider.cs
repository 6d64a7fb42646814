/*
 * Exports the registry provider using version text "12.0", product segment "Word" and the 32-bit
 * view.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.MruProviders.Office
{
    [Export(typeof(IMruProvider))]
    public class Word2007MruProvider : OfficeMruProvider
    {
        public Word2007MruProvider()
            : base("word2007", RegistryView.Registry32, "12.0", "Word")
        {
        }
    }
}
