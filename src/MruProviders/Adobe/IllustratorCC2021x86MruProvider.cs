/*
 * Exports to MEF an Illustrator IMruProvider keyed "illustratorcc2021x86", the key
 * IllustratorCC2021x86ExecutableProvider also passes.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Adobe
{
    [Export(typeof(IMruProvider))]
    public class IllustratorCC2021x86MruProvider : IllustratorMruProvider
    {
        public IllustratorCC2021x86MruProvider() : base("illustratorcc2021x86")
        {
        }
    }
}
