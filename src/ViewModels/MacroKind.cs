namespace Cyteno.Emaroo.ViewModels
{
    /// <summary>
    /// The built-in macros. The names are the macro names used in the text of a custom action.
    /// </summary>
    public enum MacroKind
    {
        ExeFilePath,
        ExeDirPath,
        FilePath,
        FileOrDirPath,
        FileName,
        FileNameWithoutExtension,
        FileExt,
        DirPath,
        DirName
    }
}
