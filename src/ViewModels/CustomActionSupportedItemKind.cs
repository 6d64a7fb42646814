namespace Cyteno.Emaroo.ViewModels
{
    /// <summary>
    /// The kind of MRU item a custom action can be run on.
    /// </summary>
    public enum CustomActionSupportedItemKind
    {
        Any,
        File,
        Directory
    }
}
