/*
 * Exports two Blend providers to MEF for registry versions 5.0 and 12.0. Their ids and display
 * names name the Visual Studio release rather than the version number.
 */
using System.ComponentModel.Composition;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Blend
{
    [Export(typeof(IExecutableProvider))]
    public class Blend5ExecutableProvider : BlendExecutableProvider
    {
        public Blend5ExecutableProvider() : base("blend5", "_Blend VS2012", "5.0") { }
    }

    [Export(typeof(IExecutableProvider))]
    public class Blend12ExecutableProvider : BlendExecutableProvider
    {
        public Blend12ExecutableProvider() : base("blendForVS2013", "_Blend VS2013", "12.0") { }
    }
}
