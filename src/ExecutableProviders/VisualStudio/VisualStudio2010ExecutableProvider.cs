using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2010.
    /// </summary>
    [Export(typeof(IExecutableProvider))]
    public class VisualStudio2010ExecutableProvider : LegacyVisualStudioExecutableProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VisualStudio2010ExecutableProvider"/> class.
        /// </summary>
        public VisualStudio2010ExecutableProvider()
            : base("vs2010", "_Visual Studio 2010", "10.0")
        {
        }
    }
}
