/*
 * Locates Office 2016 programs through the Path value of the shared 16.0 Common InstallRoot key.
 * It passes a callback into the config that receives the path read and the registry view, and
 * corrects that folder to match the requested view.
 */
using System;
using Microsoft.Win32;

namespace Cyteno.Emaroo.ExecutableProviders.Office
{
    public class Office2016ExecutableProvider : RegistryBasedExecutableProvider
    {
        protected Office2016ExecutableProvider(RegistryView bitness, string executableName, string programNameInRegistry, string rawDisplayName,
                                               string id)
            : base(new[] { new RegistryBasedExecutableProviderConfig(RegistryHive.LocalMachine, bitness, @"SOFTWARE\Microsoft\Office\16.0\Common\InstallRoot", "Path", AdjustPathForBitness) },
                   executableName, rawDisplayName, id, FileFormatType.Binary) { }

        /// <summary>
        /// Maps a path between the two Program Files folders so it matches the requested view. For
        /// example, with ProgramFilesX86 at C:\Program Files (x86) and ProgramW6432 at C:\Program
        /// Files, a Registry64 lookup returning C:\Program Files (x86)\Office\ becomes C:\Program
        /// Files\Office\. A path under neither folder passes through unchanged.
        /// </summary>
        private static string AdjustPathForBitness(string path, RegistryView bitness)
        {
            if (!Environment.Is64BitOperatingSystem)
            {
                // Problemless, no adjustment needed.
                return path;
            }

            // The trailing backslash makes the prefix test match a whole folder name, so
            // C:\Program Files\ never matches a path under C:\Program Files (x86).
            var programFilesX86Folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + @"\";
            var programFilesX64Folder = Environment.GetEnvironmentVariable("ProgramW6432") + @"\";

            switch (bitness)
            {
                case RegistryView.Registry64:
                    if (path.StartsWith(programFilesX86Folder))
                    {
                        return programFilesX64Folder + path.Substring(programFilesX86Folder.Length);
                    }
                    break;
                case RegistryView.Registry32:
                    if (path.StartsWith(programFilesX64Folder))
                    {
                        return programFilesX86Folder + path.Substring(programFilesX64Folder.Length);
                    }
                    break;
                // Any view other than 32-bit or 64-bit, such as RegistryView.Default, is rejected
                // on a 64-bit OS.
                default:
                    throw new ArgumentOutOfRangeException(nameof(bitness), bitness, null);
            }
            return path;
        }
    }
}
