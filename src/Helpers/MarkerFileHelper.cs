using System.IO;
using Cyteno.Emaroo.MruProviders;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Marker files that keep a user's choice for one item where the item is: "hide in list" and
    /// "always open as administrator". A file's marker lies next to it and takes its name plus the
    /// marker's extension (report.docx.hideinlist); a directory's marker lies inside it and is
    /// named by the extension alone (.hideinlist). Markers are hidden files.
    /// </summary>
    public static class MarkerFileHelper
    {
        private const string _HideInListMarkerExtension = ".hideinlist";
        private const string _AdminRightsMarkerExtension = ".runasadmin";

        public static string GetHideInListMarkerFilePath(string path, MruItemKind kind)
            => GetMarkerFilePath(path, kind, _HideInListMarkerExtension);

        public static void AddHideInListMarker(string path, MruItemKind kind)
            => AddMarker(GetHideInListMarkerFilePath(path, kind));

        /// <summary>
        /// Returns whether a marker was there and has been deleted.
        /// </summary>
        public static bool RemoveHideInListMarker(string path, MruItemKind kind)
            => RemoveMarker(GetHideInListMarkerFilePath(path, kind));

        public static bool CheckHideInListMarkerExists(string path, MruItemKind kind)
            => File.Exists(GetHideInListMarkerFilePath(path, kind));

        public static string GetAdminRightsMarkerFilePath(string path, MruItemKind kind)
            => GetMarkerFilePath(path, kind, _AdminRightsMarkerExtension);

        public static void AddAdminRightsMarker(string path, MruItemKind kind)
            => AddMarker(GetAdminRightsMarkerFilePath(path, kind));

        /// <summary>
        /// Returns whether a marker was there and has been deleted.
        /// </summary>
        public static bool RemoveAdminRightsMarker(string path, MruItemKind kind)
            => RemoveMarker(GetAdminRightsMarkerFilePath(path, kind));

        public static bool CheckAdminRightsMarkerExists(string path, MruItemKind kind)
            => File.Exists(GetAdminRightsMarkerFilePath(path, kind));

        private static string GetMarkerFilePath(string path, MruItemKind kind, string markerExtension)
        {
            if (kind == MruItemKind.Directory)
            {
                return Path.Combine(path, markerExtension);
            }

            return path + markerExtension;
        }

        private static void AddMarker(string markerFilePath)
        {
            if (File.Exists(markerFilePath))
            {
                return;
            }

            File.WriteAllBytes(markerFilePath, new byte[0]);
            File.SetAttributes(markerFilePath, File.GetAttributes(markerFilePath) | FileAttributes.Hidden);
        }

        private static bool RemoveMarker(string markerFilePath)
        {
            if (!File.Exists(markerFilePath))
            {
                return false;
            }

            File.Delete(markerFilePath);
            return true;
        }
    }
}
