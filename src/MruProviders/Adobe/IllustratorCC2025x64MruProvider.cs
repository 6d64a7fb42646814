/*
 * Exports to MEF, as an IMruProvider, the Illustrator jump list provider whose id is
 * ProductId.IllustratorCC2025x64.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    [Export(typeof(IMruProvider))]
    public class IllustratorCC2025x64MruProvider : IllustratorMruProvider
    {
        public IllustratorCC2025x64MruProvider() : base(ProductId.IllustratorCC2025x64)
        {
        }
    }
}
