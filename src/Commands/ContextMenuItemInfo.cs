/*
 * Plain data holder for one context-menu entry: its label, command and parameter, tooltip, icon,
 * check and separator flags, visibility and optional sub-items. Every constructor sets Visibility
 * to Always. SubItems has no setter, so only the sub-item constructors fill it, and it stays null
 * otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Cyteno.Emaroo.Commands
{
    public class ContextMenuItemInfo
    {
        public ContextMenuItemInfo(string displayText)
        {
            DisplayText = displayText;
            Command = null;
            CommandParameter = null;
            Visibility = ContextMenuItemVisibility.Always;
        }

        public ContextMenuItemInfo(string displayText, ICommand command, object commandParameter = null)
        {
            Command = command;
            DisplayText = displayText;
            CommandParameter = commandParameter;
            Visibility = ContextMenuItemVisibility.Always;
        }

        public ContextMenuItemInfo(string displayText, IEnumerable<ContextMenuItemInfo> subItems)
        {
            DisplayText = displayText;
            Command = null;
            CommandParameter = null;
            Visibility = ContextMenuItemVisibility.Always;
            // The sequence is copied into an array here, so later changes to the source do not
            // show. Passing an array instead selects the params overload below, which stores the
            // array as is.
            SubItems = subItems.ToArray();
        }

        public static ContextMenuItemInfo CreateSeparator()
        {
            // The null literal resolves to the single-string constructor, so a separator has no
            // command and null SubItems.
            return new ContextMenuItemInfo(null) { IsSeparator = true };
        }

        public ContextMenuItemInfo(string displayText, params ContextMenuItemInfo[] subItems)
        {
            DisplayText = displayText;
            Visibility = ContextMenuItemVisibility.Always;
            SubItems = subItems;
        }

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        public string DisplayText { get; set; }

        public int Batch { get; set; }

        public string TooltipTitle { get; set; }

        public string TooltipDescription { get; set; }

        public bool IsDefault { get; set; }

        public string InputGestureText { get; set; }

        public bool RequiresAdministratorPriviledges { get; set; }

        public object Icon
        {
            get
            {
                // Picks the icon by the privilege flag: the elevated variant when administrator
                // rights are required, otherwise the plain one.
                return !RequiresAdministratorPriviledges
                    ? IconWithoutPriviledges
                    : IconWithPriviledges;
            }
        }

        public object IconWithPriviledges { get; set; }

        public object IconWithoutPriviledges { get; set; }

        public bool IsChecked { get; set; }

        public bool IsSeparator { get; set; }

        public ContextMenuItemVisibility Visibility { get; set; }

        #region SubItems

        public bool HasSubItems
        {
            // When SubItems is null the lifted comparison is false, so both null and empty arrays
            // count as having no sub-items.
            get { return SubItems?.Length > 0; }
        }

        public ContextMenuItemInfo[] SubItems { get; }

        public RoutedEventHandler SubmenuOpenedHandler { get; set; }

        #endregion
    }
}
