using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2022 Professional.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2022ProfessionalExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2022ProfessionalExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2022ProfessionalExecutableProvider()
            : base("vs2022pro", "_Visual Studio 2022 Professional", "17.0", "Microsoft.VisualStudio.Product.Professional")
        {
        }
    }
}
