using System;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders
{
    // SKELETON: to be written for real
    public class RegistryBasedExecutableProviderConfig
    {
        public RegistryBasedExecutableProviderConfig(RegistryHive hive, RegistryView view, string keyName, string valueName, Func<string, RegistryView, string> adjustPath) { throw new System.NotImplementedException(); }
    }
}
