/*
 * Looks up the current page's executable provider afresh on every call, so the command follows tab
 * changes. Only an MRU list page whose executable is Available enables it; any other page, or no
 * page at all, yields no provider and a disabled command.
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
    /// Opens the folder of the current page's executable in Explorer with the executable selected,
    /// then exits the launcher.
    /// </summary>
    [Export]
    public class OpenExecutableLocationInExplorerCommand : Command
    {
        [Import]
        public IPageSelectionService PageSelectionService { get; set; }

        [Import]
        public IErrorReporter ErrorReporter { get; set; }

        [Import(typeof(ExitApplicationCommand))]
        public ICommand ExitApplicationCommand { get; set; }

        protected override void DoExecute()
        {
            var executableProvider = GetExecutableProvider();
            if (executableProvider == null)
            {
                return;
            }

            var executablePath = executableProvider.ExecutableFullPath;
            // The "/select," switch makes Explorer show the folder with the file highlighted. The
            // quotes keep a path with spaces together as one argument, e.g. /select,"C:\Program
            // Files\App\app.exe". The launcher closes only when TryStart returns true.
            if (ProcessStarter.TryStart(new ProcessStartInfo("explorer.exe", "/select,\"" + executablePath + "\""), ErrorReporter, "Error opening the location of \"" + executablePath + "\"."))
            {
                ExitApplicationCommand.Execute(null);
            }
        }

        protected override bool DoCanExecute()
        {
            // Without a provider, the null-conditional yields null, which never equals Available,
            // so the result is false.
            return GetExecutableProvider()?.ExecutableAvailability == ExecutableAvailability.Available;
        }

        private IExecutableProvider GetExecutableProvider()
        {
            return (PageSelectionService?.CurrentPage as MruListPageViewModel)?.ExecutableProvider;
        }
    }
}
