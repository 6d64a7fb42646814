using System.Text.RegularExpressions;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Matches a text against a pattern with the wildcards '*' (any run of characters) and '?'
    /// (one character), ignoring case. The pattern must cover the whole text.
    /// </summary>
    public static class TextSearch
    {
        /// <summary>
        /// <see cref="TextSearchType.AsSpecified"/> takes the pattern as given, so "C:\Temp" matches
        /// only C:\Temp and "C:\Temp\*" everything below it. <see cref="TextSearchType.AutoWildcards"/>
        /// lets a pattern without wildcards match anywhere in the text, as if enclosed in '*'.
        /// A null text matches nothing.
        /// </summary>
        public static bool IsMatch(string text, string pattern, TextSearchType type)
        {
            if (text == null || pattern == null)
            {
                return false;
            }

            if (type == TextSearchType.AutoWildcards && pattern.IndexOfAny(new[] { '*', '?' }) < 0)
            {
                pattern = "*" + pattern + "*";
            }

            string regularExpression = "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return Regex.IsMatch(text, regularExpression, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline);
        }
    }
}
