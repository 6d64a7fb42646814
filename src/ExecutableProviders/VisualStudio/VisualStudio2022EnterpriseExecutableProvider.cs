using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2022 Enterprise.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2022EnterpriseExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2022EnterpriseExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2022EnterpriseExecutableProvider()
            : base("vs2022ent", "_Visual Studio 2022 Enterprise", "17.0", "Microsoft.VisualStudio.Product.Enterprise")
        {
        }
    }
}
