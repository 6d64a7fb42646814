using System;
using System.IO;
using System.Linq;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Windows keeps an application's jump lists in %APPDATA%\Microsoft\Windows\Recent, in
    /// AutomaticDestinations and CustomDestinations, each file named by the application id.
    /// </summary>
    public static class JumpListFileHelper
    {
        private const string _AutomaticDestinationsExtension = ".automaticDestinations-ms";
        private const string _CustomDestinationsExtension = ".customDestinations-ms";

        private static string RecentDirectoryPath
            => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Windows", "Recent");

        public static string AutomaticDestinationsDirectoryPath => Path.Combine(RecentDirectoryPath, "AutomaticDestinations");

        public static string CustomDestinationsDirectoryPath => Path.Combine(RecentDirectoryPath, "CustomDestinations");

        /// <summary>
        /// Finds the jump list that an application wrote after <paramref name="earliestModificationDate"/>
        /// for the marker file it was made to open, and returns that application's id, the base name
        /// of the jump list file; null while no such jump list exists. Files that cannot be read, such
        /// as one the application is just writing, are passed over.
        /// </summary>
        public static string FindApplicationIdFromMarkerFile(string markerFilePath, DateTime earliestModificationDate)
        {
            foreach (FileInfo file in GetJumpListFilesModifiedSince(AutomaticDestinationsDirectoryPath, _AutomaticDestinationsExtension, earliestModificationDate))
            {
                try
                {
                    var jumpList = JumpList.JumpList.LoadAutoJumplist(file.FullName, 1252);
                    if (jumpList.DestListEntries.Any(entry => MentionsMarkerFile(entry.Path, markerFilePath) ||
                                                              MentionsMarkerFile(entry.Lnk?.Arguments, markerFilePath)))
                    {
                        return GetApplicationId(file, _AutomaticDestinationsExtension);
                    }
                }
                catch (Exception)
                {
                    // Not readable (yet); the caller tries again later.
                }
            }

            foreach (FileInfo file in GetJumpListFilesModifiedSince(CustomDestinationsDirectoryPath, _CustomDestinationsExtension, earliestModificationDate))
            {
                try
                {
                    var jumpList = JumpList.JumpList.LoadCustomJumplist(file.FullName, 1252);
                    if (jumpList.Entries.SelectMany(entry => entry.LnkFiles)
                        .Any(lnkFile => MentionsMarkerFile(lnkFile.Name, markerFilePath) ||
                                        MentionsMarkerFile(lnkFile.Arguments, markerFilePath)))
                    {
                        return GetApplicationId(file, _CustomDestinationsExtension);
                    }
                }
                catch (Exception)
                {
                    // Not readable (yet); the caller tries again later.
                }
            }

            return null;
        }

        private static FileInfo[] GetJumpListFilesModifiedSince(string directoryPath, string extension, DateTime earliestModificationDate)
        {
            var directory = new DirectoryInfo(directoryPath);
            if (!directory.Exists)
            {
                return new FileInfo[0];
            }

            return directory.GetFiles("*" + extension)
                .Where(file => file.LastWriteTime >= earliestModificationDate)
                .OrderByDescending(file => file.LastWriteTime)
                .ToArray();
        }

        private static bool MentionsMarkerFile(string text, string markerFilePath)
            => text != null && text.IndexOf(markerFilePath, StringComparison.OrdinalIgnoreCase) >= 0;

        private static string GetApplicationId(FileInfo file, string extension)
            => file.Name.Substring(0, file.Name.Length - extension.Length);
    }
}
