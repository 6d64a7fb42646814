/*
 * Exports the vs2012 MRU provider; the base class does the work given version 11.0.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof(IMruProvider))]
    public class VS2012MruProvider : VisualStudioMruProvider
    {
        public VS2012MruProvider()
            : base("vs2012", "11.0")
        {
        }
    }
}
