using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2019 Community.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2019CommunityExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2019CommunityExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2019CommunityExecutableProvider()
            : base("vs2019com", "_Visual Studio 2019 Community", "16.0", "Microsoft.VisualStudio.Product.Community")
        {
        }
    }
}
