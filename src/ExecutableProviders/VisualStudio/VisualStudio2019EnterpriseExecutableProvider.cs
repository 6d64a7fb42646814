using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2019 Enterprise.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2019EnterpriseExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2019EnterpriseExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2019EnterpriseExecutableProvider()
            : base("vs2019ent", "_Visual Studio 2019 Enterprise", "16.0", "Microsoft.VisualStudio.Product.Enterprise")
        {
        }
    }
}
