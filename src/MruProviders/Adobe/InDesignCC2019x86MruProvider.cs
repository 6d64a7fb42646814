/*
 * Exports to MEF an InDesign IMruProvider keyed "indesigncc2019x86", as
 * InDesignCC2019x86ExecutableProvider also uses.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    [Export(typeof(IMruProvider))]
    public class InDesignCC2019x86MruProvider : InDesignMruProvider
    {
        public InDesignCC2019x86MruProvider() : base("indesigncc2019x86")
        {
        }
    }
}
