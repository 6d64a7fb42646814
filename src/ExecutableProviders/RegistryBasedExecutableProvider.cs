using System.IO;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders
{
    /// <summary>
    /// Finds the program through a registry value holding either its folder or, when no executable
    /// name is given, its full path. The configs are tried in order and the first one that leads
    /// to an existing file wins.
    /// </summary>
    public abstract class RegistryBasedExecutableProvider : ExecutableProvider
    {
        private readonly string _executableName;

        protected RegistryBasedExecutableProvider(RegistryHive hive, RegistryView view, string keyName, string valueName, string executableName, string rawDisplayName, string id, FileFormatType fileFormatType)
            : this(new[] { new RegistryBasedExecutableProviderConfig(hive, view, keyName, valueName, null) }, executableName, rawDisplayName, id, fileFormatType) { }

        protected RegistryBasedExecutableProvider(RegistryBasedExecutableProviderConfig[] configs, string executableName, string rawDisplayName, string id, FileFormatType fileFormatType)
            : base(id, rawDisplayName, fileFormatType)
        {
            _executableName = executableName;

            ExecutableAvailability = ExecutableAvailability.NotAvailable;
            foreach (var config in configs)
            {
                var registryValue = ReadRegistryValue(config);
                if (string.IsNullOrEmpty(registryValue))
                {
                    continue;
                }

                if (config.AdjustPath != null)
                {
                    registryValue = config.AdjustPath(registryValue, config.View);
                }

                var executablePath = GetExecutablePath(registryValue);
                if (File.Exists(executablePath))
                {
                    ExecutableFullPath = executablePath;
                    ExecutableAvailability = ExecutableAvailability.Available;
                    break;
                }
            }
        }

        /// <summary>
        /// Drops enclosing quotes, as App Paths and open commands often quote the path, and appends
        /// the executable name, if any, to the folder. Runs from the base constructor, so an
        /// override must not rely on its own class's fields.
        /// </summary>
        protected virtual string GetExecutablePath(string registryValue)
        {
            var path = registryValue.Trim('"');
            return string.IsNullOrEmpty(_executableName) ? path : Path.Combine(path, _executableName);
        }

        private static string ReadRegistryValue(RegistryBasedExecutableProviderConfig config)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(config.Hive, config.View))
            using (var key = baseKey.OpenSubKey(config.KeyName))
            {
                return key?.GetValue(config.ValueName) as string;
            }
        }
    }
}
