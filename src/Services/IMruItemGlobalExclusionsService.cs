namespace Cyteno.Emaroo.Services
{
    /// <summary>
    /// Directories whose items are never listed.
    /// </summary>
    public interface IMruItemGlobalExclusionsService
    {
        bool IsDirectoryExcluded(string directoryName);

        void LoadDirectoryExclusions(string fileName);
    }
}
