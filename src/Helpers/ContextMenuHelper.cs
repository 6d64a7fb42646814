/*
 * Builds WPF menu controls for context menus. One path turns ContextMenuItemInfo descriptions into
 * MenuItem and Separator controls, recursing into sub-items. The other lists the program files of
 * a directory as items that all run one command, each with its own path as parameter. The controls
 * are created on the calling thread; only the directory scan runs elsewhere.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyteno.Emaroo.Commands;

namespace Cyteno.Emaroo.Helpers
{
    public static class ContextMenuHelper
    {
        /// <summary>
        /// Matched without regard to case, so both RUN.BAT and tool.Exe count.
        /// </summary>
        private static readonly string[] s_executableExtensions = { ".exe", ".com", ".bat", ".cmd" };

        /// <summary>
        /// One menu item per executable file directly in the directory, sorted by name; each runs
        /// the command with the file's full path. The directory is read off the calling thread,
        /// the items are made on it. A directory that cannot be read gives no items.
        /// </summary>
        public static async Task<IEnumerable<MenuItem>> CreateRunExecutablesInDirectorySubmenuItems(string directoryPath, ICommand command)
        {
            // The await does not use ConfigureAwait, so the method resumes in the caller's
            // context. Called from the UI thread, it therefore creates the MenuItem objects there.
            var filePaths = await Task.Run(() => GetExecutableFilePaths(directoryPath));

            return filePaths
                .Select(filePath => new MenuItem
                                        {
                                            // Doubled underscores show as one instead of marking
                                            // an access key.
                                            Header = Path.GetFileName(filePath).Replace("_", "__"),
                                            Command = command,
                                            CommandParameter = filePath
                                        })
                .ToList();
        }

        private static string[] GetExecutableFilePaths(string directoryPath)
        {
            try
            {
                // Both filter and sort ignore case: b.exe, A.cmd and c.bat come out as A.cmd,
                // b.exe, c.bat.
                return Directory.EnumerateFiles(directoryPath)
                    .Where(filePath => s_executableExtensions.Contains(Path.GetExtension(filePath), StringComparer.OrdinalIgnoreCase))
                    .OrderBy(Path.GetFileName, StringComparer.OrdinalIgnoreCase)
                    .ToArray();
            }
            catch (IOException)
            {
                // A missing directory raises DirectoryNotFoundException, which is an IOException,
                // so it also gives an empty list. Other exceptions, such as ArgumentException for
                // an empty path, reach the caller.
                return new string[0];
            }
            catch (UnauthorizedAccessException)
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Turns menu data into menu items, with a separator wherever the batch changes. An entry
        /// without a command calls handleClick, when given, on a click.
        /// </summary>
        public static List<Control> CreateMenuItems(IEnumerable<ContextMenuItemInfo> menuItemInfos, Action<ContextMenuItemInfo> handleClick = null)
        {
            var menuItems = new List<Control>();
            int? batch = null;

            foreach (var menuItemInfo in menuItemInfos)
            {
                if (menuItemInfo.IsSeparator)
                {
                    menuItems.Add(new Separator());
                    // After an explicit separator the batch is forgotten, so the next entry never
                    // gets a second separator.
                    batch = null;
                    continue;
                }

                // A separator goes in only between two entries whose batches differ. For example,
                // batches 1, 1, 2 give item, item, separator, item, and the first entry never gets
                // one.
                if (batch != null && batch != menuItemInfo.Batch)
                {
                    menuItems.Add(new Separator());
                }

                batch = menuItemInfo.Batch;
                menuItems.Add(CreateMenuItem(menuItemInfo, handleClick));
            }

            return menuItems;
        }

        private static MenuItem CreateMenuItem(ContextMenuItemInfo menuItemInfo, Action<ContextMenuItemInfo> handleClick)
        {
            // An ImageSource is wrapped in a 16-by-16 Image so it shows at menu icon size. Any
            // other icon object, null included, is used as it is.
            var menuItem = new MenuItem
            {
                // A single underscore would be taken for an access key marker.
                Header = menuItemInfo.DisplayText?.Replace("_", "__"),
                Command = menuItemInfo.Command,
                CommandParameter = menuItemInfo.CommandParameter,
                InputGestureText = menuItemInfo.InputGestureText,
                IsChecked = menuItemInfo.IsChecked,
                Icon = menuItemInfo.Icon is ImageSource image ? new Image { Source = image, Width = 16, Height = 16 } : menuItemInfo.Icon
            };

            if (menuItemInfo.IsDefault)
            {
                menuItem.FontWeight = FontWeights.Bold;
            }

            // A tooltip is built only when a title or a description is present. The title becomes
            // a bold line above the description.
            if (!string.IsNullOrEmpty(menuItemInfo.TooltipTitle) || !string.IsNullOrEmpty(menuItemInfo.TooltipDescription))
            {
                var toolTip = new StackPanel();
                if (!string.IsNullOrEmpty(menuItemInfo.TooltipTitle))
                {
                    toolTip.Children.Add(new TextBlock { Text = menuItemInfo.TooltipTitle, FontWeight = FontWeights.Bold });
                }
                if (!string.IsNullOrEmpty(menuItemInfo.TooltipDescription))
                {
                    toolTip.Children.Add(new TextBlock { Text = menuItemInfo.TooltipDescription });
                }
                menuItem.ToolTip = toolTip;
            }

            // Sub-items receive the same handleClick, and a parent with sub-items gets no Click
            // handler of its own.
            if (menuItemInfo.HasSubItems)
            {
                foreach (var subMenuItem in CreateMenuItems(menuItemInfo.SubItems, handleClick))
                {
                    menuItem.Items.Add(subMenuItem);
                }
            }
            else if (menuItemInfo.Command == null && handleClick != null)
            {
                // Only leaf entries without a command get this handler, so no entry runs both a
                // command and handleClick.
                menuItem.Click += (sender, e) => handleClick(menuItemInfo);
            }

            if (menuItemInfo.SubmenuOpenedHandler != null)
            {
                // Attached whether or not the entry has sub-items, so a caller can react to the
                // submenu opening.
                menuItem.SubmenuOpened += menuItemInfo.SubmenuOpenedHandler;
            }

            return menuItem;
        }
    }
}
