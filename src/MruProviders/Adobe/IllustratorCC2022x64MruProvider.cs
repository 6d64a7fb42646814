/*
 * Exports to MEF an Illustrator IMruProvider keyed "illustratorcc2022x64", the key
 * IllustratorCC2022x64ExecutableProvider also passes.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    [Export(typeof(IMruProvider))]
    public class IllustratorCC2022x64MruProvider : IllustratorMruProvider
    {
        public IllustratorCC2022x64MruProvider() : base("illustratorcc2022x64")
        {
        }
    }
}
