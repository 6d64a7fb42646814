using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Cyteno.Emaroo.Json;

namespace Cyteno.Emaroo.ExecutableProviders.VisualStudio
{
    /// <summary>
    /// Executable provider for Visual Studio 2017 and later. These versions write no install
    /// folder to the registry; the installer keeps one folder per installed instance under
    /// %ProgramData%\Microsoft\VisualStudio\Packages\_Instances, named by the instance id, whose
    /// state.json records the product, version and installation path. The first instance of the
    /// wanted product and major version whose devenv.exe exists is taken.
    /// </summary>
    public abstract class SetupInstanceVisualStudioExecutableProvider : ExecutableProvider
    {
        /// <param name="versionNumberText">The version as in the private registry folder names,
        /// e.g. "17.0"; its major number selects the instances.</param>
        /// <param name="productId">The installer's product id, e.g.
        /// "Microsoft.VisualStudio.Product.Community".</param>
        protected SetupInstanceVisualStudioExecutableProvider(string id, string rawDisplayName, string versionNumberText, string productId)
            : base(id, rawDisplayName, FileFormatType.Text)
        {
            ExecutableAvailability = ExecutableAvailability.NotAvailable;

            var instancesDirectoryPath = Path.Combine(Environment.ExpandEnvironmentVariables("%ProgramData%"), "Microsoft", "VisualStudio", "Packages", "_Instances");
            if (!Directory.Exists(instancesDirectoryPath))
            {
                return;
            }

            var majorVersion = Version.Parse(versionNumberText).Major;
            foreach (var instanceDirectoryPath in Directory.GetDirectories(instancesDirectoryPath).OrderBy(path => path, StringComparer.OrdinalIgnoreCase))
            {
                var state = ReadState(Path.Combine(instanceDirectoryPath, "state.json"));
                if (state?.Product == null || state.InstallationPath == null ||
                    !string.Equals(state.Product.Id, productId, StringComparison.OrdinalIgnoreCase) ||
                    !Version.TryParse(state.InstallationVersion, out var installationVersion) || installationVersion.Major != majorVersion)
                {
                    continue;
                }

                var executablePath = Path.Combine(state.InstallationPath, "Common7", "IDE", "devenv.exe");
                if (File.Exists(executablePath))
                {
                    InstanceId = Path.GetFileName(instanceDirectoryPath);
                    ExecutableFullPath = executablePath;
                    ExecutableAvailability = ExecutableAvailability.Available;
                    return;
                }
            }
        }

        /// <summary>
        /// The id of the instance found, or null. It names the instance's private registry.
        /// </summary>
        public string InstanceId { get; }

        private static SetupInstanceState ReadState(string stateFilePath)
        {
            if (!File.Exists(stateFilePath))
            {
                return null;
            }

            try
            {
                return JsonSerializers.FromJson<SetupInstanceState>(File.ReadAllText(stateFilePath));
            }
            catch (Exception)
            {
                // A state file being rewritten by the installer, or of an unknown shape, rules out
                // only its own instance.
                return null;
            }
        }

        [DataContract]
        private class SetupInstanceState
        {
            [DataMember(Name = "installationPath")]
            public string InstallationPath { get; set; }

            [DataMember(Name = "installationVersion")]
            public string InstallationVersion { get; set; }

            [DataMember(Name = "product")]
            public SetupInstanceProduct Product { get; set; }
        }

        [DataContract]
        private class SetupInstanceProduct
        {
            [DataMember(Name = "id")]
            public string Id { get; set; }
        }
    }
}
