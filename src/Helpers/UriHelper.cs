using System;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Splits a URI into name and directory for display. A file URI (also a UNC path) gives its
    /// local path, e.g. \\server\share\a.txt; any other URI its scheme and host with the unescaped
    /// path, e.g. https://host/Shared Documents/a.docx.
    /// </summary>
    public static class UriHelper
    {
        private static readonly char[] s_separators = { '/', '\\' };

        /// <summary>
        /// The last segment of the path; empty when the path ends with a separator.
        /// </summary>
        public static string GetFileNameFromUri(Uri uri)
        {
            string path = GetPath(uri);
            return path.Substring(path.LastIndexOfAny(s_separators) + 1);
        }

        /// <summary>
        /// With a file name, the path before it without the separator (\\server\share for
        /// \\server\share\a.txt); without one, the whole path the URI names, so a directory given
        /// with a trailing separator keeps it (\\server\share\).
        /// </summary>
        public static string GetDirectoryNameFromUri(Uri uri, bool hasFileName)
        {
            string path = GetPath(uri);
            if (!hasFileName)
            {
                return path;
            }

            int separatorIndex = path.LastIndexOfAny(s_separators);
            return separatorIndex < 0 ? string.Empty : path.Substring(0, separatorIndex);
        }

        private static string GetPath(Uri uri)
        {
            if (uri.IsFile)
            {
                return uri.LocalPath;
            }

            return uri.GetLeftPart(UriPartial.Authority) + Uri.UnescapeDataString(uri.AbsolutePath);
        }
    }
}
