/*
 * Compares the running version with the latest released one, fetched asynchronously. It then
 * either offers to open the website or reports that the installation is current. A failed fetch is
 * reported through the error reporter and ends the command without any prompt. The command is
 * always enabled.
 */
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Services;
using static System.Environment;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export]
    public class CheckForUpdateCommand : AsyncCommand
    {
        [Import]
        public IErrorReporter ErrorReporter { get; set; }

        [Import]
        public VisitWebsiteCommand VisitWebsiteCommand { get; set; }

        [Import]
        public IUserConfirmationService UserConfirmationService { get; set; }

        [Import]
        public IUserMessageService UserMessageService { get; set; }

        protected override async Task DoExecute(object parameter)
        {
            Version currentVersion = VersionHelper.GetCurrentVersion();
            Version latestReleasedVersion;
            try
            {
                latestReleasedVersion = await VersionHelper.GetLatestReleasedVersionAsync();
            }
            catch (Exception exception)
            {
                this.ErrorReporter.ReportProblem("Error accessing the Emaroo website for version check.", exception);
                return;
            }

            // Any difference counts, so a running version newer than the released one also leads
            // to the prompt.
            if (latestReleasedVersion != currentVersion)
            {
                if (this.UserConfirmationService.Confirm(
                        "You are running version " + currentVersion.ToString(3) + "," + NewLine
                        + "the latest version is " + latestReleasedVersion.ToString(3) + "." + NewLine
                        + NewLine
                        + "Do want to visit the Emaroo website?",
                        "Emaroo: Update available"))
                {
                    this.VisitWebsiteCommand.Execute();
                }
            }
            else
            {
                this.UserMessageService.ShowMessage("Your installation of Emaroo " + currentVersion.ToString(3) + " is up-to-date.");
            }
        }

        protected override bool DoCanExecute(object parameter)
        {
            return true;
        }
    }
}
