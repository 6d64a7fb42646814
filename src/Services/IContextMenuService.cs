using System.Windows.Controls;

namespace Cyteno.Emaroo.Services
{
    /// <summary>
    /// Opens context menus at the mouse pointer or at an item of the list.
    /// </summary>
    public interface IContextMenuService
    {
        void OpenMenu(ContextMenu contextMenu);

        void OpenMenu(ContextMenu contextMenu, MruItemViewModel placementTarget);
    }
}
