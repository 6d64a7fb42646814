/*
 * Sets up a Photoshop executable provider that uses the 32-bit registry view and three fixed
 * strings.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.Adobe
{
    /// <summary>
    /// MEF composition finds this class through the IExecutableProvider contract.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class PhotoshopCS6x86ExecutableProvider : PhotoshopExecutableProvider
    {
        public PhotoshopCS6x86ExecutableProvider()
            : base(Microsoft.Win32.RegistryView.Registry32, "photoshopcs6x86", "_Photoshop CS6", "60.0")
        {
        }
    }
}
