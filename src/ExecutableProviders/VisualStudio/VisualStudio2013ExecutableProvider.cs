using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2013.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2013ExecutableProvider : LegacyVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2013ExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2013ExecutableProvider()
            : base("vs2013", "_Visual Studio 2013", "12.0")
        {
        }
    }
}
