namespace Cyteno.Emaroo.Commands
{
    /// <summary>
    /// When a context menu entry is shown.
    /// </summary>
    public enum ContextMenuItemVisibility
    {
        Always
    }
}
