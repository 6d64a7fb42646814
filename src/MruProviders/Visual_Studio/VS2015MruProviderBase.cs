/*
 * Reads a Visual Studio MRU list from a 32-bit HKCU key under
 * Software\Microsoft\<product>\14.0\MRUItems, in its Items subkey, where each named value holds a
 * file path optionally followed by a pipe and more data. The comparison handed to the base class
 * orders the values by their numeric names. OnProcessRawValues then rotates that list to start at
 * the entry named by the parent key's LastIndex DWORD and walk backwards with wrap-around.
 * ExtractFilePath keeps only the text before the first pipe.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    public class VS2015MruProviderBase : RegistryBasedMruProvider
    {
        /// <summary>
        /// Kept so OnProcessRawValues can read LastIndex from the parent key rather than from the
        /// Items subkey.
        /// </summary>
        private readonly string _productSpecificName;

        protected VS2015MruProviderBase(string id, string productSpecificName)
            : base(
                id,
                RegistryHive.CurrentUser,
                RegistryView.Registry32,
                GetItemsRegistryKeyName(productSpecificName),
                ItemComparison,
                RegistryMruItemType.Value)
        {
            _productSpecificName = productSpecificName;
        }

        private static string GetItemsRegistryKeyName(string productSpecificName)
        {
            return GetRegistryKeyName(productSpecificName) + @"\Items";
        }

        private static string GetRegistryKeyName(string productSpecificName)
        {
            // Doubled braces make string.Format emit literal braces around the GUID.
            return string.Format(@"Software\Microsoft\{0}\14.0\MRUItems\{{a9c4a31f-f9cb-47a9-abc0-49ce82d0b3ac}}", productSpecificName);
        }

        public override MruItemKind ItemKind
        {
            get { return MruItemKind.File; }
        }

        /// <summary>
        /// Sorts by the numeric value of each name; a name that does not parse maps to int.MaxValue
        /// and so sorts after numeric ones.
        /// </summary>
        private static int ItemComparison(string firstItem, string secondItem)
        {
            int indexFirst = GetIndex(firstItem);
            int indexSecond = GetIndex(secondItem);

            return indexFirst - indexSecond;
        }

        private static int GetIndex(string number)
        {
            if (!int.TryParse(number, out int result))
            {
                result = int.MaxValue;
            }
            return result;
        }

        protected override IEnumerable<string> OnProcessRawValues(List<string> rawValues)
        {
            int lastIndex = GetRegistryDWordValue(
                GetRegistryKeyName(_productSpecificName),
                "LastIndex");

            // The "LastIndex" value contains the index where the LAST accessed item is stored.
            // If this value is present and within the valid bounds re-order the list accordingly.
            if (lastIndex == -1 || lastIndex >= rawValues.Count)
            {
                // An index past the end would go out of range in the loop below, so the list is
                // returned as read.
                return rawValues;
            }

            var result = new List<string>();

            // With four values and LastIndex 1 the loop reads indices 1, 0, 3, 2, so every entry
            // appears once, newest first.
            for (int index = lastIndex, numberOfElements = rawValues.Count; numberOfElements > 0; --numberOfElements)
            {
                result.Add(rawValues[index]);

                --index;
                if (index < 0)
                {
                    index = rawValues.Count - 1;
                }
            }

            return result;
        }

        protected override bool IsMruRegistryEntry(string valueName, string rawValue)
        {
            // Any named value counts as an item, so only the key's unnamed default value is
            // skipped.
            return !string.IsNullOrEmpty(valueName);
        }

        protected override string ExtractFilePath(string rawValue)
        {
            // For example "C:\a.sln|x" yields "C:\a.sln"; with no pipe the whole string is
            // returned.
            int indexOfPipe = rawValue.IndexOf('|');
            if (indexOfPipe == -1)
            {
                indexOfPipe = rawValue.Length;
            }
            else
            {
                indexOfPipe = Math.Min(indexOfPipe, rawValue.Length);
            }
            return rawValue.Substring(0, indexOfPipe);
        }
    }
}
