using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2026 Professional.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2026ProfessionalExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2026ProfessionalExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2026ProfessionalExecutableProvider()
            : base("vs2026pro", "_Visual Studio 2026 Professional", "18.0", "Microsoft.VisualStudio.Product.Professional")
        {
        }
    }
}
