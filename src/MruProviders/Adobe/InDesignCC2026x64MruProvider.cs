/*
 * Exports to MEF, as an IMruProvider, the InDesign jump list provider whose id is
 * ProductId.InDesignCC2026x64.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    [Export(typeof(IMruProvider))]
    public class InDesignCC2026x64MruProvider : InDesignMruProvider
    {
        public InDesignCC2026x64MruProvider() : base(ProductId.InDesignCC2026x64)
        {
        }
    }
}
