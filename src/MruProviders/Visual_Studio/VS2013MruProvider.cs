/*
 * Exports the vs2013 MRU provider; the base class does the work given version 12.0.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof(IMruProvider))]
    public class VS2013MruProvider : VisualStudioMruProvider
    {
        public VS2013MruProvider()
            : base("vs2013", "12.0")
        {
        }
    }
}
