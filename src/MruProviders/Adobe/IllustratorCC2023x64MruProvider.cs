/*
 * Exports to MEF an Illustrator IMruProvider keyed "illustratorcc2023x64", the key
 * IllustratorCC2023x64ExecutableProvider also passes.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    [Export(typeof(IMruProvider))]
    public class IllustratorCC2023x64MruProvider : IllustratorMruProvider
    {
        public IllustratorCC2023x64MruProvider() : base("illustratorcc2023x64")
        {
        }
    }
}
