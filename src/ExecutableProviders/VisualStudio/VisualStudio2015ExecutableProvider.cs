using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2015.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2015ExecutableProvider : LegacyVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2015ExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2015ExecutableProvider()
            : base("vs2015", "_Visual Studio 2015", "14.0")
        {
        }
    }
}
