using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2019 Professional.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2019ProfessionalExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2019ProfessionalExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2019ProfessionalExecutableProvider()
            : base("vs2019pro", "_Visual Studio 2019 Professional", "16.0", "Microsoft.VisualStudio.Product.Professional")
        {
        }
    }
}
