/*
 * Starts the current page's executable on its own, without arguments, in the folder that holds it,
 * and runs the exit command if the start succeeded. The provider is read from the current page on
 * every call, so only an MRU list page whose executable is Available enables the command.
 * RunAsAdministrator is the one switch a subclass turns to start the executable elevated.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.Services;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Starts the current page's executable without an item and then exits the launcher.
    /// </summary>
    [Export]
    public class StartExecutableCommand : Command
    {
        [Import]
        public IPageSelectionService PageSelectionService { get; set; }

        [Import]
        public IErrorReporter ErrorReporter { get; set; }

        [Import(typeof(ExitApplicationCommand))]
        public ICommand ExitApplicationCommand { get; set; }

        protected virtual bool RunAsAdministrator => false;

        protected override void DoExecute()
        {
            var executableProvider = GetExecutableProvider();
            if (executableProvider == null)
            {
                return;
            }

            var executablePath = executableProvider.ExecutableFullPath;
            // The working directory is the executable's own folder, e.g. C:\Tools for
            // C:\Tools\app.exe, so relative paths used by the program resolve there and not in the
            // launcher's folder.
            var processStartInfo = new ProcessStartInfo(executablePath)
                                       {
                                           ErrorDialog = false,
                                           UseShellExecute = true,
                                           WorkingDirectory = Path.GetDirectoryName(executablePath)
                                       };

            // ErrorDialog is off, so the shell shows no dialog of its own; the message built here
            // is what gets reported instead.
            var errorMessage = "Error starting " + executableProvider.DisplayName;
            if (RunAsAdministrator)
            {
                // The runas verb requests elevation and needs UseShellExecute, which is set above.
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
            return GetExecutableProvider()?.ExecutableAvailability == ExecutableAvailability.Available;
        }

        private IExecutableProvider GetExecutableProvider()
        {
            return (PageSelectionService?.CurrentPage as MruListPageViewModel)?.ExecutableProvider;
        }
    }
}
