using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2008.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2008ExecutableProvider : LegacyVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2008ExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2008ExecutableProvider()
            : base("vs2008", "_Visual Studio 2008", "9.0")
        {
        }
    }
}
