using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2026 Enterprise.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2026EnterpriseExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2026EnterpriseExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2026EnterpriseExecutableProvider()
            : base("vs2026ent", "_Visual Studio 2026 Enterprise", "18.0", "Microsoft.VisualStudio.Product.Enterprise")
        {
        }
    }
}
