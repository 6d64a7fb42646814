using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Office
{
    // SKELETON: to be written for real
    public class Office2016o365ExecutableProvider : RegistryBasedExecutableProvider
    {
        protected Office2016o365ExecutableProvider(RegistryView bitness, string executableName, string programNameInRegistry, string rawDisplayName, string id)
            : base(null, executableName, rawDisplayName, id, FileFormatType.Binary) { }
    }
}
