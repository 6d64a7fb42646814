/*
 * Opens a popup menu listing the files that can be run from the selected MRU item's folder. For a
 * file this is its parent folder; for a directory it is the directory itself. The menu entries
 * come from ContextMenuHelper and run through the imported ShellExecuteFileCommand. An empty
 * result shows a single disabled placeholder entry. The command is enabled whenever an MRU item is
 * selected.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Properties;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export]
    public class SelectAndShellExecuteFileCommand : SelectedMruItemAsyncCommand
    {
        [Import(typeof(ShellExecuteFileCommand))]
        public ICommand ShellExecuteFileCommand { get; set; }

        [Import]
        public IMainWindowProvider MainWindowProvider { get; set; }

        [Import]
        public IContextMenuService ContextMenuService { get; set; }

        protected override async Task DoExecute(object parameter)
        {
            var mruItem = GetSelectedMruItem();
            if (mruItem == null)
            {
                return;
            }

            string directoryPath = null;
            switch (mruItem.Kind)
            {
                case MruItemKind.File:
                    directoryPath = mruItem.ParentPath;
                    break;
                case MruItemKind.Directory:
                    directoryPath = mruItem.FullItemPath;
                    break;
            }

            // Kinds other than file and directory leave the path null, and no menu is opened.
            if (directoryPath == null)
            {
                return;
            }

            var popupMenu = new ContextMenu();

            // The menu is created before this await and filled after it, which relies on the
            // continuation running on the thread that owns the menu.
            var subMenues = await ContextMenuHelper
                .CreateRunExecutablesInDirectorySubmenuItems(directoryPath, this.ShellExecuteFileCommand);
            foreach (var subMenu in subMenues)
            {
                popupMenu.Items.Add(subMenu);
            }

            if (popupMenu.Items.Count == 0)
            {
                var noFilesItem = new MenuItem
                                      {
                                          Header = Resources.MenuItemNoFiles,
                                          Command = null,
                                          CommandParameter = null,
                                          IsEnabled = false
                                      };

                popupMenu.Items.Add(noFilesItem);
            }

            // The mouse state is read after the await, so it reflects the moment the menu opens
            // rather than the moment of invocation. When no button is down, the item is also
            // passed to the service.
            if (Mouse.LeftButton == MouseButtonState.Pressed
                || Mouse.RightButton == MouseButtonState.Pressed
                || Mouse.MiddleButton == MouseButtonState.Pressed)
            {
                ContextMenuService.OpenMenu(popupMenu);
            }
            else
            {
                ContextMenuService.OpenMenu(popupMenu, mruItem);
            }
        }

        protected override bool DoCanExecute(object parameter)
        {
            if (GetSelectedMruItem() == null)
            {
                return false;
            }

            return true;
        }
    }
}
