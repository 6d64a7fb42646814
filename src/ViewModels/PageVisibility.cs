namespace Cyteno.Emaroo.ViewModels
{
    /// <summary>
    /// Whether the user may hide a page.
    /// </summary>
    public enum PageVisibility
    {
        Configurable,
        Always
    }
}
