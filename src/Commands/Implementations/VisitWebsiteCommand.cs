/*
 * Opens the website address stored in the application settings through the shell. Failures are
 * reported rather than thrown, and the command is always enabled.
 */
using System.ComponentModel.Composition;
using Cyteno.Emaroo.Properties;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Opens the program's website in the default browser.
    /// </summary>
    [Export]
    public class VisitWebsiteCommand : Command
    {
        [Import]
        private Services.IErrorReporter ErrorReporter { get; set; }

        protected override void DoExecute()
        {
            try
            {
                // Given a URL, Process.Start lets the shell hand it to the default browser. A bad
                // address or a missing browser throws into the catch below.
                System.Diagnostics.Process.Start(Settings.Default.WebsiteUrl);
            }
            catch (System.Exception exception)
            {
                this.ErrorReporter.ReportProblem("Error opening the default web browser.", exception);
            }
        }

        protected override bool DoCanExecute()
        {
            return true;
        }
    }
}
