/*
 * Collects typed folder paths from three per-user registry keys, keeping only values whose names
 * start with "url" and whose data is an absolute file URI. Subclasses choose only the registry
 * view (32- or 64-bit) and the id. Items are reported as directories.
 */
using System;
using Microsoft.Win32;

namespace Cyteno.Emaroo.MruProviders.Explorer
{
    public class ExplorerMruProvider : RegistryBasedMruProvider
    {
        /// <summary>
        /// Shared, stateless comparer for value names carrying the "url" prefix.
        /// </summary>
        private static readonly NumberedNameComparison s_itemComparison = new NumberedNameComparison(_MruItemPrefix);
        private const string _MruItemPrefix = "url";
        private static readonly string[] _RegistryKeys = new[]
        {
            @"Software\Microsoft\Windows\CurrentVersion\Explorer\TypedPaths", 
            @"Software\Microsoft\Internet Explorer\TypedURLs", 
            @"Software\Microsoft\Explorer\TypedURLs",
        };

        /// <summary>
        /// All three keys are read under the current-user hive in the view chosen by the subclass.
        /// </summary>
        protected ExplorerMruProvider(string id, RegistryView bitness)
            : base(id, RegistryHive.CurrentUser, bitness, _RegistryKeys, ItemComparison, RegistryMruItemType.Value)
        {
        }

        public override MruItemKind ItemKind
        {
            get { return MruItemKind.Directory; }
        }

        /// <summary>
        /// Static so it can be passed in the constructor initializer, where instance members are
        /// not accessible.
        /// </summary>
        private static int ItemComparison(string firstItem, string secondItem)
        {
            return s_itemComparison.Compare(firstItem, secondItem);
        }

        protected override bool IsMruRegistryEntry(string valueName, string rawValue)
        {
            if (!valueName.StartsWith(_MruItemPrefix))
            {
                return false;
            }

            Uri uri;
            if (!Uri.TryCreate(rawValue, UriKind.Absolute, out uri))
            {
                return false;
            }

            return uri.IsFile;
        }
    }
}
