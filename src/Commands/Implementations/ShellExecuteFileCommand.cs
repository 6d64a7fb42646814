/*
 * Opens the file named by the path parameter through the Windows shell, with the file's own folder
 * as the working directory, and then runs ExitApplicationCommand. The command is enabled only for
 * a path that names an existing file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ComponentModel.Composition;
using System.ComponentModel;
using System.Windows.Input;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export]
    public class ShellExecuteFileCommand : Command<string>
    {
        [Import]
        public IErrorReporter ErrorReporter { get; set; }

        [Import(typeof(ExitApplicationCommand))]
        public ICommand ExitApplicationCommand { get; set; }

        protected override void DoExecute(string parameter)
        {
            var filePath = parameter;
            var processStartInfo = new ProcessStartInfo(filePath)
                                       {
                                           ErrorDialog = true,
                                           UseShellExecute = true,
                                           WorkingDirectory = FileHelper.GetDirectoryPath(filePath)
                                       };

            var errorMessage = "Error opening \"" + filePath + "\".";
            try
            {
                // Requests elevation with the runas verb when UAC is on and the file carries an
                // admin-rights marker.
                if (UacHelper.IsUacEnabled
                    && MarkerFileHelper.CheckAdminRightsMarkerExists(filePath, MruProviders.MruItemKind.File))
                {
                    processStartInfo.Verb = "runas";
                }

                Process.Start(processStartInfo);
            }
            catch (Win32Exception exception)
            {
                // ERROR_CANCELLED: the user declined the prompt, which ends silently without
                // exiting.
                if (exception.NativeErrorCode == ProcessStarter.ErrorCancelled)
                {
                    return; // canceled by user, nothing to bother about
                }

                ErrorReporter.ReportProblem(errorMessage, exception);
            }
            catch (Exception exception)
            {
                ErrorReporter.ReportProblem(errorMessage, exception);
            }

            // Reached both after a successful start and after a reported failure; only the
            // cancelled prompt returns before this line.
            ExitApplicationCommand.Execute(null);
        }

        protected override bool DoCanExecute(string parameter)
        {
            try
            {
                // Any exception raised by the path check counts as not executable.
                return (parameter != null) && File.Exists(parameter);
            }
            catch
            {
                return false;
            }
        }
    }
}
