using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using Cyteno.Emaroo.Configuration;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Services.Macros;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Helpers
{
    // SKELETON: to be written for real
    public static class MacroHelper
    {
        public static string GetFilePathOrEmpty(string path) { throw new System.NotImplementedException(); }
        public static string GetDirectoryPathOrEmpty(string path) { throw new System.NotImplementedException(); }
        public static string GetFileOrDirPath(string path) { throw new System.NotImplementedException(); }
        public static string GetDirectoryNameOrEmpty(string path) { throw new System.NotImplementedException(); }
        public static bool ContainsMacros(string text) { throw new System.NotImplementedException(); }
        public static bool TryFindMacroUsage(string text, int startIndex, out int beginIndex, out int endIndex, out string macroName, out string[] parameters) { throw new System.NotImplementedException(); }
        public static IEnumerable<KeyValuePair<string, string>> GetMacroUsageAndValues(MacroDefinition macroDefinition, string executableFullPath, string itemFullPath) { throw new System.NotImplementedException(); }
        public static string GetMacroUsageText(MacroKind macroKind) { throw new System.NotImplementedException(); }
        public static string GetMacroUsageText(MacroKind macroKind, string parameter) { throw new System.NotImplementedException(); }
    }
}
