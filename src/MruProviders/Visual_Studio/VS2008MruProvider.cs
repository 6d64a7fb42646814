using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof(IMruProvider))]
    public class VS2008MruProvider : VisualStudioMruProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VS2008MruProvider"/> class.
        /// </summary>
        public VS2008MruProvider()
            : base("vs2008", "9.0")
        {
        }
    }
}
