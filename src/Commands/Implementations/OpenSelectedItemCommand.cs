/*
 * Starts the current page's executable with the selected item as its argument, then runs the exit
 * command if the start succeeded. The provider's parameter template receives the item's full path.
 * Subclasses change the behaviour through the two virtual members: RunAsAdministrator adds the
 * elevation verb, and GetExecutableProvider can pick another executable. PageSelectionService and
 * the selection both come from the base class.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows.Input;
using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Opens the selected item with the current page's executable and then exits the launcher.
    /// </summary>
    [Export]
    public class OpenSelectedItemCommand : SelectedMruItemCommand
    {
        [Import]
        public IErrorReporter ErrorReporter { get; set; }

        [Import(typeof(ExitApplicationCommand))]
        public ICommand ExitApplicationCommand { get; set; }

        /// <summary>
        /// False here. A subclass that returns true gets the runas verb and the words " as
        /// administrator" in its error message.
        /// </summary>
        protected virtual bool RunAsAdministrator => false;

        protected virtual IExecutableProvider GetExecutableProvider()
        {
            return (PageSelectionService?.CurrentPage as MruListPageViewModel)?.ExecutableProvider;
        }

        protected override void DoExecute()
        {
            var mruItem = GetSelectedMruItem();
            var executableProvider = GetExecutableProvider();
            // Both are needed: string.Format puts the path into the template's {0}. For example,
            // the template "\"{0}\"" with C:\docs\a b.txt gives the argument "C:\docs\a b.txt"
            // with its quotes. A literal brace in a template has to be doubled, or Format throws.
            if (mruItem == null || executableProvider == null)
            {
                return;
            }

            // The template supplies any quotes around the item path.
            var processStartInfo = new ProcessStartInfo(
                executableProvider.ExecutableFullPath,
                string.Format(executableProvider.ParameterTemplate, mruItem.FullItemPath))
                                       {
                                           ErrorDialog = false,
                                           UseShellExecute = true
                                       };

            var errorMessage = "Error opening \"" + mruItem.FullItemPath + "\" with " + executableProvider.DisplayName;
            if (RunAsAdministrator)
            {
                // The runas verb asks Windows for elevation and works only with UseShellExecute
                // set, as above. If the user declines the prompt, the process does not start.
                processStartInfo.Verb = "runas";
                errorMessage += " as administrator";
            }

            // Only a successful start closes the launcher.
            if (ProcessStarter.TryStart(processStartInfo, ErrorReporter, errorMessage + "."))
            {
                ExitApplicationCommand.Execute(null);
            }
        }

        protected override bool DoCanExecute()
        {
            var executableProvider = GetExecutableProvider();

            // Unknown and NotAvailable both disable the command.
            return GetSelectedMruItem() != null
                   && executableProvider != null
                   && executableProvider.ExecutableAvailability == ExecutableAvailability.Available;
        }
    }
}
