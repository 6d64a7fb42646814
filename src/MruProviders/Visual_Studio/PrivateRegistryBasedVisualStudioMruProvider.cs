/*
 * Turns raw recent-item strings, fetched by version and instance id, into file or directory items.
 * Each string is cut at its first '|', mapped through GetFilePath and parsed as a URI. UNC and
 * local paths are split into name and parent differently, and roots are given the name "\".
 * Entries whose parent lies under the application-data path are left out. InstanceId must be set
 * before any collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyteno.Emaroo.Helpers;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    public abstract class PrivateRegistryBasedVisualStudioMruProvider : MruProvider
    {
        private readonly string _version;

        protected PrivateRegistryBasedVisualStudioMruProvider(string id, string version) : base(id, true)
        {
            _version = version;
        }

        public override MruItemKind ItemKind
        {
            get { return MruItemKind.Mixed; }
        }

        /// <summary>
        /// Must be non-null before collection starts; it is passed with the version to fetch the
        /// raw values.
        /// </summary>
        public string InstanceId { get; set; }

        protected override MruItemViewModel[] DoCollectMruItems()
        {
            var resultItems = new List<MruItemViewModel>();
            if (InstanceId == null)
            {
                // Checked first, so a missing id fails before any registry access.
                throw new Exception("MRU provider not fully initialized, instance ID not set!");
            }

            var mruItemValues = PrivateRegistryHelper.GetRawMruValues(_version, InstanceId);
            foreach (var mruItemValue in mruItemValues)
            {
                // Only the text before the first '|' is the path: "C:\src\app.sln|x" gives
                // "C:\src\app.sln". With no '|', the whole string is used.
                int rawValueLength = mruItemValue.IndexOf('|');
                if (rawValueLength == -1)
                {
                    rawValueLength = mruItemValue.Length;
                }

                string rawPath = mruItemValue.Substring(0, rawValueLength);
                string entryFile = GetFilePath(rawPath);

                string fileName, directoryName;
                Uri uri;
                // Relative or malformed paths make the Uri constructor throw; such entries are
                // skipped and the loop continues.
                try
                {
                    uri = new Uri(entryFile);
                }
                catch
                {
                    // Ignore invalid URIs.
                    continue;
                }

                MruItemKind itemKind;

                if (uri.IsUnc)
                {
                    fileName = UriHelper.GetFileNameFromUri(uri);
                    directoryName = UriHelper.GetDirectoryNameFromUri(uri, !string.IsNullOrEmpty(fileName));

                    // Kind comes only from the extension: a name with no extension is treated as a
                    // directory.
                    itemKind = IsFolder(fileName) ? MruItemKind.Directory : MruItemKind.File;

                    // A share root has no file name; it is shown as "\" with the last character of
                    // its directory text removed.
                    if (itemKind == MruItemKind.Directory && string.IsNullOrEmpty(fileName))
                    {
                        fileName = @"\";
                        directoryName = directoryName.Substring(0, directoryName.Length - 1);
                    }
                }
                else
                {
                    fileName = Path.GetFileName(entryFile);
                    directoryName = FileHelper.GetDirectoryPath(entryFile);

                    itemKind = IsFolder(fileName) ? MruItemKind.Directory : MruItemKind.File;

                    // For "C:\", GetFileName gives "", so the kind is Directory and the path
                    // equals its root. The item becomes LocalName "\" and ParentPath "C:".
                    if (itemKind == MruItemKind.Directory && string.Compare(entryFile, Path.GetPathRoot(entryFile), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        fileName = @"\";
                        directoryName = entryFile.Substring(0, 2);
                    }
                }

                // An empty parent is always kept. Any parent starting with the application-data
                // path, compared without case, is dropped.
                if (string.IsNullOrEmpty(directoryName) || !directoryName.StartsWith(FileHelper.VersionIndependentApplicationDataDirectoryPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    var mruItem = new MruItemViewModel(false)
                    {
                        Kind = itemKind,
                        RawValue = mruItemValue,
                        LocalName = fileName,
                        ParentPath = directoryName,
                        FullItemPath = entryFile
                    };
                    resultItems.Add(mruItem);
                }
            }

            return resultItems.ToArray();
        }

        /// <summary>
        /// Path.GetExtension returns empty for "folder" and for "", so both count as folders.
        /// </summary>
        private bool IsFolder(string fileOrFolderName)
        {
            return string.IsNullOrEmpty(Path.GetExtension(fileOrFolderName));
        }
    }
}
