using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders
{
    // SKELETON: to be written for real
    public abstract class RegistryBasedExecutableProvider : ExecutableProvider
    {
        protected RegistryBasedExecutableProvider(RegistryHive hive, RegistryView view, string keyName, string valueName, string executableName, string rawDisplayName, string id, FileFormatType fileFormatType)
            : base(id, rawDisplayName, fileFormatType) { throw new System.NotImplementedException(); }
        protected RegistryBasedExecutableProvider(RegistryBasedExecutableProviderConfig[] configs, string executableName, string rawDisplayName, string id, FileFormatType fileFormatType)
            : base(id, rawDisplayName, fileFormatType) { throw new System.NotImplementedException(); }
        protected virtual string GetExecutablePath(string registryValue) { throw new System.NotImplementedException(); }
    }
}
