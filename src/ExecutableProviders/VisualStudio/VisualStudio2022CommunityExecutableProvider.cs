using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2022 Community.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2022CommunityExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2022CommunityExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2022CommunityExecutableProvider()
            : base("vs2022com", "_Visual Studio 2022 Community", "17.0", "Microsoft.VisualStudio.Product.Community")
        {
        }
    }
}
