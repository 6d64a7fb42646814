using System;
using System.IO;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Where the program keeps its own files, and path helpers that do not fail on the odd texts a
    /// list of recently used items may hold.
    /// </summary>
    public static class FileHelper
    {
        private const string _VendorName = "Cyteno";
        private const string _ProductName = "Emaroo";
        private const string _MarkerFileDirectoryName = "SetupMarkers";

        /// <summary>
        /// %APPDATA%\Cyteno\Emaroo: holds one folder per program version. Items below it are never
        /// listed, as the setup's marker files live there.
        /// </summary>
        public static string VersionIndependentApplicationDataDirectoryPath
            => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _VendorName, _ProductName);

        /// <summary>
        /// The folder of this version, named by its full version text, e.g. ...\Cyteno\Emaroo\8.0.0.0.
        /// </summary>
        public static string ApplicationDataDirectoryPath
            => Path.Combine(VersionIndependentApplicationDataDirectoryPath, VersionHelper.GetCurrentVersionAsFullText());

        /// <summary>
        /// Each setup run writes its marker file into a folder of its own below this one.
        /// </summary>
        public static string MarkerFileRootDirectoryPath
            => Path.Combine(ApplicationDataDirectoryPath, _MarkerFileDirectoryName);

        /// <summary>
        /// Deletes the marker root with every marker left in it; a missing root is fine.
        /// </summary>
        public static void ClearMarkerFileRootDirectory()
        {
            string rootDirectoryPath = MarkerFileRootDirectoryPath;
            if (Directory.Exists(rootDirectoryPath))
            {
                Directory.Delete(rootDirectoryPath, true);
            }
        }

        /// <summary>
        /// The directory part of a path as <see cref="Path.GetDirectoryName(string)"/> gives it
        /// (null for a root). A text that is no valid path gives the part before its last separator
        /// instead of an exception; an empty text stays empty.
        /// </summary>
        public static string GetDirectoryPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }

            try
            {
                return Path.GetDirectoryName(path);
            }
            catch (ArgumentException)
            {
            }
            catch (NotSupportedException)
            {
            }
            catch (PathTooLongException)
            {
            }

            int separatorIndex = path.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
            return separatorIndex < 0 ? string.Empty : path.Substring(0, separatorIndex);
        }

        /// <summary>
        /// Replaces every character a file name cannot hold by '_'.
        /// </summary>
        public static string GetValidFileName(string name)
        {
            char[] characters = name.ToCharArray();
            char[] invalidCharacters = Path.GetInvalidFileNameChars();
            for (int index = 0; index < characters.Length; index++)
            {
                if (Array.IndexOf(invalidCharacters, characters[index]) >= 0)
                {
                    characters[index] = '_';
                }
            }

            return new string(characters);
        }
    }
}
