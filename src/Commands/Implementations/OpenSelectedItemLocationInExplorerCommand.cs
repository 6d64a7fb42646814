using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows.Input;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Opens the folder of the selected item in Explorer with the item selected, then exits the
    /// launcher.
    /// </summary>
    [Export]
    public class OpenSelectedItemLocationInExplorerCommand : SelectedMruItemCommand
    {
        [Import]
        public IErrorReporter ErrorReporter { get; set; }

        [Import(typeof(ExitApplicationCommand))]
        public ICommand ExitApplicationCommand { get; set; }

        protected override void DoExecute()
        {
            var mruItem = GetSelectedMruItem();
            if (mruItem == null)
            {
                return;
            }

            if (ProcessStarter.TryStart(new ProcessStartInfo("explorer.exe", "/select,\"" + mruItem.FullItemPath + "\""), ErrorReporter, "Error opening the location of \"" + mruItem.FullItemPath + "\"."))
            {
                ExitApplicationCommand.Execute(null);
            }
        }

        /// <summary>
        /// Only items known to exist; that leaves out URIs, whose state does not apply.
        /// </summary>
        protected override bool DoCanExecute()
        {
            var mruItem = GetSelectedMruItem();

            return mruItem != null
                   && (mruItem.ItemState & FileSystemItemState.Exists) == FileSystemItemState.Exists;
        }
    }
}
