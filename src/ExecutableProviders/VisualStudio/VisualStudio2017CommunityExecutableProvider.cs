using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2017 Community.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2017CommunityExecutableProvider : SetupInstanceVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2017CommunityExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2017CommunityExecutableProvider()
            : base("vs2017com", "_Visual Studio 2017 Community", "15.0", "Microsoft.VisualStudio.Product.Community")
        {
        }
    }
}
