using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Cyteno.Emaroo.Commands;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Dialogs
{
    /// <summary>
    /// Edits the fields of a CustomActionEditDialogViewModel, which is the DataContext. The macro
    /// buttons open the view model's macro menus; choosing a macro inserts its text into the
    /// field at the caret.
    /// </summary>
    public partial class CustomActionEditDialog : Window
    {
        public CustomActionEditDialog()
        {
            InitializeComponent();
        }

        private CustomActionEditDialogViewModel ViewModel => (CustomActionEditDialogViewModel)DataContext;

        private void HandleOkButtonClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void HandleExecutablePathMacrosButtonClicked(object sender, RoutedEventArgs e)
        {
            OpenMacroMenu((UIElement)sender, ViewModel.GetExecutablePathContextMenuItems(), ExecutablePathTextBox);
        }

        private void HandleArgumentsMacrosButtonClicked(object sender, RoutedEventArgs e)
        {
            OpenMacroMenu((UIElement)sender, ViewModel.GetArgumentsContextMenuItems(), ArgumentsTextBox);
        }

        private void HandleWorkingDirectoryMacrosButtonClicked(object sender, RoutedEventArgs e)
        {
            OpenMacroMenu((UIElement)sender, ViewModel.GetWorkingDirectoryContextMenuItems(), WorkingDirectoryTextBox);
        }

        private static void OpenMacroMenu(UIElement button, IEnumerable<ContextMenuItemInfo> menuItemInfos, TextBox targetTextBox)
        {
            var contextMenu = new ContextMenu
            {
                PlacementTarget = button,
                Placement = PlacementMode.Bottom
            };

            foreach (var item in CreateMenuItems(menuItemInfos, targetTextBox))
            {
                contextMenu.Items.Add(item);
            }

            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// A change of batch between neighbouring entries is shown as a separator.
        /// </summary>
        private static List<Control> CreateMenuItems(IEnumerable<ContextMenuItemInfo> menuItemInfos, TextBox targetTextBox)
        {
            var menuItems = new List<Control>();
            int? previousBatch = null;

            foreach (var info in menuItemInfos)
            {
                if (previousBatch.HasValue && previousBatch.Value != info.Batch)
                {
                    menuItems.Add(new Separator());
                }

                previousBatch = info.Batch;

                if (info.IsSeparator)
                {
                    menuItems.Add(new Separator());
                    continue;
                }

                var menuItem = new MenuItem { Header = info.DisplayText };

                if (!string.IsNullOrEmpty(info.TooltipTitle) || !string.IsNullOrEmpty(info.TooltipDescription))
                {
                    menuItem.ToolTip = CreateToolTip(info);
                }

                if (info.HasSubItems)
                {
                    foreach (var subItem in CreateMenuItems(info.SubItems, targetTextBox))
                    {
                        menuItem.Items.Add(subItem);
                    }
                }
                else if (info.CommandParameter is string macroText)
                {
                    menuItem.Click += (sender, e) => InsertText(targetTextBox, macroText);
                }

                menuItems.Add(menuItem);
            }

            return menuItems;
        }

        private static object CreateToolTip(ContextMenuItemInfo info)
        {
            var panel = new StackPanel();

            if (!string.IsNullOrEmpty(info.TooltipTitle))
            {
                panel.Children.Add(new TextBlock { Text = info.TooltipTitle, FontWeight = FontWeights.Bold });
            }

            if (!string.IsNullOrEmpty(info.TooltipDescription))
            {
                panel.Children.Add(new TextBlock { Text = info.TooltipDescription });
            }

            return panel;
        }

        /// <summary>
        /// Replaces the selected text, if any, and puts the caret behind the inserted text.
        /// </summary>
        private static void InsertText(TextBox textBox, string text)
        {
            var insertionIndex = textBox.SelectionStart;
            textBox.SelectedText = text;
            textBox.CaretIndex = insertionIndex + text.Length;
            textBox.Focus();
        }
    }
}
