/*
 * Copies the selected list item's text to the clipboard; that text is the full path unless a
 * subclass overrides GetText. Availability and execution both read the selection through the base
 * class, so without a selection the command is disabled and execution does nothing.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Puts the full path of the selected item on the clipboard as text.
    /// </summary>
    [Export]
    public class CopySelectedItemCommand : SelectedMruItemCommand
    {
        [Import]
        public IErrorReporter ErrorReporter { get; set; }

        protected override void DoExecute()
        {
            var mruItem = GetSelectedMruItem();
            if (mruItem == null)
            {
                return;
            }

            // The clipboard is shared with other programs, and setting it can throw while another
            // one holds it open; such a failure is reported instead of escaping the command.
            try
            {
                Clipboard.SetText(GetText(mruItem));
            }
            catch (Exception exception)
            {
                ErrorReporter.ReportProblem("Error copying to the clipboard.", exception);
            }
        }

        protected override bool DoCanExecute()
        {
            var mruItem = GetSelectedMruItem();
            // An empty text leaves nothing to copy, so the command is disabled for it too, and
            // Clipboard.SetText is never handed an empty string.
            return mruItem != null && !string.IsNullOrEmpty(GetText(mruItem));
        }

        protected virtual string GetText(MruItemViewModel mruItem)
        {
            return mruItem.FullItemPath;
        }
    }
}
