using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2012.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2012ExecutableProvider : LegacyVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2012ExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2012ExecutableProvider()
            : base("vs2012", "_Visual Studio 2012", "11.0")
        {
        }
    }
}
