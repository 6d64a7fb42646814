/*
 * Loads, upgrades and saves the application's persistent data as one binary-serialized file in the
 * application data directory. ApplicationData loads lazily on first access. If the current file
 * exists it is deserialized. Otherwise data is imported from the newest sibling version directory,
 * and then every other version directory is deleted. A read failure falls back to fresh default
 * data, and a DPI change empties the bitmap cache. Save serializes whatever ApplicationData
 * returns, so calling it before any access triggers a load first.
 */
namespace Cyteno.Emaroo.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;

    using Cyteno.Emaroo.Configuration;
    using Cyteno.Emaroo.Helpers;

    [Export(typeof(IApplicationDataPersistenceService))]
    public class ApplicationDataPersistenceService : IApplicationDataPersistenceService
    {
        /// <summary>
        /// Computed once per instance; the upgrade source, the cleanup target and the save location
        /// all derive from this path.
        /// </summary>
        private readonly string _persistentApplicationDataFileName = GetPersistentApplicationDataFileName();
        /// <summary>
        /// Null until ApplicationData is first read; afterwards it is the single object that
        /// callers modify and Save writes.
        /// </summary>
        private PersistentApplicationData2 _applicationData;

        public PersistentApplicationData2 ApplicationData
        {
            get
            {
                // Only the first access loads; later reads return the same instance, so changes
                // made through it persist until Save.
                if (_applicationData == null) _applicationData = Load();
                return _applicationData;
            }
        }

        private PersistentApplicationData2 Load()
        {
            PersistentApplicationData2 applicationData;
            // Without a file at the current path, the data comes from the upgrade path instead of
            // from disk.
            if (!File.Exists(_persistentApplicationDataFileName)) applicationData = TryUpgrade();
            else
            {
                // FileShare.Read lets other readers open the file at the same time. An exception
                // from opening is outside the try below and propagates out of ApplicationData.
                using (Stream input = File.Open(_persistentApplicationDataFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    BinaryFormatter formatter = new BinaryFormatter();

                    try
                    {
                        // A corrupt stream, a cast to the wrong type and an exception from the
                        // patch step all land in the catch, replacing everything with defaults.
                        applicationData = (PersistentApplicationData2)formatter.Deserialize(input);
                        PatchApplicationData(applicationData);
                    }
                    catch (Exception)
                    {
                        applicationData = new PersistentApplicationData2();
                    }
                }
            }

            // Runs for loaded, upgraded and default data alike. When the stored DPI differs from
            // the current one, the DPI is updated and the cache replaced with an empty one, so no
            // bitmap from the earlier DPI is reused.
            if (applicationData.Dpi != DpiHelper.CurrentDpi)
            {
                applicationData.Dpi = DpiHelper.CurrentDpi;
                applicationData.BitmapCache = new BitmapCache();
            }

            return applicationData;
        }

        private PersistentApplicationData2 TryUpgrade()
        {
            PersistentApplicationData2 applicationData = null;

            string filePath = GetPreviousConfigFilePath();
            // A null or empty path means no sibling directory was found, so defaults are used.
            if (!string.IsNullOrEmpty(filePath)) applicationData = GetUpgradedApplicationData(filePath);
            else applicationData = new PersistentApplicationData2();

            // Runs whether or not the import succeeded, and deletes the directory just read along
            // with all other non-current ones.
            Cleanup();
            return applicationData;
        }

        private string GetPreviousConfigFilePath()
        {
            // The file's directory is treated as the current version directory, and its parent is
            // scanned for siblings.
            string currentVersionDirectoryPath = FileHelper.GetDirectoryPath(_persistentApplicationDataFileName);
            if (string.IsNullOrEmpty(currentVersionDirectoryPath)) return null;

            DirectoryInfo vendorDataDirectory = Directory.GetParent(currentVersionDirectoryPath);
            if (!Directory.Exists(vendorDataDirectory.FullName)) return null;

            Version currentVersion = VersionHelper.GetCurrentVersion();

            string previousPersistentApplicationDataFileName = null;
            // Any exception while enumerating or parsing directories is swallowed and null is
            // returned.
            try
            {
                DirectoryInfo latestDirectory = vendorDataDirectory
                    .GetDirectories()
                    .Select(directory => new { directory, versionNumber = GetVersionFromDirectoryNameIfPossible(directory) })
                    .Where(a => a.versionNumber != currentVersion)
                    .OrderByDescending(a => a.versionNumber)
                    .Select(a => a.directory)
                    .FirstOrDefault();

                if (latestDirectory != null)
                {
                    // Only the path is built; if no file exists there, File.Open in
                    // GetUpgradedApplicationData throws and defaults are returned.
                    previousPersistentApplicationDataFileName = GetPersistentApplicationDataFileName(latestDirectory.FullName);
                }
            }
            catch (Exception)
            {
                // Ignore
            }

            return previousPersistentApplicationDataFileName;
        }

        private static Version GetVersionFromDirectoryNameIfPossible(DirectoryInfo directory)
        {
            if (Version.TryParse(directory.Name, out Version result)) return result;
            return new Version(0, 0, 0, 0);
        }

        private static PersistentApplicationData2 GetUpgradedApplicationData(string filePath)
        {
            PersistentApplicationData2 applicationData = new PersistentApplicationData2();

            try
            {
                using (Stream input = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // The old object is used dynamically, so its type only needs members with
                    // matching names; each member is read separately.
                    dynamic data = GetPersistentApplicationData(input);
                    if (data != null)
                    {
                        // Older data stored only page ids, which are wrapped with their display
                        // names. The next line runs after this one, so a HiddenPages member, when
                        // present, overwrites this result.
                        TryAssign<List<string>>(value => applicationData.HiddenPages = value.Select(pageId => new HiddenExecutableConfiguration(pageId, ProductName.GetDisplayName(pageId))).ToList(), () => data.HiddenPageIds);
                        TryAssign<List<HiddenExecutableConfiguration>>(value => applicationData.HiddenPages = value, () => data.HiddenPages);
                        TryAssign<List<ExecutableConfiguration>>(value => applicationData.ExecutableConfigurations = value, () => data.ExecutableConfigurations);
                        TryAssign<List<ProductIdToApplicationIdMapping>>(value => applicationData.ProductIdToApplicationIdMappings = value, () => data.ProductIdToApplicationIdMappings);
                        TryAssign<DpiInfo>(value => applicationData.Dpi = value, () => data.Dpi);
                        TryAssign<BitmapCache>(value => applicationData.BitmapCache = value, () => data.BitmapCache);
                        TryAssign<string>(value => applicationData.CurrentPageId = value, () => data.CurrentPageId);
                    }
                }

                // Skipped when opening the file throws; the catch then returns whatever was
                // assigned so far, unpatched.
                PatchApplicationData(applicationData);
            }
            catch (Exception)
            {
                // Ignore
            }

            return applicationData;
        }

        private static void PatchApplicationData(PersistentApplicationData2 applicationData)
        {
            // Corrects a misspelled id, renaming only the first matching entry. A null list throws
            // here, and the exception is handled by the caller's catch.
            HiddenExecutableConfiguration affinityDesignerHiddenPageDefinition = applicationData.HiddenPages.FirstOrDefault(page => page.Id == "affinityDesiger");
            if (affinityDesignerHiddenPageDefinition != null)
            {
                affinityDesignerHiddenPageDefinition.Id = "affinityDesigner";
            }

            foreach (ExecutableConfiguration executableConfiguration in applicationData.ExecutableConfigurations)
            {
                foreach (CustomActionConfiguration customAction in executableConfiguration.CustomActions)
                {
                    // Replace fixes every occurrence within each string; the null checks are
                    // needed because Replace cannot be called on null.
                    if (customAction.ExecutablePath != null) customAction.ExecutablePath = customAction.ExecutablePath.Replace("affinityDesiger", "affinityDesigner");
                    if (customAction.Arguments != null) customAction.Arguments = customAction.Arguments.Replace("affinityDesiger", "affinityDesigner");
                    if (customAction.WorkingDirectory != null) customAction.WorkingDirectory = customAction.WorkingDirectory.Replace("affinityDesiger", "affinityDesigner");
                }
            }
        }

        /// <summary>
        /// A missing member throws from dynamicAccess and a mismatched type throws from the cast;
        /// both are swallowed, leaving the target property as it was.
        /// </summary>
        private static void TryAssign<T>(Action<T> assignment, Func<object> dynamicAccess)
        {
            try
            {
                // A plain cast from object, so the stored value must already be a T; no conversion
                // is attempted.
                assignment((T)dynamicAccess());
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        private static object GetPersistentApplicationData(Stream input)
        {
            object data = null;
            BinaryFormatter formatter = new BinaryFormatter();

            try
            {
                // Any deserialization failure yields null, which the caller treats as no data.
                data = formatter.Deserialize(input);
            }
            catch (Exception)
            {
                // Ignore
            }

            return data;
        }

        public void Save()
        {
            // FileMode.Create cannot create missing directories, so the directory is ensured
            // first.
            EnsurePersistenceDirectoryExists();

            // Create truncates an existing file, and FileShare.None blocks other access while
            // writing.
            using (Stream output = File.Open(_persistentApplicationDataFileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // Reading through the property loads the data first when nothing has been loaded
                // yet.
                formatter.Serialize(output, ApplicationData);
            }
        }

        private void EnsurePersistenceDirectoryExists()
        {
            string directoryName = FileHelper.GetDirectoryPath(_persistentApplicationDataFileName);
            if (!string.IsNullOrEmpty(directoryName))
            {
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }
            }
        }

        private void Cleanup()
        {
            string currentVersionDirectoryPath = FileHelper.GetDirectoryPath(_persistentApplicationDataFileName);
            if (string.IsNullOrEmpty(currentVersionDirectoryPath)) return;

            DirectoryInfo vendorDataDirectory = Directory.GetParent(currentVersionDirectoryPath);
            if (!Directory.Exists(vendorDataDirectory.FullName)) return;

            string currentVersionText = VersionHelper.GetCurrentVersionAsFullText();

            foreach (DirectoryInfo directory in vendorDataDirectory.GetDirectories().Where(directory => !string.Equals(directory.Name, currentVersionText, StringComparison.Ordinal)))
            {
                try
                {
                    // Each deletion is attempted independently; a directory that cannot be deleted
                    // is left and the loop continues.
                    directory.Delete(recursive: true);
                }
                catch (Exception)
                {
                    // Ignore
                }
            }
        }

        private static string GetPersistentApplicationDataFileName()
        {
            return GetPersistentApplicationDataFileName(FileHelper.ApplicationDataDirectoryPath);
        }

        private static string GetPersistentApplicationDataFileName(string directory)
        {
            return Path.Combine(directory, "Config.data");
        }
    }
}
