using System;
using System.Collections.Generic;
using System.IO;
using Cyteno.Emaroo.Services.Macros;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Macro syntax and the path functions of the built-in macros. A macro is written "$(Name)", or
    /// "$(Name:parameter)" with parameters separated by commas, e.g. "$(ExeFilePath:word2016)".
    /// </summary>
    public static class MacroHelper
    {
        public const string MacroStart = "$(";
        public const string ParameterStart = ":";
        public const string MacroEnd = ")";
        private const char _ParameterSeparator = ',';

        /// <summary>
        /// The path itself unless it is a directory, then empty.
        /// </summary>
        public static string GetFilePathOrEmpty(string path)
        {
            return Directory.Exists(path) ? string.Empty : path;
        }

        /// <summary>
        /// The path itself if it is a directory, otherwise the directory containing it.
        /// </summary>
        public static string GetDirectoryPathOrEmpty(string path)
        {
            if (Directory.Exists(path))
            {
                return path;
            }
            return Path.GetDirectoryName(path) ?? string.Empty;
        }

        public static string GetFileOrDirPath(string path)
        {
            return path;
        }

        /// <summary>
        /// The name of the directory that GetDirectoryPathOrEmpty gives.
        /// </summary>
        public static string GetDirectoryNameOrEmpty(string path)
        {
            var directoryPath = GetDirectoryPathOrEmpty(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return Path.GetFileName(directoryPath) ?? string.Empty;
        }

        public static bool ContainsMacros(string text)
        {
            return text != null && text.IndexOf(MacroStart, StringComparison.Ordinal) != -1;
        }

        /// <summary>
        /// Finds the next macro usage at or after startIndex. endIndex is the index of its closing
        /// parenthesis; parameters is empty for a macro without them. Where a usage is opened again
        /// before it closes, as in "$(a $(FilePath)", the inner one is taken.
        /// </summary>
        public static bool TryFindMacroUsage(string text, int startIndex, out int beginIndex, out int endIndex, out string macroName, out string[] parameters)
        {
            beginIndex = -1;
            endIndex = -1;
            macroName = null;
            parameters = null;

            var searchIndex = startIndex;
            while (true)
            {
                var begin = text.IndexOf(MacroStart, searchIndex, StringComparison.Ordinal);
                if (begin == -1)
                {
                    return false;
                }
                var contentIndex = begin + MacroStart.Length;
                var end = text.IndexOf(MacroEnd, contentIndex, StringComparison.Ordinal);
                if (end == -1)
                {
                    return false;
                }
                var nextBegin = text.IndexOf(MacroStart, contentIndex, StringComparison.Ordinal);
                if (nextBegin != -1 && nextBegin < end)
                {
                    searchIndex = nextBegin;
                    continue;
                }

                var content = text.Substring(contentIndex, end - contentIndex);
                var parameterIndex = content.IndexOf(ParameterStart, StringComparison.Ordinal);
                if (parameterIndex == -1)
                {
                    macroName = content;
                    parameters = new string[0];
                }
                else
                {
                    macroName = content.Substring(0, parameterIndex);
                    parameters = content.Substring(parameterIndex + ParameterStart.Length).Split(_ParameterSeparator);
                }
                beginIndex = begin;
                endIndex = end;
                return true;
            }
        }

        /// <summary>
        /// Every usage of the macro with its value: the plain usage, and for a parameterized macro
        /// one usage per parameter. An executable-specific macro has both.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetMacroUsageAndValues(MacroDefinition macroDefinition, string executableFullPath, string itemFullPath)
        {
            var parameterizedMacroDefinition = macroDefinition as ParameterizedMacroDefinition;
            if (parameterizedMacroDefinition == null || macroDefinition is ExecutableSpecificMacroDefinition)
            {
                yield return new KeyValuePair<string, string>(GetMacroUsageText(macroDefinition.Name),
                    macroDefinition.GetValue(executableFullPath, itemFullPath));
            }
            if (parameterizedMacroDefinition != null)
            {
                foreach (var parameterInfo in parameterizedMacroDefinition.GetAllParameterInfos())
                {
                    yield return new KeyValuePair<string, string>(GetMacroUsageText(macroDefinition.Name, parameterInfo.Parameter),
                        macroDefinition.GetValue(executableFullPath, itemFullPath, parameterInfo.Parameter));
                }
            }
        }

        public static string GetMacroUsageText(MacroKind macroKind)
        {
            return GetMacroUsageText(macroKind.ToString());
        }

        public static string GetMacroUsageText(MacroKind macroKind, string parameter)
        {
            return GetMacroUsageText(macroKind.ToString(), parameter);
        }

        private static string GetMacroUsageText(string macroName)
        {
            return MacroStart + macroName + MacroEnd;
        }

        private static string GetMacroUsageText(string macroName, string parameter)
        {
            return MacroStart + macroName + ParameterStart + parameter + MacroEnd;
        }
    }
}
