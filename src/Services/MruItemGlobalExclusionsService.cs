/*
 * Holds directory patterns read from a text file and reports whether a directory name matches any
 * of them through TextSearch. Loading replaces the whole list; blank lines and lines starting with
 * a semicolon are skipped.
 */
namespace Cyteno.Emaroo.Services
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;

    using Cyteno.Emaroo.Helpers;

    [Export(typeof(IMruItemGlobalExclusionsService))]
    public class MruItemGlobalExclusionsService : IMruItemGlobalExclusionsService
    {
        private readonly List<string> _exclusions = new List<string>();

        public bool IsDirectoryExcluded(string directoryName)
        {
            // Returns false when the list is empty.
            return _exclusions.Exists(exclusion => TextSearch.IsMatch(directoryName, exclusion, TextSearchType.AsSpecified));
        }

        public void LoadDirectoryExclusions(string fileName)
        {
            // The file is read before the list is cleared, so a read failure leaves the previous
            // exclusions in place.
            string[] exclusions = File.ReadAllLines(fileName);

            _exclusions.Clear();
            foreach (string exclusion in exclusions)
            {
                string exclusionTrimmed = exclusion.Trim();
                AddDirectoryExclusion(exclusionTrimmed);
            }
        }

        public void AddDirectoryExclusion(string exclusion)
        {
            // Does not trim by itself, and keeps duplicates.
            if (!string.IsNullOrEmpty(exclusion) && !exclusion.StartsWith(";")) _exclusions.Add(exclusion);
        }
    }
}
