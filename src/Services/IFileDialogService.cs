namespace Cyteno.Emaroo.Services
{
    /// <summary>
    /// Lets the user choose a file. The path passed in is the initial choice; the chosen one is
    /// handed back through it.
    /// </summary>
    public interface IFileDialogService
    {
        bool SpecifyFileForWriting(string title, string fileTypeMask, string defaultExtension, ref string filePath);

        bool SpecifyFileForOpening(string title, string fileTypeMask, string defaultExtension, ref string filePath);
    }
}
