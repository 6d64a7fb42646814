using System;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders
{
    /// <summary>
    /// One place in the registry where a program's path or folder may be recorded. A null or empty
    /// value name reads the key's default value.
    /// </summary>
    public class RegistryBasedExecutableProviderConfig
    {
        /// <param name="adjustPath">Null, or corrects the value read for the given registry view
        /// before the executable path is built from it.</param>
        public RegistryBasedExecutableProviderConfig(RegistryHive hive, RegistryView view, string keyName, string valueName, Func<string, RegistryView, string> adjustPath)
        {
            Hive = hive;
            View = view;
            KeyName = keyName;
            ValueName = valueName;
            AdjustPath = adjustPath;
        }

        public RegistryHive Hive { get; }

        public RegistryView View { get; }

        public string KeyName { get; }

        public string ValueName { get; }

        public Func<string, RegistryView, string> AdjustPath { get; }
    }
}
