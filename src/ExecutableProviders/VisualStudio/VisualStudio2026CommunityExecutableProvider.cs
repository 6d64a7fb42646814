using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2026 Community.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2026CommunityExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2026CommunityExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2026CommunityExecutableProvider()
            : base("vs2026com", "_Visual Studio 2026 Community", "18.0", "Microsoft.VisualStudio.Product.Community")
        {
        }
    }
}
