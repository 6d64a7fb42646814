using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Helpers
{
    /// <summary>
    /// Texts that show a custom action uses features of a given version, kept as they were written
    /// in that version.
    /// </summary>
    public static class MacroSearchTextsByVersion
    {
        /// <summary>
        /// Version 4 brought executable macros with a product parameter, e.g. "$(ExeFilePath:word2016)".
        /// </summary>
        public static class Version4
        {
            public const string ExeFilePathWithParameters = MacroHelper.MacroStart + nameof(MacroKind.ExeFilePath) + MacroHelper.ParameterStart;
            public const string ExeDirPathWithParameters = MacroHelper.MacroStart + nameof(MacroKind.ExeDirPath) + MacroHelper.ParameterStart;
        }
    }
}
