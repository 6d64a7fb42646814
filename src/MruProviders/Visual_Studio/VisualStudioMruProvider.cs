/*
 * Reads the recent-project list from the 32-bit registry view under a version-specific
 * ProjectMRUList key. It keeps values whose names start with "File" and orders them through a
 * shared numbered-name comparer. Each value's path is the text before its first '|'.
 */
using System;
using Microsoft.Win32;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    public class VisualStudioMruProvider : RegistryBasedMruProvider
    {
        private static readonly NumberedNameComparison s_itemComparison = new NumberedNameComparison("File");

        /// <summary>
        /// The version text is inserted into the key path, so "10.0" reads
        /// Software\Microsoft\VisualStudio\10.0\ProjectMRUList.
        /// </summary>
        protected VisualStudioMruProvider(string id, string versionNumberText)
            : base(id, RegistryHive.CurrentUser, RegistryView.Registry32, "Software\\Microsoft\\VisualStudio\\" + versionNumberText + "\\ProjectMRUList",
                ItemComparison, RegistryMruItemType.Value)
        {
        }

        public override MruItemKind ItemKind
        {
            get { return MruItemKind.File; }
        }

        /// <summary>
        /// Static so it can be referenced in the constructor initializer, where instance members
        /// are unavailable.
        /// </summary>
        private static int ItemComparison(string firstItem, string secondItem)
        {
            return s_itemComparison.Compare(firstItem, secondItem);
        }

        protected override bool IsMruRegistryEntry(string valueName, string rawValue)
        {
            // Only the value name is tested; its data is not inspected.
            return valueName.StartsWith("File");
        }

        protected override string ExtractFilePath(string rawValue)
        {
            // "C:\p\a.sln|x" yields "C:\p\a.sln"; a value with no '|' is returned whole.
            int endIndex = rawValue.IndexOf('|');
            if (endIndex == -1)
            {
                endIndex = rawValue.Length;
            }
            else
            {
                endIndex = Math.Min(endIndex, rawValue.Length);
            }

            return rawValue.Substring(0, endIndex);
        }
    }
}
