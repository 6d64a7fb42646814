using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2017 Professional.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2017ProfessionalExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2017ProfessionalExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2017ProfessionalExecutableProvider()
            : base("vs2017pro", "_Visual Studio 2017 Professional", "15.0", "Microsoft.VisualStudio.Product.Professional")
        {
        }
    }
}
