using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof(IMruProvider))]
    public class VS2010MruProvider : VisualStudioMruProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VS2010MruProvider"/> class.
        /// </summary>
        public VS2010MruProvider()
            : base("vs2010", "10.0")
        {
        }
    }
}
