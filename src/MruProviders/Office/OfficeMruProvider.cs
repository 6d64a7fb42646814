/*
 * Reads recent files from per-user registry values named "Item N" under a per-product File MRU
 * key, or under a given list of keys. ExtractFilePath removes the bracketed prefix ending in '*'.
 * ItemComparison orders value names by their numeric N instead of as text. Every item is reported
 * as a file.
 */
using System;
using Microsoft.Win32;

namespace Cyteno.Emaroo.MruProviders.Office
{
    public class OfficeMruProvider : RegistryBasedMruProvider
    {
        /// <summary>
        /// Builds the single key Software\Microsoft\Office\{version}\{product}\File MRU. For
        /// example, "12.0" and "Word" give ...\12.0\Word\File MRU.
        /// </summary>
        protected OfficeMruProvider(string id, RegistryView bitness, string versionNumberText, string productName)
            : base(id, RegistryHive.CurrentUser, bitness, string.Format("Software\\Microsoft\\Office\\{0}\\{1}\\File MRU", versionNumberText, productName), ItemComparison, RegistryMruItemType.Value)
        {
        }

        protected OfficeMruProvider(string id, RegistryView bitness, string[] registryKeyNames)
            : base(id, RegistryHive.CurrentUser, bitness, registryKeyNames, ItemComparison, RegistryMruItemType.Value)
        {
        }

        public override MruItemKind ItemKind
        {
            get { return MruItemKind.File; }
        }

        protected override bool IsMruRegistryEntry(string valueName, string rawValue)
        {
            // The match is on the value name only; the data is not inspected.
            return valueName.StartsWith("Item ");
        }

        protected override string ExtractFilePath(string rawValue)
        {
            /* For example the following Word entry
             * [F00000000][T01D0BAD740AC7E90][O00000000]*C:\Users\User\Desktop\test.docx
             * contains the file path C:\Users\User\Desktop\test.docx
             * But non existent recent items do not have this prefix.
             */
            int filePathStartIndex = rawValue.IndexOf('*');
            // A value with no '*', such as C:\a.docx, is returned whole.
            if (filePathStartIndex == -1)
            {
                filePathStartIndex = 0;
            }
            else
            {
                // Step past the '*' itself so it is not part of the path.
                filePathStartIndex++;
            }

            return rawValue.Substring(filePathStartIndex);
        }

        /// <summary>
        /// Compares numerically: "Item 3" against "Item 10" gives 3 - 10 = -7, so 3 sorts first,
        /// where a plain string comparison would put "Item 10" first.
        /// </summary>
        private static int ItemComparison(string firstItem, string secondItem)
        {
            string numberPart = ExtractComparablePart("Item ", firstItem);
            string otherNumberPart = ExtractComparablePart("Item ", secondItem);

            int index = GetIndex(numberPart);
            int otherIndex = GetIndex(otherNumberPart);

            return index - otherIndex;
        }

        /// <summary>
        /// Names without the prefix are returned as they are and then parsed as numbers directly.
        /// </summary>
        private static string ExtractComparablePart(string prefix, string item)
        {
            if (item.StartsWith(prefix))
            {
                return item.Substring(prefix.Length);
            }

            return item;
        }

        private static int GetIndex(string number)
        {
            int result;
            // Unparsable text becomes int.MaxValue, so it compares after any non-negative index,
            // and two such names compare equal.
            if (!int.TryParse(number, out result))
            {
                result = int.MaxValue;
            }

            return result;
        }
    }
}
