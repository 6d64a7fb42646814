using System;
using System.IO;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Office
{
    /// <summary>
    /// Resolves click-to-run installs of Office 2016 and Microsoft 365. These do not write the
    /// Common\InstallRoot key; the click-to-run configuration, kept in the native registry view
    /// whatever Office's bitness, records the Office folder, e.g. "C:\Program Files\Microsoft
    /// Office", whose root\Office16 folder holds the programs. The folder is moved to the Program
    /// Files root of the requested bitness, so the x64 and x86 providers each find only an install
    /// of their own bitness.
    /// </summary>
    public class Office2016o365ExecutableProvider : RegistryBasedExecutableProvider
    {
        protected Office2016o365ExecutableProvider(RegistryView bitness, string executableName, string programNameInRegistry, string rawDisplayName, string id)
            : base(new[]
                   {
                       new RegistryBasedExecutableProviderConfig(RegistryHive.LocalMachine, RegistryView.Registry64, @"SOFTWARE\Microsoft\Office\ClickToRun\Configuration", "InstallationPath",
                                                                 (path, view) => GetProgramFolderPath(path, bitness))
                   },
                   executableName, rawDisplayName, id, FileFormatType.Binary) { }

        private static string GetProgramFolderPath(string installationPath, RegistryView bitness)
        {
            var path = installationPath;

            // Only a 64-bit OS has the second Program Files root and sets these variables.
            var programFilesX86Path = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            var programFilesX64Path = Environment.GetEnvironmentVariable("ProgramW6432");
            if (!string.IsNullOrEmpty(programFilesX86Path) && !string.IsNullOrEmpty(programFilesX64Path))
            {
                // The trailing separator makes the prefix match whole folder names only.
                var fromRoot = (bitness == RegistryView.Registry64 ? programFilesX86Path : programFilesX64Path) + Path.DirectorySeparatorChar;
                var toRoot = (bitness == RegistryView.Registry64 ? programFilesX64Path : programFilesX86Path) + Path.DirectorySeparatorChar;
                if (path.StartsWith(fromRoot, StringComparison.OrdinalIgnoreCase))
                {
                    path = toRoot + path.Substring(fromRoot.Length);
                }
            }

            return Path.Combine(path, "root", "Office16");
        }
    }
}
