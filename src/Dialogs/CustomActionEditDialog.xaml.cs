/*
 * Edits a custom action in a dialog whose DataContext must be a CustomActionEditDialogViewModel.
 * Each of the three macro buttons passes its own menu entries and target text box to
 * OpenMacroMenu, which builds a context menu below the button. Choosing an entry whose
 * CommandParameter is a string inserts that text into the box. OK sets DialogResult to true, which
 * closes the window when it was shown with ShowDialog.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Cyteno.Emaroo.Commands;
using Cyteno.Emaroo.Helpers;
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

        /// <summary>
        /// A direct cast, so a DataContext of any other type throws InvalidCastException on the
        /// first macro button click.
        /// </summary>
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

            foreach (var item in ContextMenuHelper.CreateMenuItems(menuItemInfos, info =>
            {
                // Entries without a string parameter do nothing when chosen.
                if (info.CommandParameter is string macroText)
                {
                    InsertText(targetTextBox, macroText);
                }
            }))
            {
                contextMenu.Items.Add(item);
            }

            // The menu is built anew on every click and opened at once below the button.
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Replaces the selected text, if any, and puts the caret behind the inserted text.
        /// </summary>
        private static void InsertText(TextBox textBox, string text)
        {
            // Read before SelectedText is set, because setting it changes the selection; e.g.
            // start 4 and a 7-character macro put the caret at 11.
            var insertionIndex = textBox.SelectionStart;
            textBox.SelectedText = text;
            textBox.CaretIndex = insertionIndex + text.Length;
            // The button and menu took focus, so it goes back to the edited box.
            textBox.Focus();
        }
    }
}
