/*
 * Exports the Blend 4 provider to MEF, selecting Blend registry version 4.0.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Blend
{
    [Export(typeof(IExecutableProvider))]
    public class Blend4ExecutableProvider : BlendExecutableProvider
    {
        public Blend4ExecutableProvider() : base("blend4", "_Blend 4", "4.0") { }
    }
}
