using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2017 Enterprise.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2017EnterpriseExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2017EnterpriseExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2017EnterpriseExecutableProvider()
            : base("vs2017ent", "_Visual Studio 2017 Enterprise", "15.0", "Microsoft.VisualStudio.Product.Enterprise")
        {
        }
    }
}
