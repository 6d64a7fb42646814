using System;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Cyteno.Emaroo.Properties;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// The version of the running program, taken from its assembly, and the latest released one.
    /// </summary>
    public static class VersionHelper
    {
        public static Version GetCurrentVersion()
        {
            return typeof(VersionHelper).Assembly.GetName().Version;
        }

        /// <summary>
        /// Reads the version text published at LatestReleasedVersionUrl, e.g. "8.1.0". Missing parts
        /// count as 0, so "8.0.0" equals the running 8.0.0.0.
        /// </summary>
        public static async Task<Version> GetLatestReleasedVersionAsync()
        {
            string versionText;
            using (var webClient = new WebClient())
            {
                versionText = await webClient.DownloadStringTaskAsync(Settings.Default.LatestReleasedVersionUrl);
            }

            var version = Version.Parse(versionText.Trim());
            return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }

        /// <summary>
        /// For example 8.0 for version 8.0.0.0; compared with the minimum version of custom actions.
        /// </summary>
        public static decimal GetCurrentVersionAsMajorMinorDecimalValue()
        {
            var version = GetCurrentVersion();
            return decimal.Parse(version.Major + "." + version.Minor, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// All four parts, e.g. "8.0.0.0"; the name of the per-version settings directory.
        /// </summary>
        public static string GetCurrentVersionAsFullText()
        {
            return GetCurrentVersion().ToString();
        }

        /// <summary>
        /// The three parts shown to the user, e.g. "8.0.0".
        /// </summary>
        public static string GetCurrentVersionAsMajorMinorRevision()
        {
            return GetCurrentVersion().ToString(3);
        }
    }
}
