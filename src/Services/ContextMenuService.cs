using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Cyteno.Emaroo.Services
{
    [Export(typeof(IContextMenuService))]
    public class ContextMenuService : IContextMenuService
    {
        public void OpenMenu(ContextMenu contextMenu)
        {
            contextMenu.PlacementTarget = Application.Current.MainWindow;
            contextMenu.Placement = PlacementMode.MousePoint;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Opens the menu below the list item that shows the given MRU item, or at the mouse
        /// pointer when no such item is shown.
        /// </summary>
        public void OpenMenu(ContextMenu contextMenu, MruItemViewModel placementTarget)
        {
            var itemContainer = FindItemContainer(Application.Current.MainWindow, placementTarget);
            if (itemContainer == null)
            {
                OpenMenu(contextMenu);
                return;
            }

            contextMenu.PlacementTarget = itemContainer;
            contextMenu.Placement = PlacementMode.Bottom;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Searches the visual tree for an items control that has generated a container for the
        /// item; only the lists of the shown page are part of the tree.
        /// </summary>
        private static UIElement FindItemContainer(DependencyObject element, object item)
        {
            if (element == null)
            {
                return null;
            }

            if (element is ItemsControl itemsControl && itemsControl.ItemContainerGenerator.ContainerFromItem(item) is UIElement container)
            {
                return container;
            }

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var found = FindItemContainer(VisualTreeHelper.GetChild(element, i), item);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
